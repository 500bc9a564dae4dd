/*
 * Defines plot title settings as a parameter set with one title-element list, whose default holds
 * data file name, data file path, date and device info. Validate checks the stored list and
 * IsValueValid checks a candidate list; both require exactly four elements and reject ten element
 * types. The TitleElementList setter runs IsValueValid before storing. There is no expanded-title
 * parameter: ExpandedTitle always reads false and ignores writes, and the getter returns the
 * stored list without the adjustment pass the MS title definitions use.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;


namespace Agilent.MassSpectrometry.DataAnalysis
{
    [Serializable()]
    public class PSetOtherChromPlotTitleDef : ParameterSet, IPSetPlotTitleDef
    {
        public static readonly string KeyElementList = "TitleElementList";

        private int m_version = 0;

        public PSetOtherChromPlotTitleDef()
        {
            TitleElementListParameter elementList = new TitleElementListParameter();
            SetParameter(KeyElementList, elementList);
            // Re-reads the stored parameter so the default list is assigned to the instance the
            // set holds under the key.
            elementList = GetParameter(KeyElementList) as TitleElementListParameter;

            ICoreList<ITitleElement> defaultTitleElementList = new CoreList<ITitleElement>();

            ITitleElement dataFileTitleElement = TitleElement.CreateTitleElement(TitleElementType.DataFileName);
            ITitleElement filePathTitleElement = TitleElement.CreateTitleElement(TitleElementType.DataFilePath);
            ITitleElement dateTitleElement = TitleElement.CreateTitleElement(TitleElementType.Date);
            ITitleElement deviceInfoElement = TitleElement.CreateTitleElement(TitleElementType.DevInfo);
            // The four defaults in display order; this is exactly the count that validation
            // demands, and DataFilePath and Date are allowed here.
            defaultTitleElementList.Add(dataFileTitleElement);
            defaultTitleElementList.Add(filePathTitleElement);
            defaultTitleElementList.Add(dateTitleElement);
            defaultTitleElementList.Add(deviceInfoElement);

            elementList.DefaultValue = defaultTitleElementList;
            // SetToDefault follows the DefaultValue assignment, so the value starts as this
            // four-element list.
            elementList.SetToDefault();

            InitializeForAppFeatureConfiguration();
        }
        public PSetOtherChromPlotTitleDef(PSetOtherChromPlotTitleDef source)
            : base(source)
        {
        }

        protected override IParameter MakeClone()
        {
            return new PSetOtherChromPlotTitleDef(this);
        }

        #region IPSetParameterValidation Members

        /// <summary>
        /// Runs base validation, then requires exactly four elements and no rejected types, setting
        /// IsValid and m_validationMessage under a lock on this instance. If the base check fails,
        /// this method returns false without changing them.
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

                    // The check is for exactly 4, not a minimum: lists of 3 or 5 elements both
                    // fail with the first message.
                    if (parameter.Value.Count != 4)
                    {
                        m_validationMessage = Resources.PSetOtherChromPlotTitleDef_ValidationMsg_1;
                        IsValid = false;
                        return false;
                    }

                    valid = ValidElementType(parameter.Value);

                    if (!valid)
                    {
                        m_validationMessage = Resources.PSetOtherChromPlotTitleDef_ValidationMsg_2;
                        IsValid = false;
                        return false;
                    }

                    IsValid = true;
                    m_validationMessage = string.Empty;
                    return true;
                }
            } // end lock
            return valid;
        }

        #endregion IPSetParameterValidation Members

        /// <summary>
        /// Checks a candidate list in the same order as Validate, after the list parameter's own
        /// check. It returns at the first failure and puts the message in errMsg. A null list
        /// passes, matching the setter's treatment of null as no change.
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
            if (value.Count != 4)
            {
                errMsg = Resources.PSetOtherChromPlotTitleDef_ValidationMsg_1;
                return false;
            }

            valid = ValidElementType(value);

            if (!valid)
            {
                errMsg =  Resources.PSetOtherChromPlotTitleDef_ValidationMsg_2;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false at the first element of any of the ten listed types, which include XIC,
        /// Source, Parameter and ChromatogramType; an empty list passes, though the count check
        /// rejects it first.
        /// </summary>
        private bool ValidElementType(ICoreList<ITitleElement> value)
        {
            for (int i = 0; i < value.Count; i++)
            {
                if (value[i].ElementType == TitleElementType.XIC ||
                        value[i].ElementType == TitleElementType.Source ||
                                value[i].ElementType == TitleElementType.Parameter ||
                                    value[i].ElementType == TitleElementType.ScanRange ||
                                        value[i].ElementType == TitleElementType.NumberOfScansAcquired ||
                                            value[i].ElementType == TitleElementType.ChromatogramType ||
                                                value[i].ElementType == TitleElementType.SinceLastFileOps ||
                                                    value[i].ElementType == TitleElementType.TotalIntensity ||
                                                        value[i].ElementType == TitleElementType.ProductOf ||
                                                           value[i].ElementType == TitleElementType.ConstantNeutralLossScanParams)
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
        /// The getter returns the parameter's Value as it stands, with no Clone and no sub-element
        /// adjustment. The setter ignores null and throws ArgumentException with IsValueValid's
        /// message for an invalid list.
        /// </summary>
        public ICoreList<ITitleElement> TitleElementList
        {
            get
            {
                ITitleElementListParameter parameterTitleElementList = this[KeyElementList] as ITitleElementListParameter;
                return parameterTitleElementList.Value;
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
        /// There is no flag parameter behind this property; it always reads false, and writes have
        /// no effect.
        /// </summary>
        public bool ExpandedTitle
        {
            get
            {
                return false;
            }
            set
            {               
            }
        }
    }
}
