/*
 * Defines the title settings for MS chromatogram plots as a parameter set with two parameters: an
 * ordered list of title elements and a flag that selects the expanded title. The constructor
 * registers both with their defaults. Validate checks the stored list and IsValueValid checks a
 * candidate list, each requiring at least 10 elements and none of five excluded element types. The
 * TitleElementList setter runs IsValueValid before storing. Reading TitleElementList returns a
 * clone in which chosen sub-elements of the Source, MS and Parameter elements are switched on or
 * off to match ExpandedTitle, so the flag takes effect at read time.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;


namespace Agilent.MassSpectrometry.DataAnalysis
{
    [Serializable()]
    public class PSetMSChromPlotTitleDef : ParameterSet, IPSetPlotTitleDef
    {
        /// <summary>
        /// Keys under which the two parameters are stored and read back with this[...]; every
        /// accessor below looks its parameter up by these strings.
        /// </summary>
        public static readonly string KeyElementList = "TitleElementList";
        public static readonly string KeyUseExpandedTitle = "UseExpandedTitle";
        private static readonly string m_UseExpandedTitle = "Expanded (with ionization, fragmentor voltage and collision energy)";

        private int m_version = 0;        

        /// <summary>
        /// Registers the list parameter and fills its default with twelve elements, then registers
        /// the expanded-title flag. Each parameter is created, stored with SetParameter, read back
        /// and then configured.
        /// </summary>
        public PSetMSChromPlotTitleDef()
        {
            TitleElementListParameter elementList = new TitleElementListParameter();
            SetParameter(KeyElementList, elementList);
            // Reads the parameter back from the set so the default below is applied to the
            // instance the set holds under this key; the as cast gives null if another type is
            // stored there.
            elementList = GetParameter(KeyElementList) as TitleElementListParameter;

            ICoreList<ITitleElement> defaultTitleElementList = new CoreList<ITitleElement>();
            // for xic
            ITitleElement xicTitleElement = TitleElement.CreateTitleElement(TitleElementType.XIC);
            ITitleElement sourceTitleElement = TitleElement.CreateTitleElement(TitleElementType.Source);
            ITitleElement tofTitleElement = TitleElement.CreateTitleElement(TitleElementType.MS);
            ITitleElement dataFileTitleElement = TitleElement.CreateTitleElement(TitleElementType.DataFileName);
            ITitleElement paramsTitleElement = TitleElement.CreateTitleElement(TitleElementType.Parameter);

            ITitleElement productOfTitleElement = TitleElement.CreateTitleElement(TitleElementType.ProductOf);
            ITitleElement numScansTitleElement = TitleElement.CreateTitleElement(TitleElementType.NumberOfScansAcquired);
            ITitleElement massTitleElement = TitleElement.CreateTitleElement(TitleElementType.IntegrationIndicator);

            ITitleElement constantNLTitleElement = TitleElement.CreateTitleElement(TitleElementType.ConstantNeutralLossScanParams);
            ITitleElement deviceInfoElement = TitleElement.CreateTitleElement(TitleElementType.DevInfo);
            ITitleElement chromTypeTitleElement = TitleElement.CreateTitleElement(TitleElementType.ChromatogramType);

            ITitleElement instrumentElement = TitleElement.CreateTitleElement(TitleElementType.Instrument);

            // The order of these Add calls is the default order of the title. Twelve elements are
            // added, two more than the minimum of 10 that Validate requires, and none of them has
            // a type that ValidElementType rejects.
            defaultTitleElementList.Add(chromTypeTitleElement);
            defaultTitleElementList.Add(dataFileTitleElement);
            defaultTitleElementList.Add(sourceTitleElement);
            defaultTitleElementList.Add(xicTitleElement);
            defaultTitleElementList.Add(numScansTitleElement);

            defaultTitleElementList.Add(tofTitleElement);
            defaultTitleElementList.Add(massTitleElement);
            defaultTitleElementList.Add(paramsTitleElement);

            defaultTitleElementList.Add(productOfTitleElement);
            defaultTitleElementList.Add(instrumentElement);
            defaultTitleElementList.Add(deviceInfoElement);

            defaultTitleElementList.Add(constantNLTitleElement);

            // The default list is assigned first and SetToDefault is called after it, so the reset
            // uses this twelve-element list.
            elementList.DefaultValue = defaultTitleElementList;
            elementList.SetToDefault();

            // make expanded title as default
            IParameter<bool> parameter = new BoolParameter();
            SetParameter(KeyUseExpandedTitle, parameter);
            parameter = GetParameter(KeyUseExpandedTitle) as BoolParameter;
            // Both DefaultValue and Value are true, so a new definition starts with the expanded
            // title and a reset keeps it on.
            parameter.DefaultValue = true;
            parameter.Value = true;
            parameter.DisplayName = Resources.PSetMSChromPlotTitleDef_UseExpandedTitle;

            InitializeForAppFeatureConfiguration();
        }

        public PSetMSChromPlotTitleDef(PSetMSChromPlotTitleDef source) : base(source)
        {
        }

        protected override IParameter MakeClone()
        {
            return new PSetMSChromPlotTitleDef(this);
        }

        /// <summary>
        /// Runs base validation first, then checks the stored list for its size and for excluded
        /// types, setting IsValid and m_validationMessage to the outcome. The whole check runs
        /// under a lock on this instance.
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

                    // A list of 9 elements fails here with the first message, before its element
                    // types are looked at.
                    if (parameter.Value.Count < 10)
                    {
                        m_validationMessage = Resources.PSetMSChromPlotTitleDef_ValidationMsg_1;
                        IsValid = false;
                        return false;
                    }

                    valid = ValidElementType(parameter.Value);

                    if (!valid)
                    {
                        m_validationMessage = Resources.PSetMSChromPlotTitleDef_ValidationMsg_2;
                        IsValid = false;
                        return false;
                    }

                    IsValid = true;
                    m_validationMessage = string.Empty;
                    return true;
                }
            } // end lock
            // Reached only when base.Validate returned false; IsValid and the message are not
            // touched here in that case.
            return valid;
        }


        /// <summary>
        /// Checks a candidate list without changing the set. It applies the list parameter's own
        /// check, then the minimum of 10, then the excluded types, and stops at the first failure
        /// with its message in errMsg. A null list passes, which matches the setter ignoring null.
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
            if (value.Count < 10)
            {
                errMsg = Resources.PSetMSChromPlotTitleDef_ValidationMsg_3;
                return false;
            }

            valid = ValidElementType(value);

            if (!valid)
            {
                errMsg = Resources.PSetMSChromPlotTitleDef_ValidationMsg_4;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false at the first element of type ScanRange, SinceLastFileOps, TotalIntensity,
        /// DataFilePath or Date; an empty list passes. The spectrum definition allows the first
        /// three of these.
        /// </summary>
        private bool ValidElementType(ICoreList<ITitleElement> value)
        {
            for (int i = 0; i < value.Count; i++)
            {
                if (value[i].ElementType == TitleElementType.ScanRange ||
                        value[i].ElementType == TitleElementType.SinceLastFileOps ||
                            value[i].ElementType == TitleElementType.TotalIntensity ||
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
        /// The getter clones the stored list and applies the expanded-title rules to the list that
        /// Clone returns, not to the parameter's Value list itself. The setter ignores null. An
        /// invalid list throws ArgumentException with the message from IsValueValid and leaves the
        /// stored list as it was.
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
        /// Changing this flag takes effect the next time TitleElementList is read, because the
        /// element list is adjusted only in that getter.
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
        /// Sets the enabled state of chosen sub-elements to ExpandedTitle: CenterOfMass under MS,
        /// FragmentorVoltage and CollisionEnergy under Parameter, and Polarity under Source. For
        /// example, with ExpandedTitle false a Parameter element comes back with those two
        /// sub-elements disabled, whatever they were set to before. Other element and sub-element
        /// types are left as they are.
        /// </summary>
        private void ModifyForExpandedTitle(ICoreList<ITitleElement> elementList)
        {
            bool useExpandedTitle = ExpandedTitle;

            // The foreach casts each item to TitleElement and each sub-element to TitleSubElement,
            // so any other ITitleElement implementation in the list throws InvalidCastException.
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
