/*
 * Builds and holds one element of a title, made of an ordered list of typed sub-elements and a
 * separator string, with a fixed sub-element layout per element kind. The static factory maps an
 * element type to a new instance with its default sub-elements, and it is the only caller of the
 * private constructor; the copy constructor and both Clone methods make copies whose sub-elements
 * each pass through their own Clone. Replacing sub-elements through SubElementList first runs a
 * per-type check of count, order, sub-element type and optional flag, and throws ArgumentException
 * with the first mismatch found; types without a check accept any list. Equality compares display
 * name, type, separator and the sub-elements in order, while the hash uses only the type.
 */
using System;
using System.Linq;
using System.Text;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// TitleElement.
    /// </summary>
    [Serializable]
    public class TitleElement: ITitleElement, ICloneable
    {
        private int m_version;
        /// <summary>
        /// Object returns a specific title element by passing an enumeration.
        /// </summary>
        /// <param name="elementType">elementType - Enumeration of type TitleElementType.</param>
        /// <returns>TitleElement - TitleElement.</returns>
        public static TitleElement CreateTitleElement(TitleElementType elementType)
        {
            // These shared locals are filled only by the cases that build a single sub-element;
            // the two-sub-element cases declare their own sub-elements inline and leave these
            // unused.
            TitleSubElementType subElementType;
            bool optional;
            bool editable;
            ITitleSubElement subEle;
            ICoreList<ITitleSubElement> subEleList;
            // Stays null when elementType matches none of the cases below, so the method then
            // returns null and callers must be ready for that.
            ITitleElement titleEle = null;
            // Each case builds a new list, so no two instances share one. The separator is ":" for
            // DeviceName, Compound and NamePhrase and a single space for all other handled types.
            // The Check methods further down demand the same sub-element order for their types, so
            // reordering or replacing a sub-element here without changing the matching check makes
            // the SubElementList setter reject lists of the new shape.
            switch (elementType)
            {
                // DataFile gets one DataFile sub-element, created with both flags set to true;
                // CheckDataFileSubList later demands exactly one sub-element of this type with
                // IsOptional true.
                case TitleElementType.DataFile:
                    subElementType = TitleSubElementType.DataFile;
                    optional = true;
                    editable = true;
                    subEle = new TitleSubElement(subElementType, optional, editable);
                    subEleList = new CoreList<ITitleSubElement>();
                    subEleList.Add(subEle);
                    titleEle = new TitleElement(elementType, " ", subEleList);
                    break;
                // The order ScanNumber first, ScanCount second matters, because
                // CheckIncludeScanSubList tests position 0 and position 1 separately. ScanNumber
                // is given false and ScanCount true for the first flag, which matches the check
                // requiring the first not optional and the second optional.
                case TitleElementType.IncludeScans:
                    ITitleSubElement scanNumber = new TitleSubElement(TitleSubElementType.ScanNumber, false, true);
                    ITitleSubElement scanCount = new TitleSubElement(TitleSubElementType.ScanCount, true, true);
                    subEleList = new CoreList<ITitleSubElement>();
                    subEleList.Add(scanNumber);
                    subEleList.Add(scanCount);
                    titleEle = new TitleElement(elementType, " ", subEleList);
                    break;
                // DeviceName is one of the three element types built with ":" as separator instead
                // of a space.
                case TitleElementType.DeviceName:
                    subElementType = TitleSubElementType.DeviceName;
                    optional = true;
                    editable = false;
                    subEle = new TitleSubElement(subElementType, optional, editable);
                    subEleList = new CoreList<ITitleSubElement>();
                    subEleList.Add(subEle);
                    titleEle = new TitleElement(elementType, ":", subEleList);
                    break;
                // Overall must stay at position 0 and ChargeState at position 1, since
                // CheckTransitionSubList reads them by index.
                case TitleElementType.Transition:
                    ITitleSubElement overall = new TitleSubElement(TitleSubElementType.Overall, false, true);
                    ITitleSubElement chargeState = new TitleSubElement(TitleSubElementType.ChargeState, true, true);
                    subEleList = new CoreList<ITitleSubElement>();
                    subEleList.Add(overall);
                    subEleList.Add(chargeState);
                    titleEle = new TitleElement(elementType, " ", subEleList);
                    break;
                // Both sub-elements here get true for the first flag and false for the second;
                // CheckFragmentation requires both to report IsOptional true, with AcqMethod first
                // and FragmentInfo second.
                case TitleElementType.Fragmentation:
                    ITitleSubElement fragmentType = new TitleSubElement(TitleSubElementType.AcqMethod, true, false);
                    ITitleSubElement fragmentInfo = new TitleSubElement(TitleSubElementType.FragmentInfo, true, false);
                    subEleList = new CoreList<ITitleSubElement>();
                    subEleList.Add(fragmentType);
                    subEleList.Add(fragmentInfo);
                    titleEle = new TitleElement(elementType, " ", subEleList);
                    break;
                // Polarity comes first and TechStr second; CheckIonizationSubList rejects the
                // reverse order, for example a list of TechStr then Polarity fails at its first
                // type test.
                case TitleElementType.Ionization:
                    ITitleSubElement polarity = new TitleSubElement(TitleSubElementType.Polarity, false, true);
                    ITitleSubElement technique = new TitleSubElement(TitleSubElementType.TechStr, true, false);
                    subEleList = new CoreList<ITitleSubElement>();
                    subEleList.Add(polarity);
                    subEleList.Add(technique);

                    titleEle = new TitleElement(elementType, " ", subEleList);
                    break;
                // ComputationType then Range, both created with false for the first flag;
                // CheckChromExtraction requires both to be not optional, unlike the other
                // two-element types where the second entry is optional.
                case TitleElementType.ChromExtraction:
                    ITitleSubElement computationType = new TitleSubElement(TitleSubElementType.ComputationType, false, true);
                    ITitleSubElement extractionRange = new TitleSubElement(TitleSubElementType.Range, false, true);
                    subEleList = new CoreList<ITitleSubElement>();
                    subEleList.Add(computationType);
                    subEleList.Add(extractionRange);
                    titleEle = new TitleElement(elementType, " ", subEleList);
                    break;
                // ScanTypes is built with optional set to false, which CheckScanTypes also
                // requires of any replacement list.
                case TitleElementType.ScanTypes:
                    subElementType = TitleSubElementType.ScanTypes;
                    optional = false;
                    editable = true;
                    subEle = new TitleSubElement(subElementType, optional, editable);
                    subEleList = new CoreList<ITitleSubElement>();
                    subEleList.Add(subEle);
                    titleEle = new TitleElement(elementType, " ", subEleList);
                    break;
                // BasePeakAbundance uses optional true and editable false; CheckBasePeakAbundance
                // requires the single sub-element to be optional.
                case TitleElementType.BasePeakAbundance:
                    subElementType = TitleSubElementType.BasePeakAbundance;
                    optional = true;
                    editable = false;
                    subEle = new TitleSubElement(subElementType, optional, editable);
                    subEleList = new CoreList<ITitleSubElement>();
                    subEleList.Add(subEle);
                    titleEle = new TitleElement(elementType, " ", subEleList);
                    break;
                // DeviceAcq has no case in ValidateSubElementList, so after creation any
                // replacement list, of any length or type, is accepted by the setter.
                case TitleElementType.DeviceAcq:
                    subElementType = TitleSubElementType.DeviceAcq;
                    optional = true;
                    editable = true;
                    subEle = new TitleSubElement(subElementType, optional, editable);
                    subEleList = new CoreList<ITitleSubElement>();
                    subEleList.Add(subEle);
                    titleEle = new TitleElement(elementType, " ", subEleList);
                    break;
                // The element type is ProcessingResult but its sub-element type is ProcessResult;
                // CheckProcHistorySubList tests for ProcessResult.
                case TitleElementType.ProcessingResult:
                    subElementType = TitleSubElementType.ProcessResult;
                    optional = true;
                    editable = true;
                    subEle = new TitleSubElement(subElementType, optional, editable);
                    subEleList = new CoreList<ITitleSubElement>();
                    subEleList.Add(subEle);
                    titleEle = new TitleElement(elementType, " ", subEleList);
                    break;
                // Compound uses ":" as separator and a CmpndInfo sub-element that is not optional,
                // as CheckCompoundInfoSubList demands.
                case TitleElementType.Compound:
                    subElementType = TitleSubElementType.CmpndInfo;
                    optional = false;
                    editable = true;
                    subEle = new TitleSubElement(subElementType, optional, editable);
                    subEleList = new CoreList<ITitleSubElement>();
                    subEleList.Add(subEle);
                    titleEle = new TitleElement(elementType, ":", subEleList);
                    break;
                // RetentionRange has no validation case, so its single sub-element can later be
                // replaced by any list.
                case TitleElementType.RetentionRange:
                    subElementType = TitleSubElementType.RetentionRange;
                    optional = true;
                    editable = false;
                    subEle = new TitleSubElement(subElementType, optional, editable);
                    subEleList = new CoreList<ITitleSubElement>();
                    subEleList.Add(subEle);
                    titleEle = new TitleElement(elementType, " ", subEleList);
                    break;
                // UserText gets one optional sub-element; CheckUserTextSubList requires exactly
                // one UserText entry with IsOptional true.
                case TitleElementType.UserText:
                    subElementType = TitleSubElementType.UserText;
                    optional = true;
                    editable = false;
                    subEle = new TitleSubElement(subElementType, optional, editable);
                    subEleList = new CoreList<ITitleSubElement>();
                    subEleList.Add(subEle);
                    titleEle = new TitleElement(elementType, " ", subEleList);
                    break;
                // BackGroundIndicator gets one sub-element of the same name, optional and
                // editable; its check requires count one, matching type and IsOptional true.
                case TitleElementType.BackGroundIndicator:
                    subElementType = TitleSubElementType.BackGroundIndicator;
                    optional = true;
                    editable = true;
                    subEle = new TitleSubElement(subElementType, optional, editable);
                    subEleList = new CoreList<ITitleSubElement>();
                    subEleList.Add(subEle);
                    titleEle = new TitleElement(elementType, " ", subEleList);
                    break;
                // NamePhrase uses ":" and a single Name sub-element with false for the first flag;
                // it has no validation case, so the setter accepts any list for it.
                case TitleElementType.NamePhrase:
                    ITitleSubElement name = new TitleSubElement(TitleSubElementType.Name, false, true);
                    subEleList = new CoreList<ITitleSubElement>();
                    subEleList.Add(name);
                    titleEle = new TitleElement(elementType, ":", subEleList);
                    break;
                // Include has no validation case either, so this default sub-element is the only
                // shape the code itself guarantees.
                case TitleElementType.Include:
                    subElementType = TitleSubElementType.Include;
                    optional = true;
                    editable = true;
                    subEle = new TitleSubElement(subElementType, optional, editable);
                    subEleList = new CoreList<ITitleSubElement>();
                    subEleList.Add(subEle);
                    titleEle = new TitleElement(elementType, " ", subEleList);
                    break;
                // SignalDescription and SignalName below each hold one sub-element that must not
                // be optional, as their checks require.
                case TitleElementType.SignalDescription:
                    subElementType = TitleSubElementType.SigDesc;
                    optional = false;
                    editable = true;
                    subEle = new TitleSubElement(subElementType, optional, editable);
                    subEleList = new CoreList<ITitleSubElement>();
                    subEleList.Add(subEle);
                    titleEle = new TitleElement(elementType, " ", subEleList);
                    break;
                case TitleElementType.SignalName:
                    subElementType = TitleSubElementType.SigName;
                    optional = false;
                    editable = true;
                    subEle = new TitleSubElement(subElementType, optional, editable);
                    subEleList = new CoreList<ITitleSubElement>();
                    subEleList.Add(subEle);
                    titleEle = new TitleElement(elementType, " ", subEleList);
                    break;
                // These element types share one layout: a single Unknown sub-element with both
                // flags true. None of them has a case in ValidateSubElementList, so their
                // sub-elements can later be replaced with any list.
                case TitleElementType.ChromatogramType:
                case TitleElementType.MassSpectrum:
                case TitleElementType.SinceLastFileOps:
                case TitleElementType.ConstantNeutralLossScanParams:
                case TitleElementType.Function:
                case TitleElementType.DataFilePath:
                case TitleElementType.Date:
                case TitleElementType.SpecTypes:
                case TitleElementType.TotalIons:
                    subEleList = new CoreList<ITitleSubElement>();
                    subEleList.Add(new TitleSubElement(TitleSubElementType.Unknown, true, true));
                    titleEle = new TitleElement(elementType, " ", subEleList);
                    break;
                // TimeRange returns its element directly instead of breaking out of the switch;
                // the result is the same as the other cases, a new element with one sub-element
                // and a space separator.
                case TitleElementType.TimeRange:
                    subElementType = TitleSubElementType.TimeRange;
                    optional = false;
                    editable = true;
                    subEle = new TitleSubElement(subElementType, optional, editable);
                    subEleList = new CoreList<ITitleSubElement>();
                    subEleList.Add(subEle);
                    return new TitleElement(elementType, " ", subEleList);
            }
            // titleEle only ever holds a TitleElement or null here, so the conversion returns the
            // built element, or null for a type no case handled.
            return titleEle as TitleElement;
        }
        /// <summary>
        /// Set from the element type's enum name at construction and never changed afterwards;
        /// Equals compares it.
        /// </summary>
        private string m_displayName = string.Empty;

        /// <summary>
        /// Text placed between element strings; the factory sets either a single space or ":", and
        /// the public setter can change it later.
        /// </summary>
        private string m_separator = string.Empty;

        /// <summary>
        /// Fixed at construction; it selects the validation rule in the SubElementList setter and
        /// is the only input to GetHashCode.
        /// </summary>
        private TitleElementType m_elementType;

        /// <summary>
        /// Ordered sub-elements; position matters both for validation and for Equals, which
        /// compares entries index by index.
        /// </summary>
        private ICoreList<ITitleSubElement> m_subElementList;

        /// <summary>
        /// Constructor for creating a TitleElement.
        /// </summary>
        /// <param name="eleType">eleType - Title element type.</param>
        /// <param name="separator">separator - Separator used between element strings.</param>
        /// <param name="subElementList">subElementList - Sub elements of the title element.</param>
        private TitleElement(TitleElementType eleType, string separator, ICoreList<ITitleSubElement> subElementList)
        {
            // The display name is the enum member's name, for example TitleElementType.DataFile
            // gives "DataFile", so two elements of the same type start with the same display name.
            m_displayName = eleType.ToString();
            m_elementType = eleType;
            m_separator = separator;
            // The list is stored as passed, not copied; this is harmless only because every
            // caller, all of them in the factory, passes a list it has just built.
            m_subElementList = subElementList;
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="Source">Source - Instance to copy from.</param>
        public TitleElement(TitleElement Source)
        {
            // A null source is rejected before any field is touched, so no half-built copy is
            // left.
            if (Source == null)
            {
                throw new ArgumentNullException("The source for copy constructor is null.");
            }

            m_displayName = Source.m_displayName;
            m_elementType = Source.m_elementType;
            m_separator = Source.m_separator;
            // A new list is created rather than sharing the source's, and each entry goes through
            // its own Clone, so later edits to this element's list or its sub-elements through the
            // setter do not reach the source's list.
            m_subElementList = new CoreList<ITitleSubElement>();
            ICoreList<ITitleSubElement> srcSubElementList = Source.m_subElementList;
            for (int i = 0; i < srcSubElementList.Count; i++)
            {
                m_subElementList.Add(srcSubElementList[i].Clone());
            }
        }

        /// <summary>
        /// DisplayName property.
        /// </summary>
        public string DisplayName
        {
            // Read-only; there is no setter, so the name chosen at construction or copied from a
            // source stays for the life of the object.
            get { return m_displayName; }
        }

        /// <summary>
        /// ElementType property.
        /// </summary>
        public TitleElementType ElementType
        {
            get { return m_elementType; }
        }

        /// <summary>
        /// Separator property.
        /// </summary>
        public string Separator
        {
            get { return m_separator; }
            // Accepts any value without checks. Because Equals compares the separator, changing it
            // makes this element unequal to copies that were equal before, while GetHashCode stays
            // the same since it uses only the type.
            set { m_separator = value; }
        }

        /// <summary>
        /// Gets/sets SubElementList
        /// </summary>
        public ICoreList<ITitleSubElement> SubElementList
        {
            // Hands out the result of the list's Clone rather than the stored field, so a caller
            // adding to or removing from the returned list does not change this element; changes
            // take effect only by assigning through the setter.
            get { return m_subElementList.Clone(); }
            set
            {
                // A null value is ignored silently: no exception is thrown and the current
                // sub-elements stay as they are.
                if (value != null)
                {
                    if (m_subElementList != null)
                    {
                        bool res = true;
                        string errMsg;
                        // Validation runs before the stored list is cleared, so a rejected value
                        // leaves the existing sub-elements untouched and the caller gets an
                        // ArgumentException carrying the message of the first failed test.
                        res = ValidateSubElementList(m_elementType, value, out errMsg);
                        if (!res)
                        {
                            throw new System.ArgumentException(errMsg);
                        }
                        
                        // The stored list is emptied and refilled in place with clones of the new
                        // entries, so the caller's list and its sub-elements are not shared with
                        // this element after the call.
                        m_subElementList.Clear();
                        for (int i = 0; i >= 0 && i < value.Count; i++)
                        {
                            m_subElementList.Add(value[i].Clone());
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Routes to the check for the element type; each check returns false with errMsg filled on
        /// the first problem, and true with errMsg left empty when the list fits.
        /// </summary>
        private bool ValidateSubElementList(TitleElementType elementType, ICoreList<ITitleSubElement> subList, out string errMsg)
        {
            errMsg = string.Empty;
            switch (elementType)
            {
                case TitleElementType.BackGroundIndicator:
                    {
                        return CheckBackGroundIndicatorSubList(subList, out errMsg);
                    }
                case TitleElementType.BasePeakAbundance:
                    {
                        return CheckBasePeakAbundance(subList, out errMsg);
                    }
                case TitleElementType.ChromExtraction:
                    {
                        return CheckChromExtraction(subList, out errMsg);
                    }
                case TitleElementType.ScanTypes:
                    {
                        return CheckScanTypes(subList, out errMsg);
                    }
                case TitleElementType.Fragmentation:
                    {
                        return CheckFragmentation(subList, out errMsg);
                    }
                case TitleElementType.Transition:
                    {
                        return CheckTransitionSubList(subList, out errMsg);
                    }
                case TitleElementType.ProcessingResult:
                    {
                        return CheckProcHistorySubList(subList, out errMsg);
                    }
                case TitleElementType.UserText:
                    {
                        return CheckUserTextSubList(subList, out errMsg);
                    }
                case TitleElementType.DeviceName:
                    {
                        return CheckDeviceNameSubList(subList, out errMsg);
                    }
                case TitleElementType.Compound:
                    {
                        return CheckCompoundInfoSubList(subList, out errMsg);
                    }
                case TitleElementType.DataFile:
                    {
                        return CheckDataFileSubList(subList, out errMsg);
                    }
                case TitleElementType.IncludeScans:
                    {
                        return CheckIncludeScanSubList(subList, out errMsg);
                    }
                case TitleElementType.Ionization:
                    {
                        return CheckIonizationSubList(subList, out errMsg);
                    }
                case TitleElementType.SignalDescription:
                    {
                        return CheckSignalDescritpionSubList(subList, out errMsg);
                    }
                case TitleElementType.SignalName:
                    {
                        return CheckSignalNameSubList(subList, out errMsg);
                    }
            }
            // Element types with no case above, such as NamePhrase, Include, DeviceAcq,
            // RetentionRange, TimeRange and the types sharing the Unknown layout, pass any list,
            // including an empty one.
            return true;
        }

        /// <summary>
        /// Like every check below, it tests the count first so that reading subList[0] afterwards
        /// is always in range; for an empty list the message reads "Invalid number of sublements 0
        /// for BackGroundIndicator". Only the sub-element type and IsOptional are tested, not any
        /// other flag.
        /// </summary>
        private bool CheckBackGroundIndicatorSubList(ICoreList<ITitleSubElement> subList, out string errMsg)
        {
            errMsg = string.Empty;
            StringBuilder sb = new StringBuilder();
            if (subList.Count != 1)
            {
                sb.AppendFormat("Invalid number of sublements {0} for BackGroundIndicator", subList.Count);
                errMsg = sb.ToString();
                return false;
            }
            // The type test comes before the flag test, so a list with a wrong type and a wrong
            // flag reports only the type.
            if (subList[0].SubElementType != TitleSubElementType.BackGroundIndicator)
            {
                sb.AppendFormat("Invalid elementType {0} for BackGroundIndicator", subList[0].SubElementType.ToString());
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].IsOptional == false)
            {
                sb.AppendFormat("Optional flag {0} for BackGroundIndicator should be true", subList[0].IsOptional);
                errMsg = sb.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same pattern as the BackGroundIndicator check: exactly one entry, of type
        /// BasePeakAbundance, with IsOptional true.
        /// </summary>
        private bool CheckBasePeakAbundance(ICoreList<ITitleSubElement> subList, out string errMsg)
        {
            errMsg = string.Empty;
            StringBuilder sb = new StringBuilder();
            if (subList.Count != 1)
            {
                sb.AppendFormat("Invalid number of sublements {0} for BasePeakAbundance", subList.Count);
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].SubElementType != TitleSubElementType.BasePeakAbundance)
            {
                sb.AppendFormat("Invalid elementType for BasePeakAbundance", subList[0].SubElementType);
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].IsOptional == false)
            {
                sb.AppendFormat("Optional flag {0} for BasePeakAbundance should be true", subList[0].IsOptional);
                errMsg = sb.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Requires exactly one SigDesc entry whose IsOptional is false; an optional entry is
        /// rejected even if its type matches.
        /// </summary>
        private bool CheckSignalDescritpionSubList(ICoreList<ITitleSubElement> subList, out string errMsg)
        {
            errMsg = string.Empty;
            StringBuilder sb = new StringBuilder();
            if (subList.Count != 1)
            {
                sb.AppendFormat("Invalid number of sublements {0} for SignalDescription.", subList.Count);
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].SubElementType != TitleSubElementType.SigDesc)
            {
                sb.AppendFormat("Invalid SubelementType {0} for subelement SignalDescription", subList[0].SubElementType.ToString());
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].IsOptional == true)
            {
                sb.AppendFormat("Optional flag {0} for sublement SignalDescription should be false", subList[0].IsOptional);
                errMsg = sb.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Requires exactly one SigName entry that is not optional; the SignalName factory case
        /// builds exactly this shape.
        /// </summary>
        private bool CheckSignalNameSubList(ICoreList<ITitleSubElement> subList, out string errMsg)
        {
            errMsg = string.Empty;
            StringBuilder sb = new StringBuilder();
            if (subList.Count != 1)
            {
                sb.AppendFormat("Invalid number of sublements {0} for SignalName.", subList.Count);
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].SubElementType != TitleSubElementType.SigName)
            {
                sb.AppendFormat("Invalid SubelementType {0} for subelement SignalName", subList[0].SubElementType.ToString());
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].IsOptional == true)
            {
                sb.AppendFormat("Optional flag {0} for sublement SignalName should be false", subList[0].IsOptional);
                errMsg = sb.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Two entries are required and read by index: position 0 must be a non-optional Polarity,
        /// position 1 an optional TechStr.
        /// </summary>
        private bool CheckIonizationSubList(ICoreList<ITitleSubElement> subList, out string errMsg)
        {
            errMsg = string.Empty;
            StringBuilder sb = new StringBuilder();
            if (subList.Count != 2)
            {
                sb.AppendFormat("Invalid number of sublements {0} for Ionization.", subList.Count);
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].SubElementType != TitleSubElementType.Polarity)
            {
                sb.AppendFormat("Invalid SubelementType {0} for subelement Polarity", subList[0].SubElementType.ToString());
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].IsOptional == true)
            {
                sb.AppendFormat("Optional flag {0} for sublement Polarity should be false", subList[0].IsOptional);
                errMsg = sb.ToString();
                return false;
            }
            // Reached only after the first entry passed both tests, so the message here always
            // concerns the second entry.
            if (subList[1].SubElementType != TitleSubElementType.TechStr)
            {
                sb.AppendFormat("Invalid SubelementType {0} for subelement Technique", subList[1].SubElementType.ToString());
                errMsg = sb.ToString();
                return false;
            }
            if (subList[1].IsOptional == false)
            {
                sb.AppendFormat("Optional flag {0} for subelement Technique should be true", subList[1].IsOptional);
                errMsg = sb.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Position 0 must be a ScanNumber that is not optional and position 1 a ScanCount that is
        /// optional; a list with three entries fails at the count test even if the first two fit.
        /// </summary>
        private bool CheckIncludeScanSubList(ICoreList<ITitleSubElement> subList, out string errMsg)
        {
            errMsg = string.Empty;
            StringBuilder sb = new StringBuilder();
            if (subList.Count != 2)
            {
                sb.AppendFormat("Invalid number of sublements {0} for IncludeScans.", subList.Count);
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].SubElementType != TitleSubElementType.ScanNumber)
            {
                sb.AppendFormat("Invalid SubelementType {0} for subelement RT Range", subList[0].SubElementType.ToString());
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].IsOptional == true)
            {
                sb.AppendFormat("Optional flag {0} for sublement RT Range should be false", subList[0].IsOptional);
                errMsg = sb.ToString();
                return false;
            }
            // Second entry is checked only after the first passed, so errors are reported one at a
            // time in list order.
            if (subList[1].SubElementType != TitleSubElementType.ScanCount)
            {
                sb.AppendFormat("Invalid SubelementType {0} for subelement Scan Count", subList[1].SubElementType.ToString());
                errMsg = sb.ToString();
                return false;
            }
            if (subList[1].IsOptional == false)
            {
                sb.AppendFormat("Optional flag {0} for subelement Scan Count should be true", subList[1].IsOptional);
                errMsg = sb.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Requires exactly one optional DataFile entry, matching the shape the DataFile factory
        /// case builds.
        /// </summary>
        private bool CheckDataFileSubList(ICoreList<ITitleSubElement> subList, out string errMsg)
        {
            errMsg = string.Empty;
            StringBuilder sb = new StringBuilder();
            if (subList.Count != 1)
            {
                sb.AppendFormat("Invalid number of sublements {0} for DataFile.", subList.Count);
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].SubElementType != TitleSubElementType.DataFile)
            {
                sb.AppendFormat("Invalid SubelementType {0} for subelement Data File", subList[0].SubElementType.ToString());
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].IsOptional == false)
            {
                sb.AppendFormat("Optional flag {0} for sublement DataFile should be true", subList[0].IsOptional);
                errMsg = sb.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Requires exactly one CmpndInfo entry that is not optional.
        /// </summary>
        private bool CheckCompoundInfoSubList(ICoreList<ITitleSubElement> subList, out string errMsg)
        {
            errMsg = string.Empty;
            StringBuilder sb = new StringBuilder();
            if (subList.Count != 1)
            {
                sb.AppendFormat("Invalid number of sublements {0} for CompoundInfo.", subList.Count);
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].SubElementType != TitleSubElementType.CmpndInfo)
            {
                sb.AppendFormat("Invalid SubelementType {0} for subelement CompoundInfo", subList[0].SubElementType.ToString());
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].IsOptional == true)
            {
                sb.AppendFormat("Optional flag {0} for sublement CompoundInfo should be false", subList[0].IsOptional);
                errMsg = sb.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Requires exactly one DeviceName entry with IsOptional true; the test uses != true, which
        /// for a bool is the same as == false in the other checks.
        /// </summary>
        private bool CheckDeviceNameSubList(ICoreList<ITitleSubElement> subList, out string errMsg)
        {
            errMsg = string.Empty;
            StringBuilder sb = new StringBuilder();
            if (subList.Count != 1)
            {
                sb.AppendFormat("Invalid number of sublements {0} for DeviceName.", subList.Count);
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].SubElementType != TitleSubElementType.DeviceName)
            {
                sb.AppendFormat("Invalid SubelementType {0} for subelement DeviceName", subList[0].SubElementType.ToString());
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].IsOptional != true)
            {
                sb.AppendFormat("Optional flag {0} for sublement DeviceName should be true", subList[0].IsOptional);
                errMsg = sb.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Requires exactly one UserText entry that is optional.
        /// </summary>
        private bool CheckUserTextSubList(ICoreList<ITitleSubElement> subList, out string errMsg)
        {
            errMsg = string.Empty;
            StringBuilder sb = new StringBuilder();
            if (subList.Count != 1)
            {
                sb.AppendFormat("Invalid number of sublements {0} for UserText.", subList.Count);
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].SubElementType != TitleSubElementType.UserText)
            {
                sb.AppendFormat("Invalid SubelementType {0} for subelement UserText", subList[0].SubElementType.ToString());
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].IsOptional != true)
            {
                sb.AppendFormat("Optional flag {0} for sublement UserText should be true", subList[0].IsOptional);
                errMsg = sb.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Used for the ProcessingResult element type and requires exactly one optional
        /// ProcessResult entry.
        /// </summary>
        private bool CheckProcHistorySubList(ICoreList<ITitleSubElement> subList, out string errMsg)
        {
            errMsg = string.Empty;
            StringBuilder sb = new StringBuilder();
            if (subList.Count != 1)
            {
                sb.AppendFormat("Invalid number of sublements {0} for ProcHistory.", subList.Count);
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].SubElementType != TitleSubElementType.ProcessResult)
            {
                sb.AppendFormat("Invalid SubelementType {0} for subelement ProcessingHistory", subList[0].SubElementType.ToString());
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].IsOptional == false)
            {
                sb.AppendFormat("Optional flag {0} for sublement ProcessingHistory should be true", subList[0].IsOptional);
                errMsg = sb.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Position 0 must be a non-optional Overall entry and position 1 an optional ChargeState
        /// entry, the same order the factory builds.
        /// </summary>
        private bool CheckTransitionSubList(ICoreList<ITitleSubElement> subList, out string errMsg)
        {
            errMsg = string.Empty;
            StringBuilder sb = new StringBuilder();
            if (subList.Count != 2)
            {
                sb.AppendFormat("Invalid number of sublements {0} for Transition.", subList.Count);
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].SubElementType != TitleSubElementType.Overall)
            {
                sb.AppendFormat("Invalid SubelementType {0} for subelement Overall", subList[0].SubElementType.ToString());
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].IsOptional == true)
            {
                sb.AppendFormat("Optional flag {0} for sublement Overall should be false", subList[0].IsOptional);
                errMsg = sb.ToString();
                return false;
            }
            if (subList[1].SubElementType != TitleSubElementType.ChargeState)
            {
                sb.AppendFormat("Invalid DisplayName {0} for subelement ChargeState", subList[1].SubElementType.ToString());
                errMsg = sb.ToString(); 
                return false;
            }
            if (subList[1].IsOptional == false)
            {
                sb.AppendFormat("Optional flag {0} for subelement ChargeState should be true", subList[1].IsOptional);
                errMsg = sb.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Both entries must be optional: AcqMethod at position 0 and FragmentInfo at position 1;
        /// no other two-entry check demands optional at both positions.
        /// </summary>
        private bool CheckFragmentation(ICoreList<ITitleSubElement> subList, out string errMsg)
        {
            errMsg = string.Empty;
            StringBuilder sb = new StringBuilder();
            if (subList.Count != 2)
            {
                sb.AppendFormat("Invalid number of sublements {0} for Fragmentation.", subList.Count);
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].SubElementType != TitleSubElementType.AcqMethod)
            {
                sb.AppendFormat("Invalid SubelementType {0} for subelement Technique", subList[0].SubElementType.ToString());
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].IsOptional != true)
            {
                sb.AppendFormat("Optional flag {0} for sublement Technique should be true", subList[0].IsOptional);
                errMsg = sb.ToString();
                return false;
            }
            if (subList[1].SubElementType != TitleSubElementType.FragmentInfo)
            {
                sb.AppendFormat("Invalid SubelementType {0} for subelement Energy", subList[1].SubElementType.ToString());
                errMsg = sb.ToString();
                return false;
            }
            if (subList[1].IsOptional != true)
            {
                sb.AppendFormat("Optional flag {0} for subelement Energy should be true", subList[1].IsOptional);
                errMsg = sb.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Requires exactly one ScanTypes entry that is not optional.
        /// </summary>
        private bool CheckScanTypes(ICoreList<ITitleSubElement> subList, out string errMsg)
        {
            errMsg = string.Empty;
            StringBuilder sb = new StringBuilder();
            if (subList.Count != 1)
            {
                sb.AppendFormat("Invalid number of sublements {0} for ScanTypes.", subList.Count);
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].SubElementType != TitleSubElementType.ScanTypes)
            {
                sb.AppendFormat("Invalid SubelementType {0} for subelement ScanTypes", subList[0].SubElementType.ToString());
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].IsOptional == true)
            {
                sb.AppendFormat("Optional flag {0} for sublement ScanTypes should be false", subList[0].IsOptional);
                errMsg = sb.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Both entries must be non-optional: ComputationType at position 0 and Range at position
        /// 1; swapping them fails at the first type test.
        /// </summary>
        private bool CheckChromExtraction(ICoreList<ITitleSubElement> subList, out string errMsg)
        {
            errMsg = string.Empty;
            StringBuilder sb = new StringBuilder();
            if (subList.Count != 2)
            {
                sb.AppendFormat("Invalid number of sublements {0} for ChromExtraction.", subList.Count);
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].SubElementType != TitleSubElementType.ComputationType)
            {
                sb.AppendFormat("Invalid SubelementType {0} for subelement ComputationType", subList[0].SubElementType.ToString());
                errMsg = sb.ToString();
                return false;
            }
            if (subList[0].IsOptional == true)
            {
                sb.AppendFormat("Optional flag {0} for sublement ComputationType should be false", subList[0].IsOptional);
                errMsg = sb.ToString();
                return false;
            }
            if (subList[1].SubElementType != TitleSubElementType.Range)
            {
                sb.AppendFormat("Invalid SubelementType {0} for subelement Range", subList[1].SubElementType.ToString());
                errMsg = sb.ToString();
                return false;
            }
            if (subList[1].IsOptional == true)
            {
                sb.AppendFormat("Optional flag {0} for subelement Range should be false", subList[1].IsOptional);
                errMsg = sb.ToString();
                return false;
            }
            return true;
        }

        #region ITitleElement Members
        #region IEquatable<ITitleElement> Members

        /// <summary>
        /// Equals function.
        /// </summary>
        /// <param name="other">other - Title element to compare with this.</param>
        /// <returns>bool - True if the two elements are equal false otherwise.</returns>
        public bool Equals(ITitleElement other)
        {
            // Only an instance of this concrete class can compare equal; any other ITitleElement
            // implementation, or null, gives false.
            TitleElement otherEle = other as TitleElement;
            if (otherEle == null)
            {
                return false;
            }
            // String fields are compared by value, so two elements built by the factory for the
            // same type match here until one separator is changed.
            if (m_displayName != otherEle.m_displayName
                || m_elementType != otherEle.m_elementType
                || m_separator != otherEle.m_separator)
            {
                return false;
            }
            // When either list is null the sub-elements are not compared at all and the elements
            // count as equal on the three fields above alone.
            if (m_subElementList != null && otherEle.m_subElementList != null)
            {
                if (m_subElementList.Count != otherEle.m_subElementList.Count)
                {
                    return false;
                }
                // Entries are compared index by index, so the same sub-elements in a different
                // order make the elements unequal, for example Polarity then TechStr against
                // TechStr then Polarity.
                for (int i = 0; i < m_subElementList.Count; i++)
                {
                    if (m_subElementList[i].Equals(otherEle.m_subElementList[i]) == false)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        #endregion
        #region Object Overrides

        /// <summary>
        /// Overriding Equals Method.
        /// </summary>
        /// <param name="other">other - Title element to compare.</param>
        /// <returns>bool - True if the elements are equal, false otherwise.</returns>
        public override bool Equals(object other)
        {
            // Rejects null and objects that are not ITitleElement before delegating to the typed
            // Equals, which then further requires this concrete class.
            if (other == null)
            {
                return false;
            }

            ITitleElement otherObj = other as ITitleElement;
            if (otherObj == null)
            {
                return false;
            }
            return Equals(otherObj);
        }

        /// <summary>
        /// Returns the hashcode of the object.
        /// </summary>
        /// <returns>int - HashCode for the object.</returns>
        public override int GetHashCode()
        {
            // The hash uses only the element type, which Equals always compares and which never
            // changes, so equal copies hash alike.
            return m_elementType.GetHashCode();
        }
        #endregion

        #region ICloneable

        /// <summary>
        /// Clone underlying object.
        /// </summary>
        /// <returns>Object.</returns>
        private TitleElement MakeClone()
        {
            // Cloning goes through the copy constructor, so a clone gets its own list with each
            // sub-element cloned and the same name, type and separator.
            TitleElement ele = new TitleElement(this);
            return ele;
        }

        /// <summary>
        /// Clone method.
        /// </summary>
        /// <returns>ITitleElement.</returns>
        public ITitleElement Clone()
        {
            // The typed Clone and the ICloneable one below share MakeClone, so both return equal,
            // independent copies.
            return MakeClone();
        }

        /// <summary>
        /// Clone method explicit implementation.
        /// </summary>
        /// <returns>Object.</returns>
        object ICloneable.Clone()
        {
            // Explicit implementation for callers holding the object as ICloneable; it returns the
            // same kind of copy as the typed Clone.
            return MakeClone();
        }

        #endregion

    }
}
