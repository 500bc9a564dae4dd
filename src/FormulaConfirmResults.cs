/*
 * Holds the result of confirming a target formula against MS peaks: the target formula and mass, a
 * match score, and an optional block of database values, all layered on the peak list kept by
 * SpecialMsPeakResults. The default, copy and deserialization constructors each run Initialize
 * first. It builds the attribute value dictionary from category definitions cached across
 * instances and resets every field to an empty or NaN default, so only values actually supplied
 * replace them. Writing any database property sets the HasDbValues flag, and that flag decides
 * whether the database block is copied or serialized. Serialization writes version 2, and reading
 * accepts versions 0 to 2.
 */
using System;
using System.Runtime.Serialization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
   /// <summary>
   /// Class that holds automated formula confirmation result data.
   /// </summary>
   [Serializable]
   public class FormulaConfirmResults : SpecialMsPeakResults, IFormulaConfirmResults, IResultAttributeDefinitions, IResultAttributes
   {
      #region serialization implementation

      /// <summary>
      /// Format version written by VGetObjectData. The deserialization constructor accepts 0
      /// through 2, so adding a field means raising this number and guarding the field's read with
      /// a version test.
      /// </summary>
      readonly int m_version = 2;

      private string m_targetFormula;
      private double m_targetMass;
      private double m_matchScore;
      /// <summary>
      /// Set by any database property setter and cleared only by Initialize. When false, the
      /// database fields are neither copied nor serialized and keep their Initialize defaults.
      /// </summary>
      private bool m_hasDbValues;
      private double m_dbRT;
      private double m_dbMass;
      private string m_dbCompoundName;
      private string m_dbNotes;
      private string m_dbCasId;
      private string m_dbKeggId;
      private string m_dbLipidId;
      private string m_dbHmpId;
      private string m_dbMetlinId;
      /// <summary>
      /// Attribute value dictionary that Initialize rebuilds for each instance. VGetObjectData does
      /// not write it, so a deserialized object gets a fresh one.
      /// </summary>
      private ResultAttributeValueDictionary m_valueDict;

      /// <summary>
      /// Saves the base class data and then the formula confirmation fields.
      /// </summary>
      /// <param name="info"></param>
      /// <param name="context"></param>
      protected override void VGetObjectData(SerializationInfo info, StreamingContext context)
      {
         // The base class writes its version and peak list first. The derived keys carry their own
         // prefix, so they cannot collide with the base entries.
         base.VGetObjectData(info, context);
         string name = "FormulaConfirmResults+";
         info.AddValue(name + "m_version", m_version);
         info.AddValue(name + "m_targetFormula", m_targetFormula);
         info.AddValue(name + "m_targetMass", m_targetMass);
         // version 1; version 0 will deserialize properly:
         info.AddValue(name + "m_matchScore", m_matchScore);
         info.AddValue(name + "m_hasDbValues", m_hasDbValues);
         // The database block is written only when flagged, so the reader must test the same flag
         // before asking for these keys; SerializationInfo throws on a missing key.
         if (m_hasDbValues)
         {
            info.AddValue(name + "m_dbRT", m_dbRT);
            info.AddValue(name + "m_dbMass", m_dbMass);
            info.AddValue(name + "m_dbCompoundName", m_dbCompoundName);
            info.AddValue(name + "m_dbNotes", m_dbNotes);
            info.AddValue(name + "m_dbCasId", m_dbCasId);
            info.AddValue(name + "m_dbKeggId", m_dbKeggId);
            info.AddValue(name + "m_dbLipidId", m_dbLipidId);
            info.AddValue(name + "m_dbHmpId", m_dbHmpId);
            // version 2; version 1 will deserialize properly:
            info.AddValue(name + "m_dbMetlinId", m_dbMetlinId);
         }         
      }


      /// <summary>
      /// The serialization constructor.
      /// </summary>
      /// <param name="info"></param>
      /// <param name="context"></param>
      protected FormulaConfirmResults(SerializationInfo info, StreamingContext context)
         : base(info, context)
      {
         int version = -1;
         try
         {
            string baseName = "FormulaConfirmResults+";
            version = info.GetInt32(baseName + "m_version");
            // A stream carrying any version outside 0..2, such as 3 or -1, is rejected before any
            // field of this class is read.
            if (version < 0 || version > 2)
            {
               throw new SerializationException("Unrecognized m_version for FormulaConfirmResults deserialization (" + version.ToString() + ")");
            }

            // Initialize runs here because the serialization constructor does not go through the
            // default constructor. It creates the value dictionary and supplies the NaN and empty
            // defaults for the fields that older versions never stored.
            Initialize();

            // The formula and target mass are present in every version, so they are read
            // unconditionally.
            m_targetFormula = info.GetString(baseName + "m_targetFormula");
            m_targetMass = info.GetDouble(baseName + "m_targetMass");
            
            // Version 0 streams hold only the formula and target mass. Match score and database
            // values keep their defaults.
            if (version >= 1)
            {
               m_matchScore = info.GetDouble(baseName + "m_matchScore");
               m_hasDbValues = info.GetBoolean(baseName + "m_hasDbValues");
               if (m_hasDbValues)
               {
                  m_dbRT = info.GetDouble(baseName + "m_dbRT");
                  m_dbMass = info.GetDouble(baseName + "m_dbMass");
                  m_dbCompoundName = info.GetString(baseName + "m_dbCompoundName");
                  m_dbNotes = info.GetString(baseName + "m_dbNotes");
                  m_dbCasId = info.GetString(baseName + "m_dbCasId");
                  m_dbKeggId = info.GetString(baseName + "m_dbKeggId");
                  m_dbLipidId = info.GetString(baseName + "m_dbLipidId");
                  m_dbHmpId = info.GetString(baseName + "m_dbHmpId");
               }
            }
            // The Metlin ID was added in version 2. A version 1 stream with database values
            // therefore leaves it as the empty string set by Initialize.
            if (version >= 2 && m_hasDbValues)
            {
               m_dbMetlinId = info.GetString(baseName + "m_dbMetlinId");
            } 
         }
         catch // no exception handling here
         {
            throw;
         }
      }
      #endregion

      #region constructors

      /// <summary>
      /// Default constructor.
      /// </summary>
      public FormulaConfirmResults()
      {
         Initialize();
      }

      /// <summary>
      /// Copy constructor used for customized things.
      /// </summary>
      /// <param name="source">The source IFormulaConfirmResults object.</param>
      public FormulaConfirmResults(IFormulaConfirmResults source)
         : base(source as ISpecialMsPeakResults)
      {
         // Initialize comes first so that fields the source does not supply keep their defaults;
         // the database block is an example when the source's flag is false. The base copy
         // constructor has already taken the peak list through the list's Clone.
         Initialize();
         m_targetFormula = source.TargetFormula;
         m_targetMass = source.TargetMass;
         m_matchScore = source.MatchScore;
         // Fields are assigned directly, so copying does not go through the database setters and
         // their flag side effect. The database values are copied only when the source's flag is
         // set.
         m_hasDbValues = source.HasDbValues;
         if (m_hasDbValues)
         {
            m_dbRT = source.DbRT;
            m_dbMass = source.DbMass;
            m_dbCompoundName = source.DbCompoundName;
            m_dbNotes = source.DbNotes;
            m_dbCasId = source.DbCasId;
            m_dbKeggId = source.DbKeggId;
            m_dbLipidId = source.DbLipidId;
            m_dbHmpId = source.DbHmpId;
            m_dbMetlinId = source.DbMetlinId;
         }
      }

      /// <summary>
      /// Shared setup for every constructor. It replaces the value dictionary and resets all result
      /// fields, so calling it after values are loaded would discard them.
      /// </summary>
      private void Initialize()
      {
         AttributeDefinitions attDefs = InitializeAttributeDefinitions();
         m_valueDict = new ResultAttributeValueDictionary(attDefs, new UnitDictionary());
         m_valueDict.OwningClass = this.GetType().Name;

         // Units are registered only after the dictionary exists. InitializeUnitDictionary creates
         // a UnitDictionary only if the dictionary holds none.
         InitializeUnitDictionary();

         m_targetFormula = String.Empty;
         // NaN and empty strings mark values that are not yet known. VContainIDResult tests the
         // match score for NaN, and AverageObservedMass tests the formula for null or empty.
         m_targetMass = double.NaN;
         m_matchScore = double.NaN;
         m_hasDbValues = false;
         m_dbRT = double.NaN;
         m_dbMass = double.NaN;
         m_dbCompoundName = String.Empty;
         m_dbNotes = String.Empty;
         m_dbCasId = String.Empty;
         m_dbKeggId = String.Empty;
         m_dbLipidId = String.Empty;
         m_dbHmpId = String.Empty;
         m_dbMetlinId = String.Empty;
      }

      /// <summary>
      /// Registers a unit for each of three data value types (DmTime, DmCE, DmDbl) in the value
      /// dictionary's unit table, creating the table first if it is null.
      /// </summary>
      private void InitializeUnitDictionary()
      {
         if (m_valueDict.UnitDictionary == null)
         {
            m_valueDict.UnitDictionary = new UnitDictionary();
         }

         IUnitDictionary unitDict = m_valueDict.UnitDictionary;
         unitDict.Add(DataValueType.DmTime, DataUnit.MIN);
         unitDict.Add(DataValueType.DmCE, DataUnit.s);
         unitDict.Add(DataValueType.DmDbl, DataUnit.CM);
      }

      /// <summary>
      /// Attribute definitions shared by every instance in the process, built on first use by
      /// InitializeAttributeDefinitions.
      /// </summary>
      [NonSerialized]
      static AttributeDefinitions m_attDefs = null;

      private AttributeDefinitions InitializeAttributeDefinitions()
      {
         string resultCategoryName = "FindbyFormula";
        
         // After the first call every instance receives the same AttributeDefinitions object, so
         // the category name only matters when the cache is empty.
         if (m_attDefs != null)
         {
            return m_attDefs;
         }

         AttributeDefinitions attDefs = new AttributeDefinitions(resultCategoryName);
         m_attDefs = attDefs;
         return attDefs;
      }

      /// <summary>
      /// Abstract method from base class that implements ICloneable.Clone().
      /// </summary>
      protected override object VClone()
      {
         // Cloning goes through the IFormulaConfirmResults copy constructor. The base part copies
         // the peak list through its Clone, and this part copies the formula, score and, when
         // flagged, the database fields.
         return new FormulaConfirmResults(this);
      }
      #endregion

      #region Interface: IFormulaConfirmResults

      string IFormulaConfirmResults.BareString(string decoratedString)
      {
         // Delegates to FbfResult.UndecoratedString; no state of this object is used.
         return FbfResult.UndecoratedString(decoratedString);
      }

      IFormulaConfirmResults IFormulaConfirmResults.Clone()
      {
         // Routes through VClone, as ICloneable.Clone and the base ISpecialMsPeakResults.Clone
         // also do, so every clone entry point yields a FormulaConfirmResults.
         return VClone() as IFormulaConfirmResults;
      }

      double IFormulaConfirmResults.MatchScore
      {
         get { return m_matchScore; }
         set { m_matchScore = value; }
      }

      string IFormulaConfirmResults.TargetFormula
      {
         get { return m_targetFormula; }
         set { m_targetFormula = value; }
      }

      double IFormulaConfirmResults.TargetMass
      {
         get { return m_targetMass; }
         set { m_targetMass = value; }
      }

      /// <summary>
      /// Read-only. The flag becomes true only as a side effect of a database setter, or by copying
      /// or deserializing a flagged object.
      /// </summary>
      bool IFormulaConfirmResults.HasDbValues
      {
         get { return m_hasDbValues; }
      }

      double IFormulaConfirmResults.DbRT
      {
         get
         {
            return m_dbRT;
         }
         set
         {
            m_dbRT = value;
            // Setting any database value, even NaN or an empty string, marks the whole database
            // block as present, and it will then be serialized.
            m_hasDbValues = true;
         }
      }

      double IFormulaConfirmResults.DbMass
      {
         get
         {
            return m_dbMass;
         }
         set
         {
            m_dbMass = value;
            m_hasDbValues = true;
         }
      }

      string IFormulaConfirmResults.DbCompoundName
      {
         get
         {
            return m_dbCompoundName;
         }
         set
         {
            m_dbCompoundName = value;
            m_hasDbValues = true;
         }
      }

      string IFormulaConfirmResults.DbNotes
      {
         get
         {
            return m_dbNotes;
         }
         set
         {
            m_dbNotes = value;
            m_hasDbValues = true;
         }
      }

      string IFormulaConfirmResults.DbCasId
      {
         get
         {
            return m_dbCasId;
         }
         set
         {
            m_dbCasId = value;
            m_hasDbValues = true;
         }
      }

      string IFormulaConfirmResults.DbHmpId
      {
         get
         {
            return m_dbHmpId;
         }
         set
         {
            m_dbHmpId = value;
            m_hasDbValues = true;
         }
      }

      string IFormulaConfirmResults.DbKeggId
      {
         get
         {
            return m_dbKeggId;
         }
         set
         {
            m_dbKeggId = value;
            m_hasDbValues = true;
         }
      }

      string IFormulaConfirmResults.DbLipidId
      {
         get
         {
            return m_dbLipidId;
         }
         set
         {
            m_dbLipidId = value;
            m_hasDbValues = true;
         }
      }

      string IFormulaConfirmResults.DbMetlinId
      {
         get
         {
            return m_dbMetlinId;
         }
         set
         {
            m_dbMetlinId = value;
            m_hasDbValues = true;
         }
      }

      /// <summary>
      /// Returns NaN when there are no peaks. Otherwise it adds the abundance-weighted shift to a
      /// base mass: the lowest isotope mass computed from the target formula, or TargetMass when
      /// the formula is null or empty. For example, two charge-1 peaks with abundances 100 and 300
      /// and shifts 0.002 and 0.004 give (0.2 + 1.2) / 400 = 0.0035.
      /// </summary>
      double IFormulaConfirmResults.AverageObservedMass
      {
         get
         {
            double averageObserved = double.NaN;
            ICoreList<IMsPeakInfo> list = (this as ISpecialMsPeakResults).PeakInfo;
            if (list.Count > 0)
            {
               // Only peaks with a calculated m/z contribute, and each m/z difference is
               // multiplied by the charge state (1 when it is not positive). If no peak has a
               // calculated m/z the shift is 0/0, so the result is NaN.
               double meanDiff = this.WeightedMzShift(1);
               if (m_targetFormula != null && m_targetFormula != String.Empty)
               {
                  // The mass is computed from the formula string each time this property is read.
                  double lowestMass = Agilent.MassSpectrometry.DataAnalysis.MSCalculator.CalculateLowestIsotopeMass(m_targetFormula);
                  averageObserved = lowestMass + meanDiff;
               }
               else
               {
                  // With no formula, an unset TargetMass (NaN) makes the result NaN.
                  averageObserved = m_targetMass + meanDiff;
               }
            }
            return averageObserved;
         }
      }

      #endregion

      #region virtuals

      /// <summary>
      /// Returns true when a match score has been set.
      /// </summary>
      /// <returns></returns>
      protected override bool VContainIDResult()
      {
         // Only the match score counts as an identification, so a fresh object or one read from a
         // version 0 stream has NaN here and reports false.
         if (!double.IsNaN(m_matchScore))
         {
            return true;
         }
         return false;
      }
      #endregion

      #region Interface: IResultAttributeDefinitions

      string IResultAttributeDefinitions.AbbreviatedName(ResultAttribute attribute)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      ResultAttribute IResultAttributeDefinitions.AttributeFromAbbreviatedName(string name)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      ResultAttribute IResultAttributeDefinitions.AttributeFromDisplayName(string name)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      string IResultAttributeDefinitions.Category(ResultAttribute attribute)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      DataValueType IResultAttributeDefinitions.DataValueType(ResultAttribute attribute)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      string IResultAttributeDefinitions.Description(ResultAttribute attribute)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      string IResultAttributeDefinitions.DisplayName(ResultAttribute attribute, StringCasing casing)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      bool IResultAttributeDefinitions.IsSupported(ResultAttribute attribute)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      IResultAttributeDefinitions IResultAttributeDefinitions.NextLevel
      {
         get { throw new Exception("The method or operation is not implemented."); }
      }

      bool IResultAttributeDefinitions.SuitableForObjectLabel(ResultAttribute attribute)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      bool IResultAttributeDefinitions.SuitableForTable(ResultAttribute attribute)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      System.Collections.Generic.List<ResultAttribute> IResultAttributeDefinitions.SupportedAttributes
      {
         get { throw new Exception("The method or operation is not implemented."); }
      }

      Type IResultAttributeDefinitions.Type(ResultAttribute attribute)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      string IResultAttributeDefinitions.ResourceAssembly(ResultAttribute attribute, StringType stringType)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      #endregion

      #region Interface: ICloneable
      object System.ICloneable.Clone()
      {
         return VClone();
      }
      #endregion

      #region Interface: IResultAttributes
      void IResultAttributes.ClearAllValues()
      {
         throw new Exception("The method or operation is not implemented.");
      }

      void IResultAttributes.ClearValues(ResultAttribute attribute)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      bool IResultAttributes.HasValue(ResultAttribute attribute)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      object IResultAttributes.RoundedValue(ResultAttribute attribute)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      IUnitsAndPrecision IResultAttributes.UnitsAndPrecision(DataValueType dvType)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      object IResultAttributes.Value(ResultAttribute attribute)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      string IResultAttributes.ValueString(ResultAttribute attribute)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      System.Collections.Generic.List<ResultAttribute> IResultAttributes.ValuedAttributes
      {
         get { throw new Exception("The method or operation is not implemented."); }
      }
      #endregion
   }
}
