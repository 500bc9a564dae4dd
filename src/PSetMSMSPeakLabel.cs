/*
 * Holds the settings for labeling peaks in MS/MS spectra as a parameter set keyed by strings: two
 * attribute choices for the primary and secondary peak label, thirteen peptide-series flags and
 * eleven oligo-series flags. The default constructor registers each parameter under its key and
 * gives it a display name, a default and a current value. It then marks the peptide flags
 * reportable and applies the application feature configuration. The copy constructor relies on the
 * base copy and only re-marks those flags. Every typed property reads or writes the parameter
 * stored under its key, so the keys are the state that ties the constructor, properties and
 * validation together. Validate adds one rule to the base checks: both labels may not name the
 * same attribute unless that attribute is None.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Parameter Set for MS/MS Peak label.
    /// </summary>
    [Serializable]
    public class PSetMSMSPeakLabel : ParameterSet, IPSetMSMSPeakLabel
    {
        #region private constants

        private readonly int m_version;

        /// <summary>
        /// Lookup keys for the two label choices, used by the constructor, Validate and the
        /// MSMSPrimaryPeakLabel and MSMSSecondaryPeakLabel properties. Changing a string changes
        /// the key under which the parameter is stored and read back, so each use must stay in
        /// step.
        /// </summary>
        public static readonly string KeyMSMSPrimaryPeakLabel = "MSMSPrimaryPeakLabel";
        public static readonly string KeyMSMSSecondaryPeakLabel = "MSMSSecondaryPeakLabel";

        /// <summary>
        /// Keys for the thirteen peptide-series flags. UpdateReportableFlags marks exactly these
        /// thirteen as reportable.
        /// </summary>
        public static readonly string KeybyionB = "byionB";
        public static readonly string KeybyionY = "byionY";
        public static readonly string KeybyionBH2O = "byionBH2O";
        public static readonly string KeybyionYH2O = "byionYH2O";
        public static readonly string KeybyionBNH3 = "byionBNH3";
        public static readonly string KeybyionYNH3 = "byionYNH3";
        public static readonly string KeybyionB2 = "byionB2";
        public static readonly string KeybyionB3 = "byionB3";
        public static readonly string KeybyionY2 = "byionY2";
        public static readonly string KeybyionY3 = "byionY3";
        public static readonly string KeybyionImmoniumIon = "byionImmoniumIon";
        public static readonly string KeybyionShowNTermLadder = "byionShowNTermLadder";
        public static readonly string KeybyionShowCTermLadder = "byionShowCTermLadder";

        /// <summary>
        /// Keys for the eleven oligo-series flags. UpdateReportableFlags does not touch these, so
        /// their reportable state comes only from whatever the base class sets.
        /// </summary>
        public static readonly string KeyOligoIonA = "OligoIonA";
        public static readonly string KeyOligoIonB = "OligoIonB";
        public static readonly string KeyOligoIonAB = "OligoIonAB";
        public static readonly string KeyOligoIonC = "OligoIonC";
        public static readonly string KeyOligoIonD = "OligoIonD";
        public static readonly string KeyOligoIonW = "OligoIonW";
        public static readonly string KeyOligoIonX = "OligoIonX";
        public static readonly string KeyOligoIonY = "OligoIonY";
        public static readonly string KeyOligoIonZ = "OligoIonZ";
        public static readonly string KeyOligoIonDH2O = "OligoIonDH2O";
        public static readonly string KeyOligoIonWH2O = "OligoIonWH2O";

        /// <summary>
        /// Evaluated once, when the type is initialized, and shared by every instance; a later
        /// change in feature configuration does not change it. The constructor uses it only to
        /// decide which of the charged and neutral monoisotopic masses is the primary default and
        /// which is the secondary default.
        /// </summary>
        static bool s_isBioConfirm = AppFeatureConfig.IsBioconfirm();

        #endregion 

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the PSetMSMSPeakLabel class.
        /// </summary>
        public PSetMSMSPeakLabel()
        {
            // Builds the list of attributes a user may pick for either label, starting from every
            // attribute the peak definitions support.
            IResultAttributeDefinitions defs = MsPeak.PeakAttributeDefs;
            List<ResultAttribute> excluded = defs.SupportedAttributes;

            List<ResultAttribute> validAttributes = new List<ResultAttribute>();
            // The list called excluded holds all supported attributes. The loop keeps, in their
            // original order, those suitable for an object label, and drops BestFormulaKey even
            // when it is suitable.
            for (int i = 0; i < excluded.Count; i++)
            {
                if (defs.SuitableForObjectLabel(excluded[i]))
                {
                    if (excluded[i] != ResultAttribute.BestFormulaKey)
                    {
                        validAttributes.Add(excluded[i]);
                    }
                }
            }
            // Makes the array one slot longer so that None sits at index 0, ahead of the filtered
            // attributes, which lets a user switch a label off. For example, if three attributes
            // pass the filter, the array has four entries: None followed by those three, in order.
            ResultAttribute[] validResultAttr = new ResultAttribute[validAttributes.Count + 1];
            validResultAttr[0] = ResultAttribute.None;
            for (int i = 0; i < validAttributes.Count; ++i)
            {
                validResultAttr[i+1] = validAttributes[i];
            }

            // Primary label parameter. It is registered first and then fetched back by key, so
            // every following setting is applied to the object the set holds under
            // KeyMSMSPrimaryPeakLabel.
            EnumParameter<ResultAttribute> primaryPeakLabel = new EnumParameter<ResultAttribute>();
            SetParameter(KeyMSMSPrimaryPeakLabel, primaryPeakLabel);
            primaryPeakLabel = GetParameter(KeyMSMSPrimaryPeakLabel) as EnumParameter<ResultAttribute>;
            // With BioConfirm the primary default is the neutral monoisotopic mass; otherwise it
            // is the charged monoisotopic mass. The secondary label takes the other value, so the
            // two defaults always differ and pass the duplicate check in Validate.
            primaryPeakLabel.Value = s_isBioConfirm ? ResultAttribute.NeutralMonoisotopicMass : ResultAttribute.ChargedMonoisotopicMass;
            primaryPeakLabel.DefaultValue = s_isBioConfirm ? ResultAttribute.NeutralMonoisotopicMass : ResultAttribute.ChargedMonoisotopicMass;
            // The primary and secondary labels receive the same array instance, so both offer
            // identical choices, including None.
            primaryPeakLabel.ValueChoices = validResultAttr;
            // Restricting the label to the choices limits it to None or a filtered attribute,
            // which keeps BestFormulaKey and unsuitable attributes out.
            primaryPeakLabel.RestrictValueToChoices = true;
            primaryPeakLabel.DisplayName = Resources.PSetMSMSPeakLabel_PrimaryPeakLabel;

            // Secondary label parameter, built the same way as the primary. Its defaults are the
            // mirror of the primary defaults chosen through s_isBioConfirm.
            EnumParameter<ResultAttribute> secondaryPeakLabel = new EnumParameter<ResultAttribute>();
            SetParameter(KeyMSMSSecondaryPeakLabel, secondaryPeakLabel);
            secondaryPeakLabel = GetParameter(KeyMSMSSecondaryPeakLabel) as EnumParameter<ResultAttribute>;
            secondaryPeakLabel.Value = s_isBioConfirm ? ResultAttribute.ChargedMonoisotopicMass : ResultAttribute.NeutralMonoisotopicMass;
            secondaryPeakLabel.DefaultValue = s_isBioConfirm ? ResultAttribute.ChargedMonoisotopicMass : ResultAttribute.NeutralMonoisotopicMass; ;
            secondaryPeakLabel.ValueChoices = validResultAttr;
            secondaryPeakLabel.RestrictValueToChoices = true;
            secondaryPeakLabel.DisplayName = Resources.PSetMSMSPeakLabel_SecondaryPeakLabel;

            // by ion series class
            BoolParameter byionB = new BoolParameter();
            SetParameter(KeybyionB, byionB);
            byionB = GetParameter(KeybyionB) as BoolParameter;
            byionB.DefaultValue = true;
            byionB.Value = true;
            byionB.DisplayName = Resources.PSetMSMSPeakLabel_byionB;

            BoolParameter byionY = new BoolParameter();
            SetParameter(KeybyionY, byionY);
            byionY = GetParameter(KeybyionY) as BoolParameter;
            byionY.DefaultValue = true;
            byionY.Value = true;
            byionY.DisplayName = Resources.PSetMSMSPeakLabel_byionY;

            // The water-loss and ammonia-loss flags for both series start off, and so do B3, Y3
            // and the C-terminal ladder below.
            BoolParameter byionBH2O = new BoolParameter();
            SetParameter(KeybyionBH2O, byionBH2O);
            byionBH2O = GetParameter(KeybyionBH2O) as BoolParameter;
            byionBH2O.DefaultValue = false;
            byionBH2O.Value = false;
            byionBH2O.DisplayName = Resources.PSetMSMSPeakLabel_byionBH2O;

            BoolParameter byionYH2O = new BoolParameter();
            SetParameter(KeybyionYH2O, byionYH2O);
            byionYH2O = GetParameter(KeybyionYH2O) as BoolParameter;
            byionYH2O.DefaultValue = false;
            byionYH2O.Value = false;
            byionYH2O.DisplayName = Resources.PSetMSMSPeakLabel_byionYH2O;

            BoolParameter byionBNH3 = new BoolParameter();
            SetParameter(KeybyionBNH3, byionBNH3);
            byionBNH3 = GetParameter(KeybyionBNH3) as BoolParameter;
            byionBNH3.DefaultValue = false;
            byionBNH3.Value = false;
            byionBNH3.DisplayName = Resources.PSetMSMSPeakLabel_byionBNH3;

            BoolParameter byionYNH3 = new BoolParameter();
            SetParameter(KeybyionYNH3, byionYNH3);
            byionYNH3 = GetParameter(KeybyionYNH3) as BoolParameter;
            byionYNH3.DefaultValue = false;
            byionYNH3.Value = false;
            byionYNH3.DisplayName = Resources.PSetMSMSPeakLabel_byionYNH3;

            BoolParameter byionB2 = new BoolParameter();
            SetParameter(KeybyionB2, byionB2);
            byionB2 = GetParameter(KeybyionB2) as BoolParameter;
            byionB2.DefaultValue = true;
            byionB2.Value = true;
            byionB2.DisplayName = Resources.PSetMSMSPeakLabel_byionB2;

            BoolParameter byionB3 = new BoolParameter();
            SetParameter(KeybyionB3, byionB3);
            byionB3 = GetParameter(KeybyionB3) as BoolParameter;
            byionB3.DefaultValue = false;
            byionB3.Value = false;
            byionB3.DisplayName = Resources.PSetMSMSPeakLabel_byionB3;

            BoolParameter byionY2 = new BoolParameter();
            SetParameter(KeybyionY2, byionY2);
            byionY2 = GetParameter(KeybyionY2) as BoolParameter;
            byionY2.DefaultValue = true;
            byionY2.Value = true;
            byionY2.DisplayName = Resources.PSetMSMSPeakLabel_byionY2;

            BoolParameter byionY3 = new BoolParameter();
            SetParameter(KeybyionY3, byionY3);
            byionY3 = GetParameter(KeybyionY3) as BoolParameter;
            byionY3.DefaultValue = false;
            byionY3.Value = false;
            byionY3.DisplayName = Resources.PSetMSMSPeakLabel_byionY3;

            BoolParameter byionImmoniumIon = new BoolParameter();
            SetParameter(KeybyionImmoniumIon, byionImmoniumIon);
            byionImmoniumIon = GetParameter(KeybyionImmoniumIon) as BoolParameter;
            byionImmoniumIon.DefaultValue = true;
            byionImmoniumIon.Value = true;
            byionImmoniumIon.DisplayName = Resources.PSetMSMSPeakLabel_byionImmoniumIon;

            BoolParameter byionShowNTermLadder = new BoolParameter();
            SetParameter(KeybyionShowNTermLadder, byionShowNTermLadder);
            byionShowNTermLadder = GetParameter(KeybyionShowNTermLadder) as BoolParameter;
            byionShowNTermLadder.DefaultValue = true;
            byionShowNTermLadder.Value = true;
            byionShowNTermLadder.DisplayName = Resources.PSetMSMSPeakLabel_byionShowNTermLadder;

            BoolParameter byionShowCTermLadder = new BoolParameter();
            SetParameter(KeybyionShowCTermLadder, byionShowCTermLadder);
            byionShowCTermLadder = GetParameter(KeybyionShowCTermLadder) as BoolParameter;
            byionShowCTermLadder.DefaultValue = false;
            byionShowCTermLadder.Value = false;
            byionShowCTermLadder.DisplayName = Resources.PSetMSMSPeakLabel_byionShowCTermLadder;

            // Every oligo-series flag, from A through W-H2O, starts with both default and current
            // value set to true.
            BoolParameter oligoIonA = new BoolParameter();
            SetParameter(KeyOligoIonA, oligoIonA);
            oligoIonA = GetParameter(KeyOligoIonA) as BoolParameter;
            oligoIonA.DefaultValue = true;
            oligoIonA.Value = true;
            oligoIonA.DisplayName = Resources.PSetMSMSPeakLabel_OligoIonA;

            BoolParameter oligoIonB = new BoolParameter();
            SetParameter(KeyOligoIonB, oligoIonB);
            oligoIonB = GetParameter(KeyOligoIonB) as BoolParameter;
            oligoIonB.DefaultValue = true;
            oligoIonB.Value = true;
            oligoIonB.DisplayName = Resources.PSetMSMSPeakLabel_OligoIonB;

            BoolParameter oligoIonAB = new BoolParameter();
            SetParameter(KeyOligoIonAB, oligoIonAB);
            oligoIonAB = GetParameter(KeyOligoIonAB) as BoolParameter;
            oligoIonAB.DefaultValue = true;
            oligoIonAB.Value = true;
            oligoIonAB.DisplayName = Resources.PSetMSMSPeakLabel_OligoIonAB;

            BoolParameter oligoIonC = new BoolParameter();
            SetParameter(KeyOligoIonC, oligoIonC);
            oligoIonC = GetParameter(KeyOligoIonC) as BoolParameter;
            oligoIonC.DefaultValue = true;
            oligoIonC.Value = true;
            oligoIonC.DisplayName = Resources.PSetMSMSPeakLabel_OligoIonC;

            BoolParameter oligoIonD = new BoolParameter();
            SetParameter(KeyOligoIonD, oligoIonD);
            oligoIonD = GetParameter(KeyOligoIonD) as BoolParameter;
            oligoIonD.DefaultValue = true;
            oligoIonD.Value = true;
            oligoIonD.DisplayName = Resources.PSetMSMSPeakLabel_OligoIonD;

            BoolParameter oligoIonW = new BoolParameter();
            SetParameter(KeyOligoIonW, oligoIonW);
            oligoIonW = GetParameter(KeyOligoIonW) as BoolParameter;
            oligoIonW.DefaultValue = true;
            oligoIonW.Value = true;
            oligoIonW.DisplayName = Resources.PSetMSMSPeakLabel_OligoIonW;

            BoolParameter oligoIonX = new BoolParameter();
            SetParameter(KeyOligoIonX, oligoIonX);
            oligoIonX = GetParameter(KeyOligoIonX) as BoolParameter;
            oligoIonX.DefaultValue = true;
            oligoIonX.Value = true;
            oligoIonX.DisplayName = Resources.PSetMSMSPeakLabel_OligoIonX;

            BoolParameter oligoIonY = new BoolParameter();
            SetParameter(KeyOligoIonY, oligoIonY);
            oligoIonY = GetParameter(KeyOligoIonY) as BoolParameter;
            oligoIonY.DefaultValue = true;
            oligoIonY.Value = true;
            oligoIonY.DisplayName = Resources.PSetMSMSPeakLabel_OligoIonY;

            BoolParameter oligoIonZ = new BoolParameter();
            SetParameter(KeyOligoIonZ, oligoIonZ);
            oligoIonZ = GetParameter(KeyOligoIonZ) as BoolParameter;
            oligoIonZ.DefaultValue = true;
            oligoIonZ.Value = true;
            oligoIonZ.DisplayName = Resources.PSetMSMSPeakLabel_OligoIonZ;

            BoolParameter oligoIonDH2O = new BoolParameter();
            SetParameter(KeyOligoIonDH2O, oligoIonDH2O);
            oligoIonDH2O = GetParameter(KeyOligoIonDH2O) as BoolParameter;
            oligoIonDH2O.DefaultValue = true;
            oligoIonDH2O.Value = true;
            oligoIonDH2O.DisplayName = Resources.PSetMSMSPeakLabel_OligoIonDH2O;

            BoolParameter oligoIonWH2O = new BoolParameter();
            SetParameter(KeyOligoIonWH2O, oligoIonWH2O);
            oligoIonWH2O = GetParameter(KeyOligoIonWH2O) as BoolParameter;
            oligoIonWH2O.DefaultValue = true;
            oligoIonWH2O.Value = true;
            oligoIonWH2O.DisplayName = Resources.PSetMSMSPeakLabel_OligoIonWH2O;

            // initial all reportable flags
            UpdateReportableFlags();

            // Called last, once every parameter is registered and flagged. Only this constructor
            // calls it; the copy constructor does not.
            InitializeForAppFeatureConfiguration();
        }

        /// <summary>
        /// Initializes a new instance of the PSetMSMSPeakLabel class.
        /// </summary>
        /// <param name="source">The parameter set to copy.</param>
        public PSetMSMSPeakLabel(PSetMSMSPeakLabel source)
            : base(source)
        {
            // After the base copy, the thirteen peptide flags are marked reportable again, so the
            // copy has them reportable whatever their state was in the source.
            UpdateReportableFlags();
        }
        #endregion 
        
        #region ions accessors

        /// <summary>
        /// gets and sets the by ion B series value
        /// </summary>
        public bool byionB
        {
            get
            {
                // Each accessor looks up the parameter by key and casts it with as. If the key is
                // missing or holds another type, the cast yields null and the next line throws
                // NullReferenceException. Reads and writes go directly to the stored parameter, so
                // a change is visible through the indexer as well.
                IBoolParameter paramImp = this[KeybyionB] as IBoolParameter;
                return paramImp.Value;
            }
            set
            {
                // Writing replaces only the current value; the DefaultValue set in the constructor
                // stays as it was.
                IBoolParameter paramImp = this[KeybyionB] as IBoolParameter;
                paramImp.Value = value;
            }
        }

        /// <summary>
        /// gets and sets the by ion Y series value
        /// </summary>
        public bool byionY
        {
            get
            {
                IBoolParameter paramImp = this[KeybyionY] as IBoolParameter;
                return paramImp.Value;
            }
            set
            {
                IBoolParameter paramImp = this[KeybyionY] as IBoolParameter;
                paramImp.Value = value;
            }
        }

        /// <summary>
        /// gets and sets the by ion B-H2O series value
        /// </summary>
        public bool byionBH2O
        {
            get
            {
                IBoolParameter paramImp = this[KeybyionBH2O] as IBoolParameter;
                return paramImp.Value;
            }
            set
            {
                IBoolParameter paramImp = this[KeybyionBH2O] as IBoolParameter;
                paramImp.Value = value;
            }
        }

        /// <summary>
        /// gets and sets the by ion Y-H2O series value
        /// </summary>
        public bool byionYH2O
        {
            get
            {
                IBoolParameter paramImp = this[KeybyionYH2O] as IBoolParameter;
                return paramImp.Value;
            }
            set
            {
                IBoolParameter paramImp = this[KeybyionYH2O] as IBoolParameter;
                paramImp.Value = value;
            }
        }

        /// <summary>
        /// gets and sets the by ion B-NH3 series value
        /// </summary>
        public bool byionBNH3
        {
            get
            {
                IBoolParameter paramImp = this[KeybyionBNH3] as IBoolParameter;
                return paramImp.Value;
            }
            set
            {
                IBoolParameter paramImp = this[KeybyionBNH3] as IBoolParameter;
                paramImp.Value = value;
            }
        }

        /// <summary>
        /// gets and sets the by ion Y-NH3 series value
        /// </summary>
        public bool byionYNH3
        {
            get
            {
                // Reads the Y-NH3 flag, which is off unless a caller turns it on.
                IBoolParameter paramImp = this[KeybyionYNH3] as IBoolParameter;
                return paramImp.Value;
            }
            set
            {
                IBoolParameter paramImp = this[KeybyionYNH3] as IBoolParameter;
                paramImp.Value = value;
            }
        }

        /// <summary>
        /// gets and sets the by ion B2 series value
        /// </summary>
        public bool byionB2
        {
            get
            {
                IBoolParameter paramImp = this[KeybyionB2] as IBoolParameter;
                return paramImp.Value;
            }
            set
            {
                IBoolParameter paramImp = this[KeybyionB2] as IBoolParameter;
                paramImp.Value = value;
            }
        }

        /// <summary>
        /// gets and sets the by ion B3 series value
        /// </summary>
        public bool byionB3
        {
            get
            {
                IBoolParameter paramImp = this[KeybyionB3] as IBoolParameter;
                return paramImp.Value;
            }
            set
            {
                IBoolParameter paramImp = this[KeybyionB3] as IBoolParameter;
                paramImp.Value = value;
            }
        }

        /// <summary>
        /// gets and sets the by ion Y2 series value
        /// </summary>
        public bool byionY2
        {
            get
            {
                IBoolParameter paramImp = this[KeybyionY2] as IBoolParameter;
                return paramImp.Value;
            }
            set
            {
                IBoolParameter paramImp = this[KeybyionY2] as IBoolParameter;
                paramImp.Value = value;
            }
        }

        /// <summary>
        /// gets and sets the by ion Y3 series value
        /// </summary>
        public bool byionY3
        {
            get
            {
                IBoolParameter paramImp = this[KeybyionY3] as IBoolParameter;
                return paramImp.Value;
            }
            set
            {
                IBoolParameter paramImp = this[KeybyionY3] as IBoolParameter;
                paramImp.Value = value;
            }
        }

        /// <summary>
        /// gets and sets the by ion ImmoniumIon series value
        /// </summary>
        public bool byionImmoniumIon
        {
            get
            {
                IBoolParameter paramImp = this[KeybyionImmoniumIon] as IBoolParameter;
                return paramImp.Value;
            }
            set
            {
                IBoolParameter paramImp = this[KeybyionImmoniumIon] as IBoolParameter;
                paramImp.Value = value;
            }
        }

        /// <summary>
        /// gets and sets the by ion ShowNTermLadder series value
        /// </summary>
        public bool byionShowNTermLadder
        {
            get
            {
                // The N-terminal ladder flag defaults to true and the C-terminal flag below
                // defaults to false.
                IBoolParameter paramImp = this[KeybyionShowNTermLadder] as IBoolParameter;
                return paramImp.Value;
            }
            set
            {
                IBoolParameter paramImp = this[KeybyionShowNTermLadder] as IBoolParameter;
                paramImp.Value = value;
            }
        }

        /// <summary>
        /// gets and sets the by ion ShowCTermLadder series value
        /// </summary>
        public bool byionShowCTermLadder
        {
            get
            {
                IBoolParameter paramImp = this[KeybyionShowCTermLadder] as IBoolParameter;
                return paramImp.Value;
            }
            set
            {
                IBoolParameter paramImp = this[KeybyionShowCTermLadder] as IBoolParameter;
                paramImp.Value = value;
            }
        }

        /// <summary>
        /// gets and sets the oligo ion A series value
        /// </summary>
        public bool OligoIonA
        {
            get
            {
                // Oligo accessors follow the same lookup pattern as the peptide ones, keyed by the
                // KeyOligoIon constants.
                IBoolParameter paramImp = this[KeyOligoIonA] as IBoolParameter;
                return paramImp.Value;
            }
            set
            {
                IBoolParameter paramImp = this[KeyOligoIonA] as IBoolParameter;
                paramImp.Value = value;
            }
        }

        /// <summary>
        /// gets and sets the oligo ion B series value
        /// </summary>
        public bool OligoIonB
        {
            get
            {
                IBoolParameter paramImp = this[KeyOligoIonB] as IBoolParameter;
                return paramImp.Value;
            }
            set
            {
                IBoolParameter paramImp = this[KeyOligoIonB] as IBoolParameter;
                paramImp.Value = value;
            }
        }

        /// <summary>
        /// gets and sets the oligo ion AB series value
        /// </summary>
        public bool OligoIonAB
        {
            get
            {
                IBoolParameter paramImp = this[KeyOligoIonAB] as IBoolParameter;
                return paramImp.Value;
            }
            set
            {
                IBoolParameter paramImp = this[KeyOligoIonAB] as IBoolParameter;
                paramImp.Value = value;
            }
        }

        /// <summary>
        /// gets and sets the oligo ion C series value
        /// </summary>
        public bool OligoIonC
        {
            get
            {
                IBoolParameter paramImp = this[KeyOligoIonC] as IBoolParameter;
                return paramImp.Value;
            }
            set
            {
                IBoolParameter paramImp = this[KeyOligoIonC] as IBoolParameter;
                paramImp.Value = value;
            }
        }

        /// <summary>
        /// gets and sets the oligo ion D series value
        /// </summary>
        public bool OligoIonD
        {
            get
            {
                IBoolParameter paramImp = this[KeyOligoIonD] as IBoolParameter;
                return paramImp.Value;
            }
            set
            {
                IBoolParameter paramImp = this[KeyOligoIonD] as IBoolParameter;
                paramImp.Value = value;
            }
        }

        /// <summary>
        /// gets and sets the oligo ion W series value
        /// </summary>
        public bool OligoIonW
        {
            get
            {
                IBoolParameter paramImp = this[KeyOligoIonW] as IBoolParameter;
                return paramImp.Value;
            }
            set
            {
                IBoolParameter paramImp = this[KeyOligoIonW] as IBoolParameter;
                paramImp.Value = value;
            }
        }

        /// <summary>
        /// gets and sets the oligo ion X series value
        /// </summary>
        public bool OligoIonX
        {
            get
            {
                IBoolParameter paramImp = this[KeyOligoIonX] as IBoolParameter;
                return paramImp.Value;
            }
            set
            {
                IBoolParameter paramImp = this[KeyOligoIonX] as IBoolParameter;
                paramImp.Value = value;
            }
        }

        /// <summary>
        /// gets and sets the oligo ion Y series value
        /// </summary>
        public bool OligoIonY
        {
            get
            {
                IBoolParameter paramImp = this[KeyOligoIonY] as IBoolParameter;
                return paramImp.Value;
            }
            set
            {
                IBoolParameter paramImp = this[KeyOligoIonY] as IBoolParameter;
                paramImp.Value = value;
            }
        }

        /// <summary>
        /// gets and sets the oligo ion Z series value
        /// </summary>
        public bool OligoIonZ
        {
            get
            {
                IBoolParameter paramImp = this[KeyOligoIonZ] as IBoolParameter;
                return paramImp.Value;
            }
            set
            {
                IBoolParameter paramImp = this[KeyOligoIonZ] as IBoolParameter;
                paramImp.Value = value;
            }
        }

        /// <summary>
        /// gets and sets the oligo ion D-H2O series value
        /// </summary>
        public bool OligoIonDH2O
        {
            get
            {
                // The D-H2O and W-H2O accessors read their own keys, independent of the D and W
                // flags above.
                IBoolParameter paramImp = this[KeyOligoIonDH2O] as IBoolParameter;
                return paramImp.Value;
            }
            set
            {
                IBoolParameter paramImp = this[KeyOligoIonDH2O] as IBoolParameter;
                paramImp.Value = value;
            }
        }

        /// <summary>
        /// gets and sets the oligo ion W-H2O series value
        /// </summary>
        public bool OligoIonWH2O
        {
            get
            {
                IBoolParameter paramImp = this[KeyOligoIonWH2O] as IBoolParameter;
                return paramImp.Value;
            }
            set
            {
                IBoolParameter paramImp = this[KeyOligoIonWH2O] as IBoolParameter;
                paramImp.Value = value;
            }
        }

        #endregion

        #region Parameter members

        /// <summary>
        /// Makes a clone copy of the PSetMSMSPeakLabel object.
        /// </summary>
        /// <returns>Clone copy of this object</returns>
        protected override IParameter MakeClone()
        {
            // Cloning goes through the copy constructor, so a clone gets the base copy plus the
            // re-marked peptide reportable flags. InitializeForAppFeatureConfiguration is not run
            // again for it.
            return new PSetMSMSPeakLabel(this);
        }
        #endregion

        #region object methods
        /// <summary>
        /// Validates the MS PeakLabel.
        /// </summary>
        /// <returns>True if the label is valid</returns>
        public override bool Validate()
        {
            // Locking on the instance makes concurrent Validate calls on the same object run one
            // at a time. The property reads and writes elsewhere take no lock.
            lock (this)
            {
                // The duplicate-label rule is checked only when the base validation passes. If the
                // base check fails, flag stays false and neither label is marked by this method.
                bool flag = base.Validate();
                // For example, if both labels are ChargedMonoisotopicMass the set becomes invalid.
                // If both are None the rule does not apply and the result stays true, and distinct
                // labels also pass.
                if (flag && MSMSPrimaryPeakLabel == MSMSSecondaryPeakLabel && MSMSPrimaryPeakLabel != ResultAttribute.None)
                {
                    flag = false;
                    StringBuilder stringBuilder = new StringBuilder();
                    stringBuilder.Append(Resources.PSetMSPeakLabel_ValidationMsg_1);
                    // Both label parameters are marked invalid with the same message, so the
                    // conflict shows on each of them.
                    this[KeyMSMSPrimaryPeakLabel].IsValid = false;
                    this[KeyMSMSPrimaryPeakLabel].ValidationMessage = stringBuilder.ToString();
                    this[KeyMSMSSecondaryPeakLabel].IsValid = false;
                    this[KeyMSMSSecondaryPeakLabel].ValidationMessage = stringBuilder.ToString();
                }

                // Records the overall result on the set itself as well as returning it.
                IsValid = flag;
                return flag;
            }
        }

        /// <summary>
        /// update the individual parameter's reportable flag based on whether or not they are MSMS ion type or spectrum configurations
        /// </summary>
        private void UpdateReportableFlags()
        {
            // Only the thirteen peptide-series flags are set reportable here. The two label
            // choices and the eleven oligo flags are left unchanged.
            this[KeybyionB].IsReportable = true;
            this[KeybyionY].IsReportable = true;
            this[KeybyionBH2O].IsReportable = true;
            this[KeybyionYH2O].IsReportable = true;
            this[KeybyionBNH3].IsReportable = true;
            this[KeybyionYNH3].IsReportable = true;
            this[KeybyionB2].IsReportable = true;
            this[KeybyionB3].IsReportable = true;
            this[KeybyionY2].IsReportable = true;
            this[KeybyionY3].IsReportable = true;
            this[KeybyionImmoniumIon].IsReportable = true;
            this[KeybyionShowNTermLadder].IsReportable = true;
            this[KeybyionShowCTermLadder].IsReportable = true;
        }

        #endregion object methods

        #region ICloneable Members

        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        /// <returns>The cloned instance.</returns>
        public IPSetMSMSPeakLabel Clone()
        {
            // MakeClone returns a PSetMSMSPeakLabel, which implements IPSetMSMSPeakLabel, so this
            // cast yields the new instance rather than null.
            return MakeClone() as IPSetMSMSPeakLabel;
        }

        #endregion

        #region IEquatable<IPSetMSPeakLabel> Members

        /// <summary>
        /// Determines if the provided PSetMSMSPeakLabel is equal to this instance.
        /// </summary>
        /// <param name="other">Other PSetMSMSPeakLabel instance.</param>
        /// <returns>Returns true if equal, otherwise false.</returns>
        public bool Equals(IPSetMSMSPeakLabel other)
        {
            // Equality is decided entirely by the base parameter-set comparison; this class adds
            // no fields of its own to compare.
            return base.Equals(other);
        }

        #endregion

        /// <summary>
        /// Gets and sets the ResultAttribute of MSMSPrimaryPeakLabel
        /// </summary>
        public ResultAttribute MSMSPrimaryPeakLabel
        {
            get
            {
                // Reads the enum value stored under KeyMSMSPrimaryPeakLabel. A missing key or
                // wrong type makes paramEnum null and the access throws.
                IEnumParameter<ResultAttribute> paramEnum =
                    this[KeyMSMSPrimaryPeakLabel] as IEnumParameter<ResultAttribute>;
                return paramEnum.Value;
            }
            set
            {
                IEnumParameter<ResultAttribute> paramEnum =
                    this[KeyMSMSPrimaryPeakLabel] as IEnumParameter<ResultAttribute>;
                // Setting a value goes to the stored enum parameter, which was told to restrict
                // values to its choices.
                paramEnum.Value = value;
            }
        }

        /// <summary>
        /// Gets and sets the ResultAttribute of MSMSSecondaryPeakLabel
        /// </summary>
        public ResultAttribute MSMSSecondaryPeakLabel
        {
            get
            {
                // Reads the secondary label the same way. Validate compares it with the primary
                // label.
                IEnumParameter<ResultAttribute> paramEnum =
                    this[KeyMSMSSecondaryPeakLabel] as IEnumParameter<ResultAttribute>;
                return paramEnum.Value;
            }
            set
            {
                IEnumParameter<ResultAttribute> paramEnum =
                    this[KeyMSMSSecondaryPeakLabel] as IEnumParameter<ResultAttribute>;
                paramEnum.Value = value;
            }
        }
    }
}
