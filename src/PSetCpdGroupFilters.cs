/*
 * Holds filter settings for compound groups as keyed entries of a ParameterSet. These cover
 * minimum frequency in absolute and percent form, height, volume and score thresholds each with an
 * enable flag, largest-N limits and the number of loaded files, plus separate MFE copies of the
 * frequency and largest-N settings. Two static flags, exposed through the bIsMFE and bIsFBF
 * properties, choose which group of filters Validate checks against NumFilesLoaded. Because they
 * are static, every instance shares them. The only constructor copies a source set through the
 * base class, so the entries the properties read must already exist after that copy.
 */
#region Using directives

using System;


#endregion Using directives

namespace Agilent.MassSpectrometry.DataAnalysis
{
    #region PSetCpdGroupFilters
    public class PSetCpdGroupFilters : ParameterSet, IPSetCpdGroupFilters
    {
        #region Fields

        static private readonly int m_version = 0;

        /// <summary>
        /// These flags are static, so setting bIsMFE or bIsFBF on any instance changes the mode
        /// Validate uses for all instances. The defaults, MFE on and FBF off, select the first
        /// check in Validate.
        /// </summary>
        static private bool m_bIsMFE = true;
        static private bool m_bIsFBF = false;

        // key constants
        public readonly static string KeyFrequencyMin = "FrequencyMin";
        /// <summary>
        /// Keys ending in MFE are twins of the unsuffixed frequency and largest-N keys. Validate
        /// reads the MFE frequency entries when bIsMFE is set without bIsFBF, and the unsuffixed
        /// ones in the other two checked modes.
        /// </summary>
        public readonly static string KeyFrequencyMinPct = "FrequencyMinPct";
        public readonly static string KeyFrequencyFilterMode = "FrequencyFilterMode";
        public readonly static string KeyFrequencyGroup = "FrequencyGroup";
        public readonly static string KeyFrequencyMinMFE = "FrequencyMinMFE";
        public readonly static string KeyFrequencyMinPctMFE = "FrequencyMinPctMFE";
        public readonly static string KeyFrequencyFilterModeMFE = "FrequencyFilterModeMFE";
        public readonly static string KeyFrequencyGroupMFE = "FrequencyGroupMFE";
        public readonly static string KeyVolumeRelativeEnabled = "VolumeRelativeEnabled";
        public readonly static string KeyVolumeRelative = "VolumeRelative";
        public readonly static string KeyVolumeAbsoluteEnabled = "VolumeAbsoluteEnabled";
        public readonly static string KeyVolumeAbsolute = "VolumeAbsolute";
        public readonly static string KeyMFEScoreMinEnabled = "MFEScoreMinEnabled";
        public readonly static string KeyMFEScoreMin = "MFEScoreMin";
        public readonly static string KeyHeightRelativeEnabled = "HeightRelativeEnabled";
        public readonly static string KeyHeightRelative = "HeightRelative";
        public readonly static string KeyHeightAbsoluteEnabled = "HeightAbsoluteEnabled";
        public readonly static string KeyHeightAbsolute = "HeightAbsolute";
        public readonly static string KeyTgtScoreMinEnabled = "TgtScoreMinEnabled";
        public readonly static string KeyTgtScoreMin = "TgtScoreMin";
        public readonly static string KeyLimitToLargestNEnabled = "LimitToLargestNEnabled";
        public readonly static string KeyLimitToLargestN = "LimitToLargestN";
        public readonly static string KeyLimitToLargestNEnabledMFE = "LimitToLargestNEnabledMFE";
        public readonly static string KeyLimitToLargestNMFE = "LimitToLargestNMFE";
        /// <summary>
        /// Validate uses this count as the upper bound for a minimum frequency in absolute mode.
        /// </summary>
        public readonly static string KeyNumFilesLoaded = "NumFilesLoaded";

        #endregion Fields

        #region Ctors

        /// <summary>
        /// Entries come from the source through the base copy. Nothing here adds or resets keys,
        /// and the static mode flags stay as they are.
        /// </summary>
        public PSetCpdGroupFilters(PSetCpdGroupFilters source)
            : base(source)
        {
        }

        #endregion Ctors

        #region Methods

        /// <summary>
        /// Runs the base validation first and stops if it fails. It then applies one cross-check
        /// chosen by the static flags: a minimum frequency in Absolute mode may not exceed
        /// NumFilesLoaded. That check runs only when at least one related threshold filter is
        /// enabled. When bIsFBF is set without bIsMFE, no branch matches and the method returns
        /// true after the base check.
        /// </summary>
        public override bool Validate()
        {
            lock (this)
            {
                if (!base.Validate())
                {
                    return false;
                }

                // MFE only: the volume and MFE score filters pair with the MFE frequency entries.
                // Example: with NumFilesLoaded 3, VolumeRelativeEnabled set and the MFE mode
                // Absolute, a FrequencyMinMFE of 5 fails because 5 > 3, while 3 passes, so
                // equality is allowed. Any mode other than Absolute skips the bound.
                if (bIsMFE && !bIsFBF)
                {
                    if (this.VolumeAbsoluteEnabled || this.MFEScoreMinEnabled || this.VolumeRelativeEnabled)
                    {
                        if (this.FrequencyFilterModeMFE == CpdGroupFrequencyFilterMode.Absolute)
                        {
                            if (this.FrequencyMinMFE > NumFilesLoaded)
                            {
                                // On failure, the offending entry is flagged invalid and given a
                                // message formatted with the file count. The same text is kept in
                                // m_validationMessage, and the method returns at once without
                                // trying the other branches.
                                LongParameter freqMin = this[KeyFrequencyMinMFE] as LongParameter;
                                freqMin.IsValid = false;
                                m_validationMessage = freqMin.ValidationMessage = String.Format(Resources.PSetCpdGroupFilters_ErrorFrequencyMinMFE, NumFilesLoaded);
                                return false;
                            }
                        }
                    }
                }

                // Both flags set: the height and target score filters pair with the unsuffixed
                // FrequencyMin and FrequencyFilterMode entries.
                if (bIsMFE && bIsFBF)
                {
                    if (this.HeightRelativeEnabled || this.TgtScoreMinEnabled || this.HeightAbsoluteEnabled)
                    {
                        if (this.FrequencyFilterMode == CpdGroupFrequencyFilterMode.Absolute)
                        {
                            if (this.FrequencyMin > NumFilesLoaded)
                            {
                                LongParameter freqMin = this[KeyFrequencyMin] as LongParameter;
                                freqMin.IsValid = false;
                                m_validationMessage = freqMin.ValidationMessage = String.Format(Resources.PSetCpdGroupFilters_ErrorFrequencyMinMFE, NumFilesLoaded);
                                return false;
                            }
                        }
                    }
                }

                // Neither flag set: runs the same check as the previous branch on the unsuffixed
                // entries. The int FrequencyMin is widened to long before it is compared with
                // NumFilesLoaded.
                if (!bIsFBF && !bIsMFE)
                {
                    if (this.HeightRelativeEnabled || this.TgtScoreMinEnabled || this.HeightAbsoluteEnabled)
                    {
                        if (this.FrequencyFilterMode == CpdGroupFrequencyFilterMode.Absolute)
                        {
                            if (this.FrequencyMin > NumFilesLoaded)
                            {
                                LongParameter freqMin = this[KeyFrequencyMin] as LongParameter;
                                freqMin.IsValid = false;
                                m_validationMessage = freqMin.ValidationMessage = String.Format(Resources.PSetCpdGroupFilters_ErrorFrequencyMinMFE, NumFilesLoaded);
                                return false;
                            }
                        }
                    }
                }

                // Reached only when base validation passed and no active branch found a minimum
                // frequency above the file count.
                return true;
            }
        }

        #endregion Methods

        #region IPSetCpdGroupFilters Members

        /// <summary>
        /// Returns the concrete type rather than an interface. The cast cannot give null, since
        /// MakeClone builds a PSetCpdGroupFilters.
        /// </summary>
        public PSetCpdGroupFilters Clone()
        {
            return MakeClone() as PSetCpdGroupFilters;
        }

        #endregion IPSetCpdGroupFilters Members

        /// <summary>
        /// Builds the copy through the copy constructor. The mode flags are static, so the clone
        /// validates in the same mode as its source.
        /// </summary>
        protected override IParameter MakeClone()
        {
            return new PSetCpdGroupFilters(this);
        }

        #region IPSetCpdGroupFilters Members

        /// <summary>
        /// The frequency group entries are read as EnumParameter&lt;CpdGroupFilterMode&gt;. An
        /// entry of another type makes the as-cast null, and the access then throws
        /// NullReferenceException.
        /// </summary>
        public CpdGroupFilterMode FrequencyGroup
        {
            get
            {
                return (this[KeyFrequencyGroup] as EnumParameter<CpdGroupFilterMode>).Value;
            }
            set
            {
                (this[KeyFrequencyGroup] as EnumParameter<CpdGroupFilterMode>).Value = value;
            }
        }

        public CpdGroupFilterMode FrequencyGroupMFE
        {
            get
            {
                return (this[KeyFrequencyGroupMFE] as EnumParameter<CpdGroupFilterMode>).Value;
            }
            set
            {
                (this[KeyFrequencyGroupMFE] as EnumParameter<CpdGroupFilterMode>).Value = value;
            }
        }

        /// <summary>
        /// Validate compares this with Absolute to decide whether FrequencyMin is bounded by
        /// NumFilesLoaded in the unsuffixed modes.
        /// </summary>
        public CpdGroupFrequencyFilterMode FrequencyFilterMode
        {
            get
            {
                return (this[KeyFrequencyFilterMode] as EnumParameter<CpdGroupFrequencyFilterMode>).Value;
            }
            set
            {
                (this[KeyFrequencyFilterMode] as EnumParameter<CpdGroupFrequencyFilterMode>).Value = value;
            }
        }

        /// <summary>
        /// Validate compares this with Absolute to decide whether FrequencyMinMFE is bounded by
        /// NumFilesLoaded in MFE-only mode.
        /// </summary>
        public CpdGroupFrequencyFilterMode FrequencyFilterModeMFE
        {
            get
            {
                return (this[KeyFrequencyFilterModeMFE] as EnumParameter<CpdGroupFrequencyFilterMode>).Value;
            }
            set
            {
                (this[KeyFrequencyFilterModeMFE] as EnumParameter<CpdGroupFrequencyFilterMode>).Value = value;
            }
        }

        /// <summary>
        /// Stored as a long but exposed as an int. In the default unchecked context the getter's
        /// narrowing cast keeps the low 32 bits, so a stored 2147483648 reads back as -2147483648.
        /// The setter widens without loss.
        /// </summary>
        public int FrequencyMin
        {
            get
            {
                return (int)((this[KeyFrequencyMin] as LongParameter).Value);
            }
            set
            {
                (this[KeyFrequencyMin] as LongParameter).Value = value;
            }
        }

        public int FrequencyMinMFE
        {
            get
            {
                return (int)((this[KeyFrequencyMinMFE] as LongParameter).Value);
            }
            set
            {
                (this[KeyFrequencyMinMFE] as LongParameter).Value = value;
            }
        }

        /// <summary>
        /// Narrows the same way as FrequencyMin. The cross-checks in Validate do not read the
        /// percent values.
        /// </summary>
        public int FrequencyMinPct
        {
            get
            {
                return (int)((this[KeyFrequencyMinPct] as LongParameter).Value);
            }
            set
            {
                (this[KeyFrequencyMinPct] as LongParameter).Value = value;
            }
        }

        public int FrequencyMinPctMFE
        {
            get
            {
                return (int)((this[KeyFrequencyMinPctMFE] as LongParameter).Value);
            }
            set
            {
                (this[KeyFrequencyMinPctMFE] as LongParameter).Value = value;
            }
        }

        public long HeightAbsolute
        {
            get
            {
                return (this[KeyHeightAbsolute] as LongParameter).Value;
            }
            set
            {
                (this[KeyHeightAbsolute] as LongParameter).Value = value;
            }
        }

        /// <summary>
        /// The enable flags decide whether Validate runs its frequency check. The height and target
        /// score flags count in the unsuffixed modes, and the volume and MFE score flags count in
        /// MFE-only mode.
        /// </summary>
        public bool HeightAbsoluteEnabled
        {
            get
            {
                return (this[KeyHeightAbsoluteEnabled] as BoolParameter).Value;
            }
            set
            {
                (this[KeyHeightAbsoluteEnabled] as BoolParameter).Value = value;
            }
        }

        public double HeightRelative
        {
            get
            {
                return (this[KeyHeightRelative] as DoubleParameter).Value;
            }
            set
            {
                (this[KeyHeightRelative] as DoubleParameter).Value = value;
            }
        }

        public bool HeightRelativeEnabled
        {
            get
            {
                return (this[KeyHeightRelativeEnabled] as BoolParameter).Value;
            }
            set
            {
                (this[KeyHeightRelativeEnabled] as BoolParameter).Value = value;
            }
        }

        /// <summary>
        /// LimitToLargestN and its MFE twin, together with their enable flags, are read and written
        /// here only. The cross-checks in Validate never read them.
        /// </summary>
        public long LimitToLargestN
        {
            get
            {
                return (this[KeyLimitToLargestN] as LongParameter).Value;
            }
            set
            {
                (this[KeyLimitToLargestN] as LongParameter).Value = value;
            }
        }

        public long LimitToLargestNMFE
        {
            get
            {
                return (this[KeyLimitToLargestNMFE] as LongParameter).Value;
            }
            set
            {
                (this[KeyLimitToLargestNMFE] as LongParameter).Value = value;
            }
        }

        public bool LimitToLargestNEnabled
        {
            get
            {
                return (this[KeyLimitToLargestNEnabled] as BoolParameter).Value;
            }
            set
            {
                (this[KeyLimitToLargestNEnabled] as BoolParameter).Value = value;
            }
        }

        public bool LimitToLargestNEnabledMFE
        {
            get
            {
                return (this[KeyLimitToLargestNEnabledMFE] as BoolParameter).Value;
            }
            set
            {
                (this[KeyLimitToLargestNEnabledMFE] as BoolParameter).Value = value;
            }
        }

        public double MFEScoreMin
        {
            get
            {
                return (this[KeyMFEScoreMin] as DoubleParameter).Value;
            }
            set
            {
                (this[KeyMFEScoreMin] as DoubleParameter).Value = value;
            }
        }

        public bool MFEScoreMinEnabled
        {
            get
            {
                return (this[KeyMFEScoreMinEnabled] as BoolParameter).Value;
            }
            set
            {
                (this[KeyMFEScoreMinEnabled] as BoolParameter).Value = value;
            }
        }

        public double TgtScoreMin
        {
            get
            {
                return (this[KeyTgtScoreMin] as DoubleParameter).Value;
            }
            set
            {
                (this[KeyTgtScoreMin] as DoubleParameter).Value = value;
            }
        }

        public bool TgtScoreMinEnabled
        {
            get
            {
                return (this[KeyTgtScoreMinEnabled] as BoolParameter).Value;
            }
            set
            {
                (this[KeyTgtScoreMinEnabled] as BoolParameter).Value = value;
            }
        }

        public long VolumeAbsolute
        {
            get
            {
                return (this[KeyVolumeAbsolute] as LongParameter).Value;
            }
            set
            {
                (this[KeyVolumeAbsolute] as LongParameter).Value = value;
            }
        }

        public bool VolumeAbsoluteEnabled
        {
            get
            {
                return (this[KeyVolumeAbsoluteEnabled] as BoolParameter).Value;
            }
            set
            {
                (this[KeyVolumeAbsoluteEnabled] as BoolParameter).Value = value;
            }
        }

        public double VolumeRelative
        {
            get
            {
                return (this[KeyVolumeRelative] as DoubleParameter).Value;
            }
            set
            {
                (this[KeyVolumeRelative] as DoubleParameter).Value = value;
            }
        }

        public bool VolumeRelativeEnabled
        {
            get
            {
                return (this[KeyVolumeRelativeEnabled] as BoolParameter).Value;
            }
            set
            {
                (this[KeyVolumeRelativeEnabled] as BoolParameter).Value = value;
            }
        }

        /// <summary>
        /// Validate formats this count into its message and compares the minimum frequency with it.
        /// Unlike the two mode flags below, it is a keyed entry of the set.
        /// </summary>
        public long NumFilesLoaded
        {
            get
            {
                return (this[KeyNumFilesLoaded] as LongParameter).Value;
            }
            set
            {
                (this[KeyNumFilesLoaded] as LongParameter).Value = value;
            }
        }

        /// <summary>
        /// An instance property backed by a static field, so a write here changes the mode for
        /// every PSetCpdGroupFilters, including ones already created.
        /// </summary>
        public bool bIsMFE
        {
            get
            {
                return m_bIsMFE;
            }
            set
            {
                m_bIsMFE = value;
            }
        }
        /// <summary>
        /// Together with bIsMFE this picks the Validate branch. MFE alone uses the MFE entries,
        /// both or neither use the unsuffixed ones, and FBF alone skips the frequency check.
        /// </summary>
        public bool bIsFBF
        {
            get
            {
                return m_bIsFBF;
            }
            set
            {
                m_bIsFBF = value;
            }
        }
        #endregion
    }
    #endregion
}
