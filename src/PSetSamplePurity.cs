/*
 * Holds the sample purity analysis settings as named parameters in the base parameter set, and
 * each typed property reads or writes the parameter stored under one of the key strings. The
 * constructor registers every parameter with its default value, limits and display name, then
 * computes which parameters are reportable. The qualification algorithm's allowed choices depend
 * on AlgorithmToUse, so UpdateValueChoicesQualAlgo runs again whenever AlgorithmToUse is set and
 * after XML is read. Reportable flags follow ComputeSamplePurity and UseSingleAlgorithm, and they
 * are refreshed on construction, on copy and on each Validate call.
 */
using System;
using System.Collections.Generic;


namespace Agilent.MassSpectrometry.DataAnalysis {
	/// <summary>
	/// Parameter set class for SamplePurity Analysis. Implements the IPSetSamplePurity.
	/// </summary>
	[Serializable]
	public class PSetSamplePurity : ParameterSet, IPSetSamplePurity {
		/// <summary>
		/// These strings are the lookup keys for the parameters in the base set, so renaming one
		/// changes which stored parameter the matching property reads, including parameters that
		/// were already serialized.
		/// </summary>
		public static readonly string KeyComputeSamplePurity = "ComputeSamplePurity";
		public static readonly string KeyAlgorithmToUse = "AlgorithmToUse";
		public static readonly string KeyUsePeakArea = "UsePeakArea";
        public static readonly string KeyRTWindow = "RTWindow";
        public static readonly string KeyUseSingleAlgorithm = "UseSingleAlgorithm";
        public static readonly string KeyAlgorithmForQualification = "AlgorithmForQualification";
        public static readonly string KeyUseMinResult = "UseMinResult";
        public static readonly string KeyUseAvgResult = "UseAvgResult";
        public static readonly string KeyUseLargestResult = "UseLargestResult";
        public static readonly string KeyMinimumAcceptedPurity = "MinimumAcceptedPurity";

		public PSetSamplePurity() {
            BoolParameter computeDB = new BoolParameter();
            base.SetParameter(KeyComputeSamplePurity, computeDB);
            // The parameter is fetched back from the set after SetParameter, so the settings below
            // land on whatever object the set holds under this key. Every block in this
            // constructor follows the same pattern.
            computeDB = base.GetParameter(KeyComputeSamplePurity) as BoolParameter;
            computeDB.DefaultValue = false;
            computeDB.Value = false;
            computeDB.DisplayName = Resources.PSetSamplePurity_ComputeSamplePurity;

            EnumParameter<SamplePurityAlgorithms> enumAlogParam = new EnumParameter<SamplePurityAlgorithms>();
            base.SetParameter(KeyAlgorithmToUse, enumAlogParam);
            enumAlogParam = base.GetParameter(KeyAlgorithmToUse) as EnumParameter<SamplePurityAlgorithms>;
            enumAlogParam.DefaultValue = SamplePurityAlgorithms.Profile_Based;
            enumAlogParam.Value = SamplePurityAlgorithms.Profile_Based;
            enumAlogParam.DisplayName = Resources.PSetSamplePurity_AlgorithmToUse;

            BoolParameter peakArea = new BoolParameter();
            base.SetParameter(KeyUsePeakArea, peakArea);
            peakArea = base.GetParameter(KeyUsePeakArea) as BoolParameter;
            peakArea.DefaultValue = true;
            peakArea.Value = true;
            peakArea.DisplayName = Resources.PSetSamplePurity_UsePeakArea;

            // Retention time window in minutes, starting at 0.05, with conversion support limited
            // to display.
            DoubleParameter rtWindow = new DoubleParameter(0.05, 0.05, DataValueType.RetentionTime, DataUnit.Minute, DisplayPrecisionType.Whole, 2);
            rtWindow.ConversionSupport = ConversionSupport.Display;
            base.SetParameter(KeyRTWindow, rtWindow);
            rtWindow = base.GetParameter(KeyRTWindow) as DoubleParameter;
            // Bounds of 0.0 and 0.5 for the window, with both ends using LimitType.Open.
            DoubleParameterLimit rtLimit = new DoubleParameterLimit(0.0, 0.5, LimitType.Open, LimitType.Open);
            rtWindow.SetLimits(rtLimit);
            rtWindow.DisplayName = Resources.PSetSamplePurity_RTWindow;

            BoolParameter useSingleAlgo = new BoolParameter();
            base.SetParameter(KeyUseSingleAlgorithm, useSingleAlgo);
            useSingleAlgo = base.GetParameter(KeyUseSingleAlgorithm) as BoolParameter;
            useSingleAlgo.DefaultValue = true;
            useSingleAlgo.Value = true;
            useSingleAlgo.DisplayName = Resources.PSetSamplePurity_UseSingleAlgo;

            EnumParameter<SamplePurityAlgorithms> qualAlogParam = new EnumParameter<SamplePurityAlgorithms>();
            base.SetParameter(KeyAlgorithmForQualification, qualAlogParam);
            qualAlogParam = base.GetParameter(KeyAlgorithmForQualification) as EnumParameter<SamplePurityAlgorithms>;
            // This call must come after both enum parameters are registered and AlgorithmToUse is
            // set, because it looks both up by key. With Profile_Based selected, Profile_Based is
            // the first member tested and always passes its own bit test, so ValueChoices[0] is
            // Profile_Based.
            UpdateValueChoicesQualAlgo();
            qualAlogParam.Value = qualAlogParam.ValueChoices[0];
            qualAlogParam.DefaultValue = qualAlogParam.ValueChoices[0];
            // The qualification algorithm parameter gets an empty display name, unlike the other
            // parameters.
            qualAlogParam.DisplayName = string.Empty;

            BoolParameter minMaxVisParam = new BoolParameter();
            base.SetParameter(KeyUseMinResult, minMaxVisParam);
            minMaxVisParam = base.GetParameter(KeyUseMinResult) as BoolParameter;
            minMaxVisParam.DefaultValue = false;
            minMaxVisParam.Value = false;
            minMaxVisParam.DisplayName = Resources.PSetSamplePurity_UseMinResult;

            BoolParameter avgVisParam = new BoolParameter();
            base.SetParameter(KeyUseAvgResult, avgVisParam);
            avgVisParam = base.GetParameter(KeyUseAvgResult) as BoolParameter;
            avgVisParam.DefaultValue = false;
            avgVisParam.Value = false;
            avgVisParam.DisplayName = Resources.PSetSamplePurity_UseAvgResult;

            BoolParameter maxVisParam = new BoolParameter();
            base.SetParameter(KeyUseLargestResult, maxVisParam);
            maxVisParam = base.GetParameter(KeyUseLargestResult) as BoolParameter;
            maxVisParam.DefaultValue = false;
            maxVisParam.Value = false;
            maxVisParam.DisplayName = Resources.PSetSamplePurity_UseLargestResult;

            // Minimum accepted purity starts at 75 percent, has no unit conversion, and is limited
            // to the range 0 to 100.
            LongParameter minAcceptablePurityParam = new LongParameter(75, 75, DataValueType.Percent, DataUnit.Percent, DisplayPrecisionType.Whole, 0);
            minAcceptablePurityParam.ConversionSupport = ConversionSupport.None;
            base.SetParameter(KeyMinimumAcceptedPurity, minAcceptablePurityParam);
            minAcceptablePurityParam = base.GetParameter(KeyMinimumAcceptedPurity) as LongParameter;
            LongParameterLimit longLimit = new LongParameterLimit(0, 100, LimitType.Open, LimitType.Open);
            minAcceptablePurityParam.DisplayName = Resources.PSetSamplePurity_MinAcceptPurity;
            minAcceptablePurityParam.SetLimits(longLimit);

            // ComputeSamplePurity starts false, so every parameter except ComputeSamplePurity
            // starts out non-reportable.
            UpdateReportableFlags(); 
		}

		/// <summary>
		/// The base copies the parameter values, and the reportable flags are then recomputed from
		/// the copied values.
		/// </summary>
		public PSetSamplePurity(PSetSamplePurity source) : base(source) {
            UpdateReportableFlags();
		}

		/// <summary>
		/// Used by Clone, which builds the copy through the copy constructor.
		/// </summary>
		protected override IParameter MakeClone() {
            return new PSetSamplePurity(this);
		}

		public override bool Validate() {
			// Locks the instance so that validation, the IsValid update and the flag refresh
			// happen as one step for callers that also lock it.
			lock (this) {
				bool isValid = base.Validate();
                // Beyond the base checks, asking to compute purity with AlgorithmToUse set to None
                // is invalid, and the error is attached to the ComputeSamplePurity parameter.
                if (isValid && this.ComputeSamplePurity && this.AlgorithmToUse == SamplePurityAlgorithms.None) {
                    BoolParameter computeSmplPurityParam = base[PSetSamplePurity.KeyComputeSamplePurity] as BoolParameter;
                    computeSmplPurityParam.IsValid = false;
                    computeSmplPurityParam.ValidationMessage = Resources.PSetSamplePurity_ValidationMsg_1;
                    isValid = false;
				}
				// Stores the combined result, so a failure from this extra check also marks the
				// whole set invalid.
				base.IsValid = isValid;
                UpdateReportableFlags();
				return isValid;
			}
		}

        ///<summary>
        /// Small utility that based on parameter's values, updates certain parameters
        /// reportable flags
        ///</summary>
		private void UpdateReportableFlags() {
            // ComputeSamplePurity itself is always reportable. Every other parameter is reportable
            // only while purity is computed, and the qualification algorithm additionally requires
            // UseSingleAlgorithm to be true.
            base[KeyComputeSamplePurity].IsReportable = true;
            if (this.ComputeSamplePurity) {
                base[KeyAlgorithmToUse].IsReportable = true;
                base[KeyUsePeakArea].IsReportable = true;
                base[KeyRTWindow].IsReportable = true;
                base[KeyUseSingleAlgorithm].IsReportable = true;
                base[KeyAlgorithmForQualification].IsReportable = this.UseSingleAlgorithm;
                base[KeyUseMinResult].IsReportable = true;
                base[KeyUseAvgResult].IsReportable = true;
                base[KeyUseLargestResult].IsReportable = true;
                base[KeyMinimumAcceptedPurity].IsReportable = true;
            } else {
                base[KeyAlgorithmToUse].IsReportable = false;
                base[KeyUsePeakArea].IsReportable = false;
                base[KeyRTWindow].IsReportable = false;
                base[KeyUseSingleAlgorithm].IsReportable = false;
                base[KeyAlgorithmForQualification].IsReportable = false;
                base[KeyUseMinResult].IsReportable = false;
                base[KeyUseAvgResult].IsReportable = false;
                 base[KeyUseLargestResult].IsReportable = false;
                base[KeyMinimumAcceptedPurity].IsReportable = false;
            }
		}		

        #region IPSetSamplePurity Members

        public bool ComputeSamplePurity {
            get {
                return (base[KeyComputeSamplePurity] as IBoolParameter).Value;
            }
            set {
                (base[KeyComputeSamplePurity] as IBoolParameter).Value = value;
            }
        }

        public SamplePurityAlgorithms AlgorithmToUse {
            get {
                return (base[KeyAlgorithmToUse] as IEnumParameter<SamplePurityAlgorithms>).Value;
            }
            set {
                (base[KeyAlgorithmToUse] as IEnumParameter<SamplePurityAlgorithms>).Value = value;
                // Changing the algorithm rebuilds the qualification choices, and this can reset
                // AlgorithmForQualification.
                UpdateValueChoicesQualAlgo();
            }
        }

        public bool UsePeakArea {
            get {
                return (base[KeyUsePeakArea] as IBoolParameter).Value;
            }
            set {
                (base[KeyUsePeakArea] as IBoolParameter).Value = value;
            }
        }

        public double RTWindow {
            get {
                return (base[KeyRTWindow] as IDoubleParameter).Value;
            }
            set {
                (base[KeyRTWindow] as IDoubleParameter).Value = value;
            }
        }

        public SamplePurityAlgorithms AlgorithmForQualification {
            get {
                return (base[KeyAlgorithmForQualification] as IEnumParameter<SamplePurityAlgorithms>).Value;
            }
            set {
                (base[KeyAlgorithmForQualification] as IEnumParameter<SamplePurityAlgorithms>).Value = value;
            }
        }

        public bool UseSingleAlgorithm {
            get {
                return (base[KeyUseSingleAlgorithm] as IBoolParameter).Value;
            }
            set {
                (base[KeyUseSingleAlgorithm] as IBoolParameter).Value = value;
                // Marks the qualification algorithm as applicable only in single-algorithm mode,
                // then raises a change event under that parameter's key so that listeners see the
                // new Applicable state.
                if (value) {
                    base[KeyAlgorithmForQualification].Applicable = true;
                } else {
                    base[KeyAlgorithmForQualification].Applicable = false;
                }
                FireParameterChangedEvent(new ParameterChangedEventArgs(PSetSamplePurity.KeyAlgorithmForQualification));
            }
        }

        public bool UseMinResults {
            get {
                return (base[KeyUseMinResult] as IBoolParameter).Value;
            }
            set {
                (base[KeyUseMinResult] as IBoolParameter).Value = value;
            }
        }

        public bool UseAvgResults {
            get {
                return (base[KeyUseAvgResult] as IBoolParameter).Value;
            }
            set {
                (base[KeyUseAvgResult] as IBoolParameter).Value = value;
            }
        }

        public bool UseLargestResult {
            get {
                return (base[KeyUseLargestResult] as IBoolParameter).Value;
            }
            set {
                (base[KeyUseLargestResult] as IBoolParameter).Value = value;
            }
        }

        public long MinimumAcceaptedPurity {
            get {
                return (base[KeyMinimumAcceptedPurity] as ILongParameter).Value;
            }
            set {
                (base[KeyMinimumAcceptedPurity] as ILongParameter).Value = value;
            }
        }


        /// <summary>
        /// Treats AlgorithmToUse as a combination of flags. None gives the single choice None and
        /// forces the qualification value to None. Otherwise the choices are the algorithms whose
        /// bits are all present in AlgorithmToUse, in the fixed order tested below, and the
        /// qualification value falls back to the first choice when its current value is not among
        /// them.
        /// </summary>
        public void UpdateValueChoicesQualAlgo() {
            EnumParameter<SamplePurityAlgorithms> enumParam1 = base[KeyAlgorithmToUse] as EnumParameter<SamplePurityAlgorithms>;
            EnumParameter<SamplePurityAlgorithms> enumParam2 = base[KeyAlgorithmForQualification] as EnumParameter<SamplePurityAlgorithms>;
            // Restricts the qualification parameter so that its value must come from the list
            // built here.
            enumParam2.RestrictValueToChoices = true;
            List<SamplePurityAlgorithms> m_ArrAlgoType = new List<SamplePurityAlgorithms>();
            if (enumParam1.Value == SamplePurityAlgorithms.None) {
                m_ArrAlgoType.Add(SamplePurityAlgorithms.None);
                enumParam2.ValueChoices = m_ArrAlgoType.ToArray();
                enumParam2.Value = SamplePurityAlgorithms.None;
            } else {
                // The order of these calls sets the order of the choices. For example, a value
                // that combines Profile_Based and MFE_Simple lists Profile_Based before
                // MFE_Simple, plus any other tested member whose bits are all contained in the
                // value.
                updateIndex(enumParam1.Value, SamplePurityAlgorithms.Profile_Based, m_ArrAlgoType);
                updateIndex(enumParam1.Value, SamplePurityAlgorithms.Experimental_CCS, m_ArrAlgoType);
                updateIndex(enumParam1.Value, SamplePurityAlgorithms.MFE_Simple, m_ArrAlgoType);
                updateIndex(enumParam1.Value, SamplePurityAlgorithms.MFE_Standard, m_ArrAlgoType);
                updateIndex(enumParam1.Value, SamplePurityAlgorithms.MFE_High2, m_ArrAlgoType);
                updateIndex(enumParam1.Value, SamplePurityAlgorithms.MFE_High3, m_ArrAlgoType);
                updateIndex(enumParam1.Value, SamplePurityAlgorithms.MFE_High, m_ArrAlgoType);
                enumParam2.ValueChoices = m_ArrAlgoType.ToArray();
                // When no algorithm matches, the choices become an empty array and the current
                // value is left as it is.
                if (m_ArrAlgoType.Count > 0 && !m_ArrAlgoType.Contains(enumParam2.Value)) {
                    enumParam2.Value = m_ArrAlgoType[0];
                }
            }
        }

        public void updateIndex(SamplePurityAlgorithms enumVal, SamplePurityAlgorithms val, List<SamplePurityAlgorithms> m_ArrAlgoType) {
            // Adds val only when all of its bits are set in enumVal. A val of zero would pass this
            // test for any enumVal.
            if ((enumVal & val) == val) { m_ArrAlgoType.Add(val); }
        }
        #endregion

        #region IEquatable<IPSetSamplePurity> Members

        public IPSetSamplePurity Clone() {
            // Returns a new instance built by the copy constructor, with its reportable flags
            // recomputed.
            return MakeClone() as IPSetSamplePurity;
        }

        public bool Equals(IPSetSamplePurity other) {
            // Equality is decided entirely by the base parameter set comparison.
            return base.Equals(other);
        }

        #endregion

        public override void ReadXml(System.Xml.XmlReader reader) {
            base.ReadXml(reader);
            // Rebuilds the qualification choices so that they match the AlgorithmToUse value just
            // read, and this may reset the loaded qualification value to the first choice.
            UpdateValueChoicesQualAlgo();
        }
	}	
}
