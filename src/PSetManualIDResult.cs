/*
 * Holds the user-entered identity of a compound as a keyed parameter set: text entries for name,
 * formula, ion species, notes, a structure file path and several database identifiers, plus a
 * long-valued charge state. The constructor registers each entry and gives it a default, and the
 * properties read and write the entries through the indexer using the static keys. Validate checks
 * the entries together, but only after the base checks pass. VGetParameter recreates the charge
 * state on demand when it is absent. InEditMode is a plain flag kept outside the parameter
 * collection.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Globalization;
using System.IO;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// Concrete implementation of the PSetManualIDResult parameters. 
	/// </summary>
	[Serializable]
	public class PSetManualIDResult : ParameterSet, IPSetManualIDResult
	{
		#region Fields

		private readonly int m_version;
		/// <summary>
		/// Kept as a plain field, separate from the keyed parameters, and set to false by the
		/// default constructor.
		/// </summary>
		private bool m_inEditMode;

		#endregion
		#region Properties

		/// <summary>Whether this PSetManualIDResult is in edit mode</summary>
		public bool InEditMode
		{
			get { return m_inEditMode; }
			set { m_inEditMode = value; }
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public PSetManualIDResult()
			: base()
		{
			// One StringParameter variable is reused for every text entry, and after each
			// SetParameter call it is read back so that its settings land on the instance the set
			// holds under that key.
			StringParameter strParam;

			// CompoundName
			strParam = new StringParameter();
			SetParameter( KeyCompoundName, strParam );
			strParam = GetParameter( KeyCompoundName ) as StringParameter;
			strParam.DefaultValue = string.Empty;
			strParam.Value = string.Empty;
			strParam.DisplayName = Resources.PSetManualIDResult_CompoundName;

			// MolecularFormula
			strParam = new StringParameter();
			SetParameter( KeyMolecularFormula, strParam );
			strParam = GetParameter( KeyMolecularFormula ) as StringParameter;
			strParam.DefaultValue = string.Empty;
			strParam.Value = string.Empty;
			strParam.DisplayName = Resources.PSetManualIDResult_MolecularFormula;

		    // Unlike the other text entries, the ion species default is not empty: it is the
		    // shorthand formula produced by this species definition, used as both the default and
		    // the current value.
		    ISpeciesDefinition speDef = new SpeciesDefinition(1, -1, 1, "H", true);
			// IonSpecies
			strParam = new StringParameter();
			SetParameter( KeyIonSpecies, strParam );
			strParam = GetParameter( KeyIonSpecies ) as StringParameter;
            strParam.DefaultValue = speDef.ShorthandSpeciesFormula;
            strParam.Value = speDef.ShorthandSpeciesFormula;
			strParam.DisplayName = Resources.PSetManualIDResult_IonSpecies;

			// Notes
			strParam = new StringParameter();
			SetParameter( KeyNotes, strParam );
			strParam = GetParameter( KeyNotes ) as StringParameter;
			strParam.DefaultValue = string.Empty;
			strParam.Value = string.Empty;
			strParam.DisplayName = Resources.PSetManualIDResult_Notes;

			// Structure
			strParam = new StringParameter();
			SetParameter( KeyStructure, strParam );
			strParam = GetParameter( KeyStructure ) as StringParameter;
			strParam.DefaultValue = string.Empty;
			strParam.Value = string.Empty;
			strParam.DisplayName = Resources.PSetManualIDResult_Structure;
			StringParameter structureParam = strParam;

			// CasId
			strParam = new StringParameter();
			SetParameter( KeyCasId, strParam );
			strParam = GetParameter( KeyCasId ) as StringParameter;
			structureParam.DefaultValue = string.Empty;
			structureParam.Value = string.Empty;
			strParam.DisplayName = Resources.PSetManualIDResult_CasId;

			// KeggId
			strParam = new StringParameter();
			SetParameter( KeyKeggId, strParam );
			strParam = GetParameter( KeyKeggId ) as StringParameter;
			structureParam.DefaultValue = string.Empty;
			structureParam.Value = string.Empty;
			strParam.DisplayName = Resources.PSetManualIDResult_KeggId;

			// HmpId
			strParam = new StringParameter();
			SetParameter( KeyHmpId, strParam );
			strParam = GetParameter( KeyHmpId ) as StringParameter;
			structureParam.DefaultValue = string.Empty;
			structureParam.Value = string.Empty;
			strParam.DisplayName = Resources.PSetManualIDResult_HmpId;

			// LipidId
			strParam = new StringParameter();
			SetParameter( KeyLipidId, strParam );
			strParam = GetParameter( KeyLipidId ) as StringParameter;
			structureParam.DefaultValue = string.Empty;
			structureParam.Value = string.Empty;
			strParam.DisplayName = Resources.PSetManualIDResult_LipidId;

			// Swiss-Prot ID
			strParam = new StringParameter();
			SetParameter( KeySwissProtId, strParam );
			strParam = GetParameter( KeySwissProtId ) as StringParameter;
			structureParam.DefaultValue = string.Empty;
			structureParam.Value = string.Empty;
			strParam.DisplayName = Resources.PSetManualIDResult_SwissProtId;

			// ChargeState
			CreateChargeState();

			m_inEditMode = false;

			// Must run after CreateChargeState, because it indexes the ChargeState entry along
			// with the text entries.
			UpdateReportableFlags();
		}

		/// <summary>
		/// Constructory
		/// </summary>
		public PSetManualIDResult( PSetManualIDResult source )
			: base( source )
		{
		}

		#endregion

		#region Methods

		#region Public Methods

		/// <summary>
		/// Compound Name
		/// </summary>
		public string CompoundName
		{
			get
			{
				// No value is cached in this class: every get and set looks up the stored
				// parameter by key through the indexer.
				IStringParameter p = this[KeyCompoundName] as IStringParameter;
				return ( p.Value );
			}
			set
			{
				IStringParameter p = this[KeyCompoundName] as IStringParameter;
				p.Value = value;
			}
		}

		/// <summary>
		/// Molecular Formula
		/// </summary>
		public string MolecularFormula
		{
			get
			{
				IStringParameter p = this[KeyMolecularFormula] as IStringParameter;
				return p.Value;
			}
			set
			{
				IStringParameter p = this[KeyMolecularFormula] as IStringParameter;
				p.Value = value;
			}
		}

		/// <summary>
		/// Ion species full formula
		/// </summary>
		public string IonSpecies
		{
			get
			{
				IStringParameter p = this[KeyIonSpecies] as IStringParameter;
				return ( p.Value );
			}
			set
			{
				IStringParameter p = this[KeyIonSpecies] as IStringParameter;
				p.Value = value;
			}
		}

		/// <summary>
		/// Notes
		/// </summary>
		public string Notes
		{
			get
			{
				IStringParameter p = this[KeyNotes] as IStringParameter;
				return p.Value;
			}
			set
			{
				IStringParameter p = this[KeyNotes] as IStringParameter;
				p.Value = value;
			}
		}

		/// <summary>
		/// Structure
		/// </summary>
		public string Structure
		{
			get
			{
				IStringParameter p = this[KeyStructure] as IStringParameter;
				return p.Value;
			}
			set
			{
				IStringParameter p = this[KeyStructure] as IStringParameter;
				p.Value = value;
			}
		}

		/// <summary>
		/// CasId
		/// </summary>
		public string CasId
		{
			get
			{
				IStringParameter p = this[KeyCasId] as IStringParameter;
				return p.Value;
			}
			set
			{
				IStringParameter p = this[KeyCasId] as IStringParameter;
				p.Value = value;
			}
		}

		/// <summary>
		/// KeggId
		/// </summary>
		public string KeggId
		{
			get
			{
				IStringParameter p = this[KeyKeggId] as IStringParameter;
				return p.Value;
			}
			set
			{
				IStringParameter p = this[KeyKeggId] as IStringParameter;
				p.Value = value;
			}
		}

		/// <summary>
		/// HmpId
		/// </summary>
		public string HmpId
		{
			get
			{
				IStringParameter p = this[KeyHmpId] as IStringParameter;
				return p.Value;
			}
			set
			{
				IStringParameter p = this[KeyHmpId] as IStringParameter;
				p.Value = value;
			}
		}

		/// <summary>
		/// LipidId
		/// </summary>
		public string LipidId
		{
			get
			{
				IStringParameter p = this[KeyLipidId] as IStringParameter;
				return p.Value;
			}
			set
			{
				IStringParameter p = this[KeyLipidId] as IStringParameter;
				p.Value = value;
			}
		}

		/// <summary>
		/// SwissProtId
		/// </summary>
		public string SwissProtId
		{
			get
			{
				IStringParameter p = this[KeySwissProtId] as IStringParameter;
				return p.Value;
			}
			set
			{
				IStringParameter p = this[KeySwissProtId] as IStringParameter;
				p.Value = value;
			}
		}

		/// <summary>
		/// This value represent the multiplier for multiply charge, definded by FM.
		/// </summary>
		public Int64 ChargeState
		{
			get
			{
				// The charge state is stored as a 64-bit value in a LongParameter, whose default
				// and limits come from CreateChargeState.
				ILongParameter p = this[KeyChargeState] as ILongParameter;
				return p.Value;
			}
			set
			{
				ILongParameter p = this[KeyChargeState] as ILongParameter;
				p.Value = value;
			}
		}

		#endregion

		#region ParameterSet implementation

		/// <summary>
		/// Performs a deep copy of this instance.
		/// </summary>
		/// <returns>A clone of this instance.</returns>
		protected override IParameter MakeClone()
		{
			// Clone goes through here, and the copy constructor hands the whole copy to the base
			// and does nothing more.
			return new PSetManualIDResult( this );
		}

		/// <summary>
		/// Validates the parameters
		/// </summary>
		public override bool Validate()
		{
			// All checks run under a lock on the instance, and only when base validation passed.
			// Each failed check marks its own parameter invalid, gives it a message and clears
			// tIsValid. Later checks still run after a failure, so one pass can flag several
			// entries.
			lock ( this )
			{
				bool tIsValid = base.Validate();

				if ( tIsValid )
				{
					// validate CompoundName/MolecularFormual
					StringParameter molecularFormula = this[KeyMolecularFormula] as StringParameter;
					StringParameter compoundName = this[KeyCompoundName] as StringParameter;

					// At least one of name or formula must be given: when both are empty, both are
					// flagged with the same message.
					if ( ( molecularFormula.Value == string.Empty ) && ( compoundName.Value == string.Empty ) )
					{
						StringBuilder ex = new StringBuilder();
						ex.AppendFormat( Resources.PSetManualIDResult_EmptyValidation );
						molecularFormula.IsValid = false;
						compoundName.IsValid = false;
						molecularFormula.ValidationMessage = ex.ToString();
						compoundName.ValidationMessage = ex.ToString();
						tIsValid = false;
					}

					//validate molecular formula
					Object obj = molecularFormula.Value;
					// A non-empty formula must pass MSCalculator.FormulaIsValid. With an empty
					// formula, as in the both-empty case above, this block is skipped and those
					// flags stay set.
					if ( ( obj.ToString() != string.Empty ) )
					{
						bool valid = false;
						if ( MolecularFormula != null )
						{
							string formula = MolecularFormula;
							if ( !string.IsNullOrEmpty( formula ) )
							{
								valid = MSCalculator.FormulaIsValid( formula );
							}
						}
						if ( !valid )
						{
							StringBuilder ex = new StringBuilder();
							ex.AppendFormat( Resources.PSetManualIDResult_ValidateFormulaMessage );
							molecularFormula.IsValid = false;
							molecularFormula.ValidationMessage = ex.ToString();
							tIsValid = false;
						}
						else
						{
							// A valid formula clears the invalid mark on both entries, which also
							// undoes any earlier flag set on compoundName.
							molecularFormula.IsValid = true;
							compoundName.IsValid = true;
						}
					}

					//validate Structure
					StringParameter structure = this[KeyStructure] as StringParameter;
					string fileName = structure.Value;
					// An empty path skips the structure checks. Otherwise the extension is
					// lower-cased and must be .mol or .glycoct_condensed, so caffeine.MOL passes.
					// Only after that is the path checked with File.Exists, so the result depends
					// on the file system of the machine running Validate.
					if ( !string.IsNullOrEmpty( fileName ) )
					{
						// validate extension
						if ( Path.GetExtension( fileName ).ToLower() != ".mol" && Path.GetExtension( fileName ).ToLower() != ".glycoct_condensed" )
						{
							tIsValid = false;
							structure.IsValid = false;
							structure.ValidationMessage = string.Format( CultureInfo.CurrentUICulture, Resources.InvalidMolFile, fileName );
						} 
                        // validate file existence
						else if ( !File.Exists( fileName ) )
						{
							tIsValid = false;
							structure.IsValid = false;
							structure.ValidationMessage = string.Format( CultureInfo.CurrentUICulture, Resources.molFileDoesNotExist, fileName );
						}
					}

					// Zero is rejected here even though it lies inside the exclusive -100 to 100
					// limits set in CreateChargeState.
					if ( ChargeState == 0 )
					{
						LongParameter longParam = this.GetParameter( KeyChargeState ) as LongParameter;
						tIsValid = false;
						longParam.IsValid = false;
						longParam.ValidationMessage = Resources.InvalidChargeState;
					}

                    //validate ion species
                    StringParameter ionSpeciesParam = this[KeyIonSpecies] as StringParameter;
                    try
                    {
                        // The parse serves only as a check and its result is discarded. Only
                        // ArgumentException counts as invalid, so any other exception type thrown
                        // by Parse propagates out of Validate.
                        SpeciesDefinition.Parse(ionSpeciesParam.Value);
                    }
                    catch (ArgumentException)
                    {
                        tIsValid = false;
                        ionSpeciesParam.IsValid = false;
                        ionSpeciesParam.ValidationMessage = string.Format(Resources.InvalidIonSpecies_0, ionSpeciesParam.Value);
                    }
				}

				// Ends up false if the base check or any of the checks above failed.
				IsValid = tIsValid;

				return tIsValid;
			}
		}

		private void UpdateReportableFlags()
		{
			//Child Types
			this[KeyCompoundName].IsReportable = true;
			this[KeyMolecularFormula].IsReportable = true;
			this[KeyIonSpecies].IsReportable = true;
			this[KeyNotes].IsReportable = true;
			this[KeyStructure].IsReportable = true;
			this[KeyCasId].IsReportable = true;
			this[KeyKeggId].IsReportable = true;
			this[KeyHmpId].IsReportable = true;
			this[KeyLipidId].IsReportable = true;
			this[KeyChargeState].IsReportable = true;
		}

		/// <summary>
		/// Retrieves a parameter value by key. 
		/// Backward compatability.
		/// </summary>
		protected override IParameter VGetParameter( string key )
		{
			// When the set holds no ChargeState entry, one is created with default 1 and its
			// limits before the base lookup, so a request for that key finds a parameter.
			if ( ( key == KeyChargeState ) &&
			    !this.ContainsKey( key ) )
			{
				// A corruption has occurred, so fix it
				CreateChargeState();
			}

			return base.VGetParameter( key );
		}

		#endregion
        #region Implement IPsetManualIdResult

		/// <summary>
		/// Clone
		/// </summary>
		/// <returns>A new object of this type which has a deep equal to this instance</returns>
		public IPSetManualIDResult Clone()
		{
			return MakeClone() as IPSetManualIDResult;
		}

		/// <summary>
		/// Equals
		/// </summary>
		/// <param name="other"> The object to test for equality</param>
		/// <returns>True if the other object equals this.</returns>
		public bool Equals( IPSetManualIDResult other )
		{
			return Equals( other as IParameterSet );
		}

		#endregion

		/// <summary>
		/// Shared by the constructor and VGetParameter, so both build the charge state the same
		/// way: default 1, no unit conversion, whole-number display, and exclusive bounds of -100
		/// and 100, which leaves -99 through 99 inside the limits.
		/// </summary>
		private void CreateChargeState()
		{
			//ChargeState detail is defined by Formula
			LongParameter longParam;
			longParam = new LongParameter( ( Int64 )1, ( Int64 )1, DataValueType.Unspecified, DataUnit.Unspecified, DisplayPrecisionType.FixedDigits, 0 );
			longParam.ConversionSupport = ConversionSupport.None;
			SetParameter( KeyChargeState, longParam );
			longParam = GetParameter( KeyChargeState ) as LongParameter;
			LongParameterLimit longLimit = new LongParameterLimit( ( Int64 )( -100 ), ( Int64 )100, LimitType.Exclusive, LimitType.Exclusive );
			longParam.SetLimits( longLimit );
			longParam.DisplayName = Resources.PSetManualIDResult_ChargeState;
		}

		#endregion
		#region Fields
		/// <summary>CompoundName</summary>
		public static readonly string KeyCompoundName = "CompoundName";
		/// <summary>MolecularFormula</summary>
		public static readonly string KeyMolecularFormula = "MolecularFormula";
		/// <summary>IonSpecies</summary>
		public static readonly string KeyIonSpecies = "IonSpecies";
		/// <summary>Notes</summary>
		public static readonly string KeyNotes = "Notes";
		/// <summary>Structure</summary>
		public static readonly string KeyStructure = "Structure";
		/// <summary>CasId</summary>
		public static readonly string KeyCasId = "CasId";
		/// <summary>KeggId</summary>
		public static readonly string KeyKeggId = "KeggId";
		/// <summary>HmpId</summary>
		public static readonly string KeyHmpId = "HmpId";
		/// <summary>LipidId</summary>
		public static readonly string KeyLipidId = "LipidId";
		/// <summary>SwissProtId</summary>
		public static readonly string KeySwissProtId = "SwissProtId";
		/// <summary>ChargeState</summary>
		public static readonly string KeyChargeState = "ChargeState";
		#endregion
	}
}
