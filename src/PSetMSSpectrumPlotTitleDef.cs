/*
 * Defines the title settings for MS spectrum plots as a parameter set with an ordered
 * title-element list and an expanded-title flag. The constructor registers both, with a
 * seventeen-element default list and the flag set to true. Validate checks the stored list and
 * IsValueValid checks a candidate list, each requiring at least 13 elements and rejecting the XIC,
 * DataFilePath and Date types. The TitleElementList setter runs IsValueValid before storing. The
 * getter returns a clone in which the CenterOfMass, FragmentorVoltage, CollisionEnergy and
 * Polarity sub-elements are switched to match ExpandedTitle.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;


namespace Agilent.MassSpectrometry.DataAnalysis
{
    [Serializable()]
    public class PSetMSSpectrumPlotTitleDef : ParameterSet, IPSetPlotTitleDef
    {
        /// <summary>
        /// Parameter keys used with this[...] by every accessor below; they are the same strings as
        /// in the chromatogram title definitions.
        /// </summary>
        public static readonly string KeyElementList = "TitleElementList";
        public static readonly string KeyUseExpandedTitle = "UseExpandedTitle";

        private int m_version = 0;

        /// <summary>
        /// Same construction order as the chromatogram definition: the list parameter is registered
        /// and given its default, then the flag is registered, then
        /// InitializeForAppFeatureConfiguration runs once both exist.
        /// </summary>
        public PSetMSSpectrumPlotTitleDef()
        {
            TitleElementListParameter elementList = new TitleElementListParameter();
            SetParameter(KeyElementList, elementList);
            // Re-reads the stored instance so the default list is assigned to the parameter the
            // set actually holds under the key.
            elementList = GetParameter(KeyElementList) as TitleElementListParameter;

            ICoreList<ITitleElement> defaultTitleElementList = new CoreList<ITitleElement>();

            // for mass spec
            ITitleElement massSpecTitleElement = TitleElement.CreateTitleElement(TitleElementType.MassSpectrum);
            ITitleElement sourceTitleElement = TitleElement.CreateTitleElement(TitleElementType.Source);
            ITitleElement tofTitleElement = TitleElement.CreateTitleElement(TitleElementType.MS);
            ITitleElement msRangeTitleElement = TitleElement.CreateTitleElement(TitleElementType.ScanRange);
            ITitleElement sinceTitleElement = TitleElement.CreateTitleElement(TitleElementType.SinceLastFileOps);
            ITitleElement intensityTitleElement = TitleElement.CreateTitleElement(TitleElementType.TotalIntensity);
            ITitleElement dataFileTitleElement = TitleElement.CreateTitleElement(TitleElementType.DataFileName);
            ITitleElement paramsTitleElement = TitleElement.CreateTitleElement(TitleElementType.Parameter);
            ITitleElement spectrumTypeTitleElement = TitleElement.CreateTitleElement(TitleElementType.SpectrumType);

            ITitleElement numScansTitleElement = TitleElement.CreateTitleElement(TitleElementType.NumberOfScansAcquired);
            ITitleElement massTitleElement = TitleElement.CreateTitleElement(TitleElementType.IntegrationIndicator);

            ITitleElement deviceInfoElement = TitleElement.CreateTitleElement(TitleElementType.DevInfo);
            ITitleElement chromTypeTitleElement = TitleElement.CreateTitleElement(TitleElementType.ChromatogramType);
            ITitleElement functionTitleElement = TitleElement.CreateTitleElement(TitleElementType.Function);
            ITitleElement productOfTitleElement = TitleElement.CreateTitleElement(TitleElementType.ProductOf);
            ITitleElement ConstantNLTitleElement = TitleElement.CreateTitleElement(TitleElementType.ConstantNeutralLossScanParams);
            ITitleElement instrumentElement = TitleElement.CreateTitleElement(TitleElementType.Instrument);

            // Seventeen elements in display order, four more than the minimum of 13. The list
            // includes ScanRange, SinceLastFileOps and TotalIntensity, which this class allows and
            // the chromatogram definition rejects.
            defaultTitleElementList.Add(chromTypeTitleElement);
            defaultTitleElementList.Add(massSpecTitleElement);
            defaultTitleElementList.Add(msRangeTitleElement);
            defaultTitleElementList.Add(dataFileTitleElement);
            defaultTitleElementList.Add(sourceTitleElement);
            defaultTitleElementList.Add(spectrumTypeTitleElement);
            defaultTitleElementList.Add(numScansTitleElement);
            defaultTitleElementList.Add(intensityTitleElement);

            defaultTitleElementList.Add(tofTitleElement);
            defaultTitleElementList.Add(massTitleElement);
            defaultTitleElementList.Add(paramsTitleElement);

            defaultTitleElementList.Add(productOfTitleElement);
            defaultTitleElementList.Add(instrumentElement);
            defaultTitleElementList.Add(sinceTitleElement);
            defaultTitleElementList.Add(deviceInfoElement);
            defaultTitleElementList.Add(ConstantNLTitleElement);
            defaultTitleElementList.Add(functionTitleElement);

            elementList.DefaultValue = defaultTitleElementList;
            // SetToDefault comes after DefaultValue is assigned, so the reset uses this list.
            elementList.SetToDefault();

            // make expanded title as default
            IParameter<bool> parameter = new BoolParameter();
            SetParameter(KeyUseExpandedTitle, parameter);
            parameter = GetParameter(KeyUseExpandedTitle) as BoolParameter;
            // The default and the current value are both true, so the expanded title is on for new
            // instances and after a reset.
            parameter.DefaultValue = true;
            parameter.Value = true;
            parameter.DisplayName = Resources.PSetMSSpectrumPlotTitleDef_UseExpandedTitle;

            InitializeForAppFeatureConfiguration();
        }

        /// <summary>
        /// Copy constructor behind MakeClone and Clone; the parameters come across through the base
        /// constructor.
        /// </summary>
        public PSetMSSpectrumPlotTitleDef(PSetMSSpectrumPlotTitleDef source) : base(source)
        {
        }

        protected override IParameter MakeClone()
        {
            return new PSetMSSpectrumPlotTitleDef(this);
        }    

        #region IPSetParameterValidation Members

        /// <summary>
        /// Checks the base rules, then the stored list for a count of at least 13 and for rejected
        /// types, and records the outcome in IsValid and m_validationMessage under a lock on this
        /// instance.
        /// </summary>
        public override bool Validate()
        {
            bool valid = true;

            lock (this)
            {
                valid = base.Validate();

                if (valid)
                {

                    ITitleElementListParameter parameter = this[KeyElementList] as ITitleElementListParameter;

                    // For example, a list of 12 elements fails here; a list of 13 goes on to the
                    // type check.
                    if (parameter.Value.Count < 13)
                    {
                        m_validationMessage = Resources.PSetMSSpectrumPlotTitleDef_ValidationMsg_1;
                        IsValid = false;
                        return false;
                    }

                    valid = ValidElementType(parameter.Value);

                    if (!valid)
                    {
                        m_validationMessage = Resources.PSetMSSpectrumPlotTitleDef_ValidationMsg_2;
                        IsValid = false;
                        return false;
                    }

                    IsValid = true;
                    m_validationMessage = string.Empty;
                    return true;
                }
            } // end lock
            // Only reached when base.Validate returned false; this method then leaves IsValid and
            // the message unchanged.
            return valid;
        }

        #endregion IPSetParameterValidation Members

        /// <summary>
        /// Validates a candidate list in the order parameter check, count, then types, and returns
        /// at the first failure. A null list passes, because the setter treats null as no change.
        /// Unlike the chromatogram definition, the count and type failures reuse the same two
        /// messages as Validate.
        /// </summary>
        public bool IsValueValid(ICoreList<ITitleElement> value, out string errMsg)
        {
            errMsg = string.Empty;

            if (value == null)
            {
                return true;
            }

            TitleElementListParameter parameter = this[KeyElementList] as TitleElementListParameter;
            bool valid = parameter.IsValueValid(value);

            if (!valid)
            {
                errMsg = parameter.ValidationMessage;
                return false;
            }
            if (value.Count < 13)
            {
                errMsg = Resources.PSetMSSpectrumPlotTitleDef_ValidationMsg_1;
                return false;
            }

            valid = ValidElementType(value);

            if (!valid)
            {
                errMsg = Resources.PSetMSSpectrumPlotTitleDef_ValidationMsg_2;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false as soon as any element is of type XIC, DataFilePath or Date; all other
        /// types, and an empty list, pass.
        /// </summary>
        private bool ValidElementType(ICoreList<ITitleElement> value)
        {
            for (int i = 0; i < value.Count; i++)
            {
                if (value[i].ElementType == TitleElementType.XIC ||
                        value[i].ElementType == TitleElementType.DataFilePath ||
                            value[i].ElementType == TitleElementType.Date)
                {
                    return false;
                }
            }

            return true;
        }

        public IPSetPlotTitleDef Clone()
        {
            return MakeClone() as IPSetPlotTitleDef;
        }

        public bool Equals(IPSetPlotTitleDef other)
        {
            return base.Equals(other);
        }

        /// <summary>
        /// The getter adjusts the list that Clone returns, not the stored one, so reading the
        /// property does not itself change the parameter. The setter ignores null, throws
        /// ArgumentException with IsValueValid's message for an invalid list, and stores the list
        /// only if it passes.
        /// </summary>
        public ICoreList<ITitleElement> TitleElementList
        {
            get
            {
                ITitleElementListParameter parameterTitleElementList = this[KeyElementList] as ITitleElementListParameter;
                ICoreList<ITitleElement> titleElements = parameterTitleElementList.Value.Clone();
                ModifyForExpandedTitle(titleElements);

                return titleElements;
            }
            set
            {
                ITitleElementListParameter parameterTitleElementList = this[KeyElementList] as ITitleElementListParameter;

                if (value != null)
                {
                    string valErrMsg;
                    bool valid = IsValueValid(value, out valErrMsg);
                    if (!valid)
                    {
                        throw new ArgumentException(valErrMsg);
                    }

                    parameterTitleElementList.Value = value;
                }
            }
        }

        /// <summary>
        /// The flag is only applied when TitleElementList is read, so setting it does not touch the
        /// stored element list.
        /// </summary>
        public bool ExpandedTitle
        {
            get
            {
                BoolParameter parameterUseExpandedTitle = this[KeyUseExpandedTitle] as BoolParameter;
                return parameterUseExpandedTitle.Value;
            }
            set
            {
                BoolParameter parameterUseExpandedTitle = this[KeyUseExpandedTitle] as BoolParameter;
                parameterUseExpandedTitle.Value = value;
            }
        }

        /// <summary>
        /// Every MS, Parameter and Source element has its CenterOfMass, FragmentorVoltage and
        /// CollisionEnergy, or Polarity sub-elements forced to the flag's value; for example, with
        /// the flag true they all come back enabled. Other types are skipped by the switch.
        /// </summary>
        private void ModifyForExpandedTitle(ICoreList<ITitleElement> elementList)
        {
            // Read once so all elements in this pass use the same value.
            bool useExpandedTitle = ExpandedTitle;

            // The loop variables are cast to the concrete TitleElement and TitleSubElement types;
            // an item of another type throws InvalidCastException.
            foreach (TitleElement element in elementList)
            {
                ICoreList<ITitleSubElement> subElements = null;

                switch (element.ElementType)
                {
                    case TitleElementType.MS:

                        subElements = element.SubElementList;
                        foreach (TitleSubElement subElement in subElements)
                        {
                            if (subElement.SubElementType == TitleSubElementType.CenterOfMass)
                            {
                                subElement.IsEnabled = useExpandedTitle;
                            }
                        }
                        element.SubElementList = subElements;

                        break;

                    case TitleElementType.Parameter:

                         subElements = element.SubElementList;
                         foreach (TitleSubElement subElement in subElements)
                         {
                             if (subElement.SubElementType == TitleSubElementType.FragmentorVoltage
                                 || subElement.SubElementType == TitleSubElementType.CollisionEnergy)
                             {
                                 subElement.IsEnabled = useExpandedTitle;
                             }
                         }
                         element.SubElementList = subElements;

                        break;

                    case TitleElementType.Source:

                         subElements = element.SubElementList;
                         foreach (TitleSubElement subElement in subElements)
                         {
                             if (subElement.SubElementType == TitleSubElementType.Polarity)
                             {
                                 subElement.IsEnabled = useExpandedTitle;
                             }
                         }
                         element.SubElementList = subElements;

                         break;
                }         
            }
        }
    }
}
