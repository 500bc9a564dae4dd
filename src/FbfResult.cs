/*
 * Holds one candidate identification for a feature as a list of measured peaks plus its scores,
 * target formula or mass, polarity, best flag and optional database details. The database details
 * live in a nested object that is created only when a database property is first set, so getters
 * can report "no database values" without side effects. Custom serialization writes only the
 * optional fields that hold values and records which ones in a bit mask that the reading
 * constructor uses. Copying goes through a copy constructor that makes new database info and calls
 * Clone on ion-species scores and peaks. Unit conversion only touches the database reference
 * retention time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;


namespace Agilent.MassSpectrometry.DataAnalysis
{
  [Serializable]
  public class FbfResult : List<IMsPeakInfo>, IFbfResult, ICloneable, IConvertibleValueContainer
  {
    /// <summary>
    /// Serialization version written to and checked against the stream; only 0 is accepted on read,
    /// and none of the constructors set it, so it stays at 0.
    /// </summary>
    private int m_version;
    private bool m_best;
    private int m_id;
    private IonPolarity m_ionPolarity;
    /// <summary>
    /// Null until a Db* setter runs through DbInfo, or a copy or deserialization supplies one;
    /// getters treat null as "no database values" and return null, NaN or -1.
    /// </summary>
    private FbfResultDbInfo m_dbInfo;
    /// <summary>
    /// Scores use NaN to mean "not computed", and NaN scores are left out of the serialized data.
    /// </summary>
    private double m_isotopeAbundanceScore;
    private double m_isotopeSpacingScore;
    private double m_massScore;
    private double m_matchScore;
    private double m_rtScore;
    private string m_targetFormula;
    private double m_targetMass;
    /// <summary>
    /// May be null or hold null entries; both BestIonSpeciesScores and the copy constructor handle
    /// either case.
    /// </summary>
    private IIonSpeciesScores[] m_ionSpeciesScores;

    /// <summary>
    /// Trims any run of '&lt;' and '&gt;' from both ends only, so inner brackets stay:
    /// "&lt;&lt;C6H12O6&gt;" becomes "C6H12O6", while "C6&lt;H&gt;12" is unchanged. Null yields an
    /// empty string, so callers can chain Replace without a null check.
    /// </summary>
    public static string UndecoratedString(string decoratedString)
    {
      if (null != decoratedString)
      {
        char[] CharsToRemove = { '<', '>' };
        return decoratedString.Trim (CharsToRemove);
      }
      return string.Empty;
    }

    private int Version
    {
      get
      {
        return m_version;
      }
    }

    /// <summary>
    /// Always writes version, best flag, ID and polarity, then writes each optional field only when
    /// it holds a value (not NaN, not null) and sets its bit in hasValues. The mask is written
    /// last, and the reading constructor uses it to decide which keys to fetch. Example: with only
    /// database info and a match score, hasValues = 1 | 16 = 17.
    /// </summary>
    protected void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
      // The prefix keeps these keys apart from any others stored in the same SerializationInfo.
      string pre = "FbfResult+";
      info.AddValue (pre + "m_version", m_version);
      info.AddValue (pre + "m_best", m_best);
      info.AddValue (pre + "m_id", m_id);
      info.AddValue (pre + "m_ionPolarity", m_ionPolarity);
      int hasValues = 0;
      if (null != m_dbInfo)
      {
        hasValues |= s_hasDbInfo;
        info.AddValue (pre + "m_dbInfo", m_dbInfo);
      }
      if (!Double.IsNaN (m_isotopeAbundanceScore))
      {
        hasValues |= s_hasAbundScore;
        info.AddValue (pre + "m_isotopeAbundanceScore", m_isotopeAbundanceScore);
      }
      if (!Double.IsNaN (m_isotopeSpacingScore))
      {
        hasValues |= s_hasSpacingScore;
        info.AddValue (pre + "m_isotopeSpacingScore", m_isotopeSpacingScore);
      }
      if (!Double.IsNaN (m_massScore))
      {
        hasValues |= s_hasMassScore;
        info.AddValue (pre + "m_massScore", m_massScore);
      }
      if (!Double.IsNaN (m_matchScore))
      {
        hasValues |= s_hasMatchScore;
        info.AddValue (pre + "m_matchScore", m_matchScore);
      }
      if (!Double.IsNaN (m_rtScore))
      {
        hasValues |= s_hasRtScore;
        info.AddValue (pre + "m_rtScore", m_rtScore);
      }
      if (null != m_targetFormula)
      {
        hasValues |= s_hasTgtFormula;
        info.AddValue (pre + "m_targetFormula", m_targetFormula);
      }
      if (!Double.IsNaN (m_targetMass))
      {
        hasValues |= s_hasTgtMass;
        info.AddValue (pre + "m_targetMass", m_targetMass);
      }
      if (null != m_ionSpeciesScores)
      {
        hasValues |= s_hasIonSpeciesScores;
        info.AddValue (pre + "m_ionSpeciesScores", m_ionSpeciesScores);
      }
      info.AddValue (pre + "hasValues", hasValues);
    }

    /// <summary>
    /// Presence bits for the optional fields in the serialized hasValues mask. Each is a distinct
    /// power of two so they can be combined and tested independently, and their values must not
    /// change or previously written data will read back wrongly.
    /// </summary>
    readonly private int s_hasDbInfo = 1;
    readonly private int s_hasAbundScore = 2;
    readonly private int s_hasSpacingScore = 4;
    readonly private int s_hasMassScore = 8;
    readonly private int s_hasMatchScore = 16;
    readonly private int s_hasRtScore = 32;
    readonly private int s_hasTgtFormula = 64;
    readonly private int s_hasTgtMass = 128;
    readonly private int s_hasIonSpeciesScores = 256;

    /// <summary>
    /// Fields whose bit is clear are never read and keep the values set by Initialize (NaN for
    /// doubles, null for references).
    /// </summary>
    protected FbfResult(System.Runtime.Serialization.SerializationInfo info,
      System.Runtime.Serialization.StreamingContext context)
      : base()
    {
      Initialize();
      try
      {
        string pre = "FbfResult+";

        int value = 0;
        // A missing version key leaves value at 0, which is the only version accepted; any other
        // stored value aborts with SerializationException.
        try
        {
          value = info.GetInt32 (pre + "m_version");
        }
        catch {
          // ignore this exception and use the default 0 version.
        }
        if ((int) value != 0)
          throw new System.Runtime.Serialization.SerializationException ("Unrecognized m_version for FbfREsult deserialization: " + value);

        m_best = info.GetBoolean (pre + "m_best");
        m_id = info.GetInt32 (pre + "m_id");
        m_ionPolarity = (IonPolarity) info.GetValue (pre + "m_ionPolarity", typeof (IonPolarity));
        // The mask is read before the optional fields because each bit test below fetches only
        // keys GetObjectData actually wrote; asking for an absent key would throw.
        int hasValues = info.GetInt32 (pre + "hasValues");
        if (0 < (hasValues & s_hasDbInfo))
        {
          m_dbInfo = (FbfResultDbInfo) info.GetValue (pre + "m_dbInfo", typeof (FbfResultDbInfo));
        }
        if (0 < (hasValues & s_hasAbundScore))
        {
          m_isotopeAbundanceScore = info.GetDouble (pre + "m_isotopeAbundanceScore");
        }
        if (0 < (hasValues & s_hasSpacingScore))
        {
          m_isotopeSpacingScore = info.GetDouble (pre + "m_isotopeSpacingScore");
        }
        if (0 < (hasValues & s_hasMassScore))
        {
          m_massScore = info.GetDouble (pre + "m_massScore");
        }
        if (0 < (hasValues & s_hasMatchScore))
        {
          m_matchScore = info.GetDouble (pre + "m_matchScore");
        }
        if (0 < (hasValues & s_hasRtScore))
        {
          m_rtScore = info.GetDouble (pre + "m_rtScore");
        }
        if (0 < (hasValues & s_hasTgtFormula))
        {
          m_targetFormula = info.GetString (pre + "m_targetFormula");
        }
        if (0 < (hasValues & s_hasTgtMass))
        {
          m_targetMass = info.GetDouble (pre + "m_targetMass");
        }
        if (0 < (hasValues & s_hasIonSpeciesScores))
        {
          m_ionSpeciesScores = (IIonSpeciesScores[]) info.GetValue (pre + "m_ionSpeciesScores", typeof (IIonSpeciesScores[]));
        }
      }
      catch {
        throw;
      }
    }

    /// <summary>
    /// Starts with no peaks, not marked best, ID 0, polarity Both, every score and the target mass
    /// NaN, and no database info.
    /// </summary>
    public FbfResult()
      : base()
    {
      Initialize();
    }

    /// <summary>
    /// Database info is copied into a new FbfResultDbInfo, while ion-species scores and peaks are
    /// copied through their own Clone methods. The formula string is shared, which is harmless
    /// because strings are immutable.
    /// </summary>
    public FbfResult(FbfResult src)
      : base()
    {
      m_best = src.m_best;
      m_dbInfo = null;
      if (null != src.m_dbInfo)
      {
        m_dbInfo = new FbfResultDbInfo (src.m_dbInfo);
      }
      m_id = src.m_id;
      m_ionPolarity = src.m_ionPolarity;
      m_isotopeAbundanceScore = src.m_isotopeAbundanceScore;
      m_isotopeSpacingScore = src.m_isotopeSpacingScore;
      m_massScore = src.m_massScore;
      m_matchScore = src.m_matchScore;
      m_rtScore = src.m_rtScore;
      m_targetFormula = src.m_targetFormula;
      m_targetMass = src.m_targetMass;
      m_ionSpeciesScores = null;
      if (null != src.m_ionSpeciesScores)
      {
        // Null slots stay null so indexes in the copy line up with the source array.
        m_ionSpeciesScores = new IonSpeciesScores[src.m_ionSpeciesScores.Length];
        for (int num = 0; num < m_ionSpeciesScores.Length; num++)
        {
          if (null != src.m_ionSpeciesScores[num])
          {
            m_ionSpeciesScores[num] = src.m_ionSpeciesScores[num].Clone();
          }
          else
          {
            m_ionSpeciesScores[num] = null;
          }
        }
      }
      // Null peaks are dropped rather than copied, so the copy can hold fewer peaks than the
      // source.
      base.AddRange (src.Where (peak => null != peak).Select (peak => peak.Clone()));
    }

    /// <summary>
    /// Defines the "empty" state used by the default and deserialization constructors: NaN for
    /// scores and mass, null for references, Both for polarity.
    /// </summary>
    private void Initialize()
    {
      m_best = false;
      m_dbInfo = null;
      m_id = 0;
      m_ionPolarity = IonPolarity.Both;
      m_isotopeAbundanceScore = Double.NaN;
      m_isotopeSpacingScore = Double.NaN;
      m_massScore = Double.NaN;
      m_matchScore = Double.NaN;
      m_rtScore = Double.NaN;
      m_targetFormula = null;
      m_targetMass = Double.NaN;
      m_ionSpeciesScores = null;
    }
    
    /// <summary>
    /// Falls back to minutes when there is no database info, which is the unit a new
    /// FbfResultDbInfo starts with.
    /// </summary>
    DataUnit IFbfResult.AcqTimeUnit
    {
      get
      {
        if (null == m_dbInfo)
        {
          return DataUnit.Minutes;
        }
        return m_dbInfo.AcqTimeDataUnit;
      }
    }

    /// <summary>
    /// Averages (observed m/z minus calculated m/z) times charge over the peaks that have a
    /// calculated m/z, each weighted by abundance raised to power; power 0 gives a plain mean. A
    /// charge state of zero or below counts as 1. Example with power 1: peaks (shift 0.002, charge
    /// 1, abundance 100) and (shift 0.001, charge 2, abundance 300) give (100*0.002 +
    /// 300*0.002)/400 = 0.002. An empty list returns NaN, and if no peak has a calculated m/z both
    /// sums stay 0 and 0/0 is also NaN.
    /// </summary>
    private double WeightedMzShift(int power)
    {
      if (0 == Count)
        return Double.NaN;
      double wtd = 0, denom = 0;
      foreach (IMsPeakInfo info in this)
      {
        double charge = 1;
        if (0 < info.ChargeState)
          charge = info.ChargeState;
        if (!Double.IsNaN (info.CalculatedMz))
        {
          // Multiplying by charge turns the m/z difference into a mass difference before
          // weighting.
          double shift = info.Mz - info.CalculatedMz, wt = info.Abundance;
          charge = charge * shift;
          double w = 1.0;
          // Builds abundance^power by repeated multiplication; any power below 1 leaves the weight
          // at 1.
          for (int i = 1; i <= power; i++)
          {
            w *= wt;
          }
          wtd += w * charge;
          denom += w;
        }
      }
      double retVal = wtd / denom;
      return retVal;
    }

    /// <summary>
    /// Adds the abundance-weighted mass shift to a reference mass. The reference is the
    /// lowest-isotope mass of the bare target formula when a formula is set, and m_targetMass
    /// otherwise. Example: a formula mass of 180.0634 and a shift of 0.002 give 180.0654. With no
    /// peaks the result is NaN, and a NaN target mass carries through to the result.
    /// </summary>
    double IFbfResult.AverageObservedMass
    {
      get
      {
        double retVal = Double.NaN;
        if (0 < Count)
        {
          double massShift = WeightedMzShift (1);
          if (null != m_targetFormula && String.Empty != m_targetFormula)
          {
            string formula = ((IFbfResult) this).BareFormula;
            double monoIsotopicFormulaMass = MSCalculator.CalculateLowestIsotopeMass (formula);
            retVal = monoIsotopicFormulaMass + massShift;
          }
          else
          {
            retVal = m_targetMass + massShift;
          }
        }
        return retVal;
      }
    }

    /// <summary>
    /// Removes the enclosing angle brackets and every space, so "&lt;C6 H12 O6&gt;" yields
    /// "C6H12O6"; a null formula yields an empty string.
    /// </summary>
    string IFbfResult.BareFormula
    {
      get
      {
        return UndecoratedString (m_targetFormula).Replace (" ", "");
      }
    }

    /// <summary>
    /// Returns the compound name with its enclosing angle brackets trimmed, or an empty string
    /// rather than null when there is no database info.
    /// </summary>
    string IFbfResult.BareCompoundName
    {
      get
      {
        if (null != m_dbInfo)
        {
          return UndecoratedString (m_dbInfo.CompoundName);
        }
        return string.Empty;
      }
    }

    bool IFbfResult.Best
    {
      get
      {
        return m_best;
      }
      set
      {
        m_best = value;
      }
    }

    /// <summary>
    /// Picks the entry with the highest AbundWtdMsScore and skips null entries and NaN scores. The
    /// strict comparison keeps the first of several equal scores. Returns null when the array is
    /// null or no entry qualifies.
    /// </summary>
    IIonSpeciesScores IFbfResult.BestIonSpeciesScores
    {
      get
      {
        IIonSpeciesScores retVal = null;
        if (null != m_ionSpeciesScores)
        {
          double bestScore = double.MinValue;
          for (int i = 0; i < m_ionSpeciesScores.Length; i++)
          {
            IIonSpeciesScores test = m_ionSpeciesScores[i];
            if (null != test && !double.IsNaN (test.AbundWtdMsScore) && test.AbundWtdMsScore > bestScore)
            {
              retVal = test;
              bestScore = retVal.AbundWtdMsScore;
            }
          }
        }
        return retVal;
      }
    }

    /// <summary>
    /// Both clone entry points use the copy constructor, so they produce the same kind of copy.
    /// </summary>
    IFbfResult IFbfResult.Clone()
    {
      return new FbfResult (this);
    }

    /// <summary>
    /// Like every Db* property, the getter returns null without creating database info, while the
    /// setter goes through DbInfo and creates it on first use. Assigning any Db* value, even null,
    /// therefore makes HasDbValues true.
    /// </summary>
    string IFbfResult.DbCasId
    {
      get
      {
        if (null != m_dbInfo)
        {
          return m_dbInfo.CasId;
        }
        return null;
      }
      set
      {
        DbInfo.CasId = value;
      }
    }

    string IFbfResult.DbCompoundName
    {
      get
      {
        if (null != m_dbInfo)
        {
          return m_dbInfo.CompoundName;
        }
        return null;
      }
      set
      {
        DbInfo.CompoundName = value;
      }
    }

    string IFbfResult.DbDigestEnzyme
    {
      get
      {
        if (null != m_dbInfo)
        {
          return m_dbInfo.DigestEnzyme;
        }
        return null;
      }
      set
      {
        DbInfo.DigestEnzyme = value;
      }
    }

    string IFbfResult.DbHmpId
    {
      get
      {
        if (null != m_dbInfo)
        {
          return m_dbInfo.HmpId;
        }
        return null;
      }
      set
      {
        DbInfo.HmpId = value;
      }
    }

    string IFbfResult.DbKeggId
    {
      get
      {
        if (null != m_dbInfo)
        {
          return m_dbInfo.KeggId;
        }
        return null;
      }
      set
      {
        DbInfo.KeggId = value;
      }
    }

    string IFbfResult.DbLinks
    {
      get
      {
        if (null != m_dbInfo)
        {
          return m_dbInfo.Links;
        }
        return null;
      }
      set
      {
        DbInfo.Links = value;
      }
    }

    string IFbfResult.DbLocation
    {
      get
      {
        if (null != m_dbInfo)
        {
          return m_dbInfo.Location;
        }
        return null;
      }
      set
      {
        DbInfo.Location = value;
      }
    }

    string IFbfResult.DbLipidId
    {
      get
      {
        if (null != m_dbInfo)
        {
          return m_dbInfo.LipidId;
        }
        return null;
      }
      set
      {
        DbInfo.LipidId = value;
      }
    }

    /// <summary>
    /// NaN rather than zero signals missing database info, matching the NaN defaults in
    /// FbfResultDbInfo.
    /// </summary>
    double IFbfResult.DbMass
    {
      get
      {
        if (null != m_dbInfo)
        {
          return m_dbInfo.Mass;
        }
        return Double.NaN;
      }
      set
      {
        DbInfo.Mass = value;
      }
    }

    /// <summary>
    /// -1 means no compound id, the same default a new FbfResultDbInfo uses.
    /// </summary>
    int IFbfResult.DbCompoundId
    {
      get
      {
        if (null != m_dbInfo)
        {
          return m_dbInfo.CompoundId;
        }
        return -1;
      }
      set
      {
        DbInfo.CompoundId = value;
      }
    }

    string IFbfResult.DbMetlinId
    {
      get
      {
        if (null != m_dbInfo)
        {
          return m_dbInfo.MetlinId;
        }
        return null;
      }
      set
      {
        DbInfo.MetlinId = value;
      }
    }

    string IFbfResult.DbModifications
    {
      get
      {
        if (null != m_dbInfo)
        {
          return m_dbInfo.Modifications;
        }
        return null;
      }
      set
      {
        DbInfo.Modifications = value;
      }
    }

    string IFbfResult.DbNotes
    {
      get
      {
        if (null != m_dbInfo)
        {
          return m_dbInfo.Notes;
        }
        return null;
      }
      set
      {
        DbInfo.Notes = value;
      }
    }

    string IFbfResult.DbPredictedModifications
    {
      get
      {
        if (null != m_dbInfo)
        {
          return m_dbInfo.PredictedModifications;
        }
        return null;
      }
      set
      {
        DbInfo.PredictedModifications = value;
      }
    }

    double IFbfResult.DbRT
    {
      get
      {
        if (null != m_dbInfo)
        {
          return m_dbInfo.Rt;
        }
        return Double.NaN;
      }
      set
      {
        DbInfo.Rt = value;
      }
    }

    string IFbfResult.DbSequence
    {
      get
      {
        if (null != m_dbInfo)
        {
          return m_dbInfo.Sequence;
        }
        return null;
      }
      set
      {
        DbInfo.Sequence = value;
      }
    }

    string IFbfResult.DbSequenceName
    {
      get
      {
        if (null != m_dbInfo)
        {
          return m_dbInfo.SequenceName;
        }
        return null;
      }
      set
      {
        DbInfo.SequenceName = value;
      }
    }

    string IFbfResult.DbSequenceType
    {
      get
      {
        if (null != m_dbInfo)
        {
          return m_dbInfo.SequenceType;
        }
        return null;
      }
      set
      {
        DbInfo.SequenceType = value;
      }
    }

    string IFbfResult.DbStructure
    {
      get
      {
        if (null != m_dbInfo)
        {
          return m_dbInfo.Structure;
        }
        return null;
      }
      set
      {
        DbInfo.Structure = value;
      }
    }

    string IFbfResult.DbSwissProtId
    {
      get
      {
        if (null != m_dbInfo)
        {
          return m_dbInfo.SwissProtId;
        }
        return null;
      }
      set
      {
        DbInfo.SwissProtId = value;
      }
    }

    /// <summary>
    /// True as soon as database info exists, even if every field in it is still empty.
    /// </summary>
    bool IFbfResult.HasDbValues
    {
      get
      {
        return null != m_dbInfo;
      }
    }

    int IFbfResult.ID
    {
      get
      {
        return m_id;
      }
      set
      {
        m_id = value;
      }
    }

    IonPolarity IFbfResult.IonPolarity
    {
      get
      {
        return m_ionPolarity;
      }
      set
      {
        m_ionPolarity = value;
      }
    }

    /// <summary>
    /// Returns and stores the array reference itself, so changes made through either side are
    /// shared.
    /// </summary>
    IIonSpeciesScores[] IFbfResult.IonSpeciesScores
    {
      get
      {
        return m_ionSpeciesScores;
      }
      set
      {
        m_ionSpeciesScores = value;
      }
    }

    double IFbfResult.IsotopeAbundanceScore
    {
      get
      {
        return m_isotopeAbundanceScore;
      }
      set
      {
        m_isotopeAbundanceScore = value;
      }
    }

    double IFbfResult.IsotopeSpacingScore
    {
      get
      {
        return m_isotopeSpacingScore;
      }
      set
      {
        m_isotopeSpacingScore = value;
      }
    }

    double IFbfResult.MassScore
    {
      get
      {
        return m_massScore;
      }
      set
      {
        m_massScore = value;
      }
    }

    double IFbfResult.MatchScore
    {
      get
      {
        return m_matchScore;
      }
      set
      {
        m_matchScore = value;
      }
    }

    /// <summary>
    /// Reports "Y" only when database info exists and its retention time is a number.
    /// </summary>
    string IFbfResult.ReferenceRetentionTimeAvailable
    {
      get
      {
        if (null != m_dbInfo && !Double.IsNaN (m_dbInfo.Rt))
        {
          return "Y";
        }
        return "N";
      }
    }

    double IFbfResult.RetentionTimeScore
    {
      get
      {
        return m_rtScore;
      }
      set
      {
        m_rtScore = value;
      }
    }

    string IFbfResult.TargetFormula
    {
      get
      {
        return m_targetFormula;
      }
      set
      {
        m_targetFormula = value;
      }
    }

    double IFbfResult.TargetMass
    {
      get
      {
        return m_targetMass;
      }
      set
      {
        m_targetMass = value;
      }
    }

    /// <summary>
    /// Null-conditional access yields NaN without creating database info; only the setter creates
    /// it.
    /// </summary>
    double IFbfResult.DbTargetSequenceMass
    {
      get
      {
        return m_dbInfo?.SequenceMass ?? Double.NaN;
      }
      set
      {
        DbInfo.SequenceMass = value;
      }
    }

    double IFbfResult.DbSequenceMatchScore
    {
      get
      {
        return m_dbInfo?.SequenceMatchScore ?? Double.NaN;
      }
      set
      {
        DbInfo.SequenceMatchScore = value;
      }
    }

    #region ICloneable Members

    object ICloneable.Clone()
    {
      return new FbfResult (this);
    }

    #endregion

    /// <summary>
    /// Gets a database information utility subobject. Contents can be null.
    /// </summary>
    private FbfResultDbInfo DbInfo
    {
      // Getters elsewhere read m_dbInfo directly so that reading never creates database info as a
      // side effect; only setters come through here.
      get
      {
        if (null == m_dbInfo)
        {
          m_dbInfo = new FbfResultDbInfo();
        }
        return m_dbInfo;
      }
    }

    #region IConvertibleValueContainer

    /// <summary>
    /// Only the database reference retention time is converted; with no database info nothing
    /// changes and the result is false.
    /// </summary>
    bool IConvertibleValueContainer.ConvertUnits (IPSetUnits units, IUnitsConverter converter)
    {
      return (null != m_dbInfo) && ((IConvertibleValueContainer) m_dbInfo).ConvertUnits (units, converter);
    }

    bool IConvertibleValueContainer.UpdatePrecision()
    {
      return (null != m_dbInfo) && ((IConvertibleValueContainer) m_dbInfo).UpdatePrecision();
    }

    #endregion IConvertibleValueContainer

    /// <summary>
    /// A utility class to group database information subfields, and cope with serialization
    /// renaming efforts.
    /// </summary>
    [Serializable]
    private class FbfResultDbInfo : IConvertibleValueContainer
    {
      /// <summary>
      /// The unit Rt is currently expressed in; ConvertUnits updates the two together.
      /// </summary>
      private DataUnit m_acqTimeDataUnit;

      ///<summary>CAS Reference Number, usually of form ###-##-#</summary>
      public string CasId;
      ///<summary>Name of the compound</summary>
      public string CompoundName;
      ///<summary>An enzyme name for digestion of a sequence</summary>
      public string DigestEnzyme;
      ///<summary>HMPID for Lipids</summary>
      public string HmpId;
      ///<summary>Kegg ID for compound</summary>
      public string KeggId;
      ///<summary>The web links for the compound</summary>
      public string Links;
      ///<summary>LipidID for Lipids</summary>
      public string LipidId;
      ///<summary>Database Location</summary>
      public string Location;
      ///<summary>Mass of compound in Daltons</summary>
      public double Mass;
      ///<summary>Metlin ID for compound. Integer as string</summary>
      public string MetlinId;
      ///<summary>The known modification(s) for this sample. Hyphen-separated list of Pos or Neg, then a semicolon, then a sum formula change.</summary>
      public string Modifications;
      ///<summary>An unstructured text field for any desired notes</summary>
      public string Notes;
      ///<summary>Modification(s) for the sample predicted by SpecFindMSCF. Same format as Modifications field.</summary>
      public string PredictedModifications;
      ///<summary>Retention time for compound</summary>
      public double Rt;
      ///<summary>Full Modifications sequence for the target if it is a protein sample</summary>
      public string Sequence;
      ///<summary>Name of the protein used to obtain the sequence in the FASTA protein database</summary>
      public string SequenceName;
      ///<summary>Normally "IG" for FASTA protein database records</summary>
      public string SequenceType;
      ///<summary>Chemical structure in InChI standard format</summary>
      public string Structure;
      ///<summary>Is the protein in the Swiss Protein database? If so, the Swiss Protein ID can be used to link to the Swiss Protein website.</summary>
      public string SwissProtId;
      ///<summary>The compound id of the hit in the database</summary>
      public int CompoundId;
      ///<summary>
      ///Mass of <see cref="Sequence" /> in Daltons
      ///</summary>
      [OptionalField (VersionAdded = 2)]
      public double SequenceMass;
      /// <summary>
      /// Normalized match score of <see cref="Sequence"/> for the determined peptides (0 to 100 scaling)
      /// </summary>
      [OptionalField (VersionAdded = 2)]
      public double SequenceMatchScore;

      private int Version
      {
        get
        {
          return m_version;
        }
      }

      private int m_version = 1;

      /// <summary>
      /// Initializes a new instance of the <see cref="FbfResultDbInfo"/> class.
      /// </summary>
      public FbfResultDbInfo()
      {
        // NaN marks absent numeric values and -1 an absent compound id; FbfResult's getters pass
        // these through unchanged.
        CasId = null;
        CompoundName = null;
        DigestEnzyme = null;
        HmpId = null;
        KeggId = null;
        Links = null;
        LipidId = null;
        Location = null;
        Mass = Double.NaN;
        MetlinId = null;
        Modifications = null;
        Notes = null;
        PredictedModifications = null;
        Rt = Double.NaN;
        Sequence = null;
        SequenceName = null;
        SequenceType = null;
        Structure = null;
        SwissProtId = null;
        CompoundId = -1;
        m_acqTimeDataUnit = DataUnit.Minutes;
        SequenceMass = Double.NaN;
        SequenceMatchScore = Double.NaN;
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="FbfResultDbInfo"/> class.
      /// </summary>
      public FbfResultDbInfo (FbfResultDbInfo src)
      {
        // The retention-time unit is copied along with Rt so the copied value keeps its meaning.
        CasId = src.CasId;
        CompoundName = src.CompoundName;
        HmpId = src.HmpId;
        KeggId = src.KeggId;
        LipidId = src.LipidId;
        Mass = src.Mass;
        MetlinId = src.MetlinId;
        Notes = src.Notes;
        Rt = src.Rt;
        CompoundId = src.CompoundId;
        Structure = src.Structure;
        SwissProtId = src.SwissProtId;
        m_acqTimeDataUnit = src.m_acqTimeDataUnit;
        DigestEnzyme = src.DigestEnzyme;
        Links = src.Links;
        Location = src.Location;
        Modifications = src.Modifications;
        PredictedModifications = src.PredictedModifications;
        Sequence = src.Sequence;
        SequenceName = src.SequenceName;
        SequenceType = src.SequenceType;
        SequenceMass = src.SequenceMass;
        SequenceMatchScore = src.SequenceMatchScore;
      }

      public DataUnit AcqTimeDataUnit
      {
        get
        {
          return m_acqTimeDataUnit;
        }
      }

      #region IConvertibleValueContainer

      /// <summary>
      /// Converts Rt into the chromatogram x-axis unit of the given units set and then records that
      /// unit, returning true only when a conversion happened. A NaN Rt or an unchanged unit leaves
      /// everything as it is and returns false. Rt must be converted before m_acqTimeDataUnit is
      /// overwritten, because the converter needs the old unit.
      /// </summary>
      bool IConvertibleValueContainer.ConvertUnits (IPSetUnits units, IUnitsConverter converter)
      {
        try
        {
          if (!Double.IsNaN (this.Rt))
          {
            DataUnit newUnits = units.ChromXValueUnitType;
            if (m_acqTimeDataUnit != newUnits)
            {
              Rt = converter.Interpolate (m_acqTimeDataUnit, newUnits, this.Rt);
              m_acqTimeDataUnit = newUnits;
              return true;
            }
          }
          return false;
        }
        catch (Exception)
        {
          // Breakpoint.  Always rethrow
          throw;
        }
      }

      /// <summary>
      /// Database info holds no precision-dependent values, so there is nothing to update.
      /// </summary>
      bool IConvertibleValueContainer.UpdatePrecision()
      {
        return false;
      }

      #endregion IConvertibleValueContainer
    }
  }
}
