/*
 * Keeps the candidate results for one feature, giving each added result a fresh numeric ID and
 * tracking which result is flagged best. Changing the delay time shifts every stored database
 * reference retention time from the old delay to the new one. Unit conversion and precision
 * updates are passed to each result. The list also carries fragment-ion confirmation data, a
 * coelution score and query-history flags. Serialization stores the ID counter, delay time and
 * fragment list under prefixed keys with version 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Agilent.MassSpectrometry.DataAnalysis;
using Agilent.MassSpectrometry;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  [Serializable]
  public class FbfResultList : CoreList<IFbfResult>, IFbfResultList, ICloneable, IResult, IConvertibleValueContainer, IDelayTimeContainer
  {
    #region IFbfResultList

    /// <summary>
    /// Returns the first result flagged Best, or null; SetAsBest leaves at most one result flagged.
    /// </summary>
    IFbfResult IFbfResultList.BestHit
    {
      get
      {
        foreach (IFbfResult fcr in this)
        {
          if (fcr.Best)
          {
            return fcr;
          }
        }
        return null;
      }
    }

    /// <summary>
    /// Falls back to the first result when none is flagged, so it returns null only for an empty
    /// list.
    /// </summary>
    IFbfResult IFbfResultList.BestOrFirstHit
    {
      get
      {
        IFbfResult retVal = ((IFbfResultList) this).BestHit;
        if (null == retVal && 0 < ((ICollection<IFbfResult>) this).Count)
        {
          retVal = this[0];
        }
        return retVal;
      }
    }

    /// <summary>
    /// Linear search that returns the first result with a matching ID, or null.
    /// </summary>
    IFbfResult IFbfResultList.GetById(int id)
    {
      foreach (IFbfResult fcr in this)
      {
        if (fcr.ID == id)
        {
          return fcr;
        }
      }
      return null;
    }

    /// <summary>
    /// Finds the first result with the given ID, then sets Best on it and clears it on every other
    /// result. An unknown ID therefore clears every flag. The two passes ensure no flag changes
    /// until the target index is known.
    /// </summary>
    void IFbfResultList.SetAsBest(int id)
    {
      int bestIndex = -1;
      IList<IFbfResult> l = this;
      for (int i = 0; i < l.Count; i++)
      {
        if (l[i].ID == id)
        {
          bestIndex = i;
          break;
        }
      }
      for (int i = 0; i < l.Count; i++)
      {
        if (i  == bestIndex)
        {
          l[i].Best = true;
        }
        else
        {
          l[i].Best = false;
        }
      }
    }

    #endregion

    // Methods
    public FbfResultList()
    {
      // The counter starts at 0, so the first ID VAddingItem hands out is 1.
      m_lastId = 0;
      m_delayTime = 0.0;
    }

    /// <summary>
    /// Wraps one formula-confirmation result as a single-result list whose only entry is marked
    /// best. Database fields are copied only when the source has them, so HasDbValues stays false
    /// otherwise; each peak is copied into a new MsPeakInfo.
    /// </summary>
    public FbfResultList(IFormulaConfirmResults fcResults)
    {
      m_lastId = 0;
      m_delayTime = 0.0;
      IFbfResult fbfResult = new FbfResult();
      fbfResult.Best = true;
      if (fcResults.HasDbValues)
      {
        fbfResult.DbCasId = fcResults.DbCasId;
        fbfResult.DbCompoundName = fcResults.DbCompoundName;
        fbfResult.DbHmpId = fcResults.DbHmpId;
        fbfResult.DbKeggId = fcResults.DbKeggId;
        fbfResult.DbLipidId = fcResults.DbLipidId;
        fbfResult.DbMass = fcResults.DbMass;
        fbfResult.DbMetlinId = fcResults.DbMetlinId;
        fbfResult.DbNotes = fcResults.DbNotes;
        fbfResult.DbRT = fcResults.DbRT;
      }
      fbfResult.MatchScore = fcResults.MatchScore;
      fbfResult.TargetFormula = fcResults.TargetFormula;
      fbfResult.TargetMass = fcResults.TargetMass;
      foreach (IMsPeakInfo mpk in fcResults.PeakInfo)
      {
        fbfResult.Add (new MsPeakInfo (mpk));
      }
      this.Add (fbfResult);
    }

    /// <summary>
    /// Copies the ID counter, delay time, flags and coelution score from the source, and clones
    /// each fragment-ion entry while keeping null slots null. The source must be an FbfResultList,
    /// because its fields are read through srcFrl.
    /// </summary>
    public FbfResultList(IFbfResultList src)
      : base (src as CoreList<IFbfResult>)
    {
      FbfResultList srcFrl = src as FbfResultList;
      this.m_lastId = srcFrl.m_lastId;
      this.m_delayTime = srcFrl.m_delayTime;
      FbfResultList fbfResultList = src as FbfResultList;
      if (null != fbfResultList && null != fbfResultList.m_fragmentIonInfoList) 
      {
        this.m_fragmentIonInfoList = new FragmentIonInfo[fbfResultList.m_fragmentIonInfoList.Length];
        for (int num = 0; num < this.m_fragmentIonInfoList.Length; num++)
        {
          if (null != fbfResultList.m_fragmentIonInfoList[num])
          {
            this.m_fragmentIonInfoList[num] = fbfResultList.m_fragmentIonInfoList[num].Clone() as IFragmentIonInfo;
          }
          else
          {
            this.m_fragmentIonInfoList[num] = null;
          }
        }
      }
      this.m_bFragConfirmed = srcFrl.m_bFragConfirmed;
      this.m_coelutionScore = srcFrl.m_coelutionScore;
      this.m_bFbFFoundHit = srcFrl.m_bFbFFoundHit;
      this.m_bMoleculeInfoExist = srcFrl.m_bMoleculeInfoExist;
    }

    /// <summary>
    /// Gives each added item the next ID and overwrites any ID it already had. When the counter
    /// reaches int.MaxValue it restarts, so the next ID is 1 instead of overflowing.
    /// </summary>
    protected override bool VAddingItem(IFbfResult item)
    {
      if (m_lastId == int.MaxValue)
      {
        m_lastId = 0;
      }
      item.ID = ++m_lastId;
      return true;
    }

    protected override object VMakeClone()
    {
      return new FbfResultList (this);
    }

    /// <summary>
    /// Serialization version of this class.
    /// </summary>
    int Version
    {
      get
      {
        return m_version;
      }
    }

    /// <summary>
    /// Base list data is written first, then the version, ID counter and delay time. The fragment
    /// list is written only when set, and the reading constructor accepts a stream that lacks it.
    /// </summary>
    protected override void VGetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
      base.VGetObjectData (info, context);

      string pre = "FbfResultList+";
      info.AddValue (pre + "m_version", m_version);
      info.AddValue (pre + "m_lastId", m_lastId);
      info.AddValue (pre + "m_delayTime", m_delayTime);
      if (null != m_fragmentIonInfoList)
      {
        // If nobody uses this, go ahed and don't write it.
        info.AddValue (pre + "m_fragmentIonInfo", m_fragmentIonInfoList);
      }
    }

    /// <summary>
    /// Version 1 is the only value the deserialization constructor accepts.
    /// </summary>
    private int m_version = 1;

    /// <summary>
    /// Stays NaN until a coelution score is assigned.
    /// </summary>
    private double m_coelutionScore = double.NaN;

    /// <summary>
    /// The last ID handed out by VAddingItem. It is stored with the list so that items added after
    /// deserialization keep getting IDs not already in use.
    /// </summary>
    private int m_lastId;

    protected FbfResultList(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
      try 
      {
        string pre = "FbfResultList+";

        // Starts at -1, so a stream with no version key fails the check below instead of being
        // accepted.
        int value = -1;
        try 
        {
          value = info.GetInt32 (pre + "m_version");
        }
        catch {
          // ignore this exception and use the default 0 version.
        }
        
        if ((int)value != 1)
          throw new System.Runtime.Serialization.SerializationException ("Unrecognized m_version for FbfREsultList deserialization: " + value);

        m_lastId = info.GetInt32 (pre + "m_lastId");
        m_delayTime = info.GetDouble (pre + "m_delayTime");
        // The fragment list is optional in the stream; if it is absent or cannot be read, the
        // field stays null.
        try 
        {
          m_fragmentIonInfoList = (IFragmentIonInfo[]) info.GetValue (pre + "m_fragmentIonInfo", typeof (IFragmentIonInfo[]));
        }
        catch {
          // ignore this exception and leave it uninitialized
        }
      }
      catch {
        throw;
      }
		}

    #region IResult Members

    void IResult.ClearCompoundResultAttributes(ICompound cpd)
    {
    }

    bool IResult.ContainIDResult()
    {
      return true;
    }

    void IResult.SynchronizeCompoundResultAttributes(ICompound cpd)
    {
    }

    /// <summary>
    /// Non-short-circuit |= makes every result convert even after one reports a change; the result
    /// is true if any result changed.
    /// </summary>
    bool IConvertibleValueContainer.ConvertUnits (IPSetUnits units, IUnitsConverter converter)
    {
      bool retVal = false;
      foreach (IFbfResult result in this)
      {
        retVal |= (result as IConvertibleValueContainer).ConvertUnits (units, converter);
      }
      return retVal;
    }

    bool IConvertibleValueContainer.UpdatePrecision()
    {
      bool retVal = false;
      foreach (IFbfResult result in this)
      {
        retVal |= (result as IConvertibleValueContainer).UpdatePrecision();
      }
      return retVal;
    }
    /// <summary>
    /// The delay the stored reference retention times currently reflect.
    /// </summary>
    double m_delayTime;

    #endregion

    #region IDelayTimeContainer Members

    /// <summary>
    /// Delay time (min).
    /// </summary>
    public double DelayTime
    {
      get
      {
        return m_delayTime;
      }
      // Shifts the existing reference retention times to the new delay before storing it, then
      // marks the list changed even when no value moved.
      set
      {
        ((IDelayTimeContainer) this).AdjustToDelay (value);
        base.MarkAsChanged();
      }
    }

    /// <summary>
    /// Returns false without doing anything when the delay is unchanged, and for an empty list only
    /// records the new delay. Otherwise DelayCalculator shifts each result's numeric reference RT
    /// from the old delay to the new one, using the first result's time unit for every result.
    /// DelayTime must still hold the old delay during the loop, which is why m_delayTime is updated
    /// only afterwards.
    /// </summary>
    bool IDelayTimeContainer.AdjustToDelay (double newDelay)
    {
      if (m_delayTime == newDelay)
      {
        return false;
      }

      if (((ICollection<IFbfResult>) this).Count == 0)
      {
        m_delayTime = newDelay;
        return false;
      }

      DataUnit rtUnits = DataUnit.Minutes;
      IFbfResult result = this[0] as FbfResult;
      if (result != null)
      {
        rtUnits = result.AcqTimeUnit;
      }

      bool flag = false;
      foreach (IFbfResult fbfResult in this)
      {
        if (fbfResult.HasDbValues && !double.IsNaN (fbfResult.DbRT))
        {
          double chromValue = fbfResult.DbRT;
          fbfResult.DbRT = DelayCalculator.Adjust (DelayTime, newDelay, rtUnits, chromValue);
          flag = true;
        }
      }

      m_delayTime = newDelay;
      return flag;
    }

    /// <summary>
    /// Uses the delay of the "MS1" device, or 0 if that entry exists but is not marked used. A null
    /// argument, or a parameter set with no MS1 entry, throws ArgumentNullException.
    /// </summary>
    bool IDelayTimeContainer.AdjustToDelay (IPSetDeviceDelayInfo delayTimes)
    {
      if (null == delayTimes)
        throw new ArgumentNullException ("PSetDeviceDelay is null.");

      double newDelay = 0;

      ParameterSet p_set = delayTimes as ParameterSet;

      if(null != p_set.GetParameter("MS1"))
      {
        IDeviceDelayInfoParameter deviceToDelay = ((IPSetDeviceDelayInfo) delayTimes)["MS1"] as IDeviceDelayInfoParameter;

        if (null != deviceToDelay && deviceToDelay.Used)
        {
          newDelay = deviceToDelay.Delay;
        }
      }
      else
      {
        throw new ArgumentNullException(" No delay time found for MS1 device.");
      }
      
      return ((IDelayTimeContainer) this).AdjustToDelay (newDelay);
    }

		#endregion

    private IFragmentIonInfo[] m_fragmentIonInfoList;

    /// <summary>
    /// Efficiency method to quickly provide an array of all the fragment ions, for 
    /// interested callers.
    /// </summary>
    public IFragmentIonInfo[] FragmentIonInfoList
    {
      get
      {
        return m_fragmentIonInfoList;
      }
      set
      {
        m_fragmentIonInfoList = value;
      }
    }

    /// <summary>
    /// Counts the fragment ions with IonConfirmed set; returns 0 when no list has been assigned.
    /// </summary>
    public int NumQualifiedFragIon()
    {
      int retVal = 0;
      if (null != m_fragmentIonInfoList)
      {
        for (int i = 0; i < m_fragmentIonInfoList.Length; i++)
        {
          if (m_fragmentIonInfoList[i].IonConfirmed)
            retVal++;
        }
      }
      return retVal;
    }

    /// <summary>
    /// The number of fragment entries, or 0 when the list is null.
    /// </summary>
    public int NumFragIonEvaluated()
    {
      if (null != m_fragmentIonInfoList)
        return m_fragmentIonInfoList.Length;
      return 0;
    }

    #region Database Compound Identification Metabolite Query History Item

    /// <summary>
    /// Flag used in metabolite query history to track whether or not
    /// fragment confirmation evaluated a compound identification as confirmed.
    /// </summary>
    private Boolean m_bFragConfirmed;

    public Boolean FragmentConfirmed
    {
      get
      {
        return m_bFragConfirmed;
      }
      set
      {
        m_bFragConfirmed = value;
      }
    }

    public double FragmentCoelutionScore
    {
      get
      {
        return m_coelutionScore;
      }
      set
      {
        m_coelutionScore = value;
      }
    }

    /// <summary>
    /// Flag used in metabolite query history to track whether or not
    /// metabolite query had found a hit in the database.
    /// </summary>
    private Boolean m_bFbFFoundHit;

    public Boolean FbfFoundHit
    {
      get
      {
        return m_bFbFFoundHit;
      }
      set
      {
        m_bFbFFoundHit = value;
      }
    }

    /// <summary>
    /// Flag used in metabolite query history to track whether or not
    /// metabolite query had found a match in the database index on 
    /// to any of pre-selected molecular formulae are not
    /// </summary>
    private Boolean m_bMoleculeInfoExist;

    public Boolean MoleculeInfoExist
    {
      get
      {
        return m_bMoleculeInfoExist;
      }
      set
      {
        m_bMoleculeInfoExist = value;
      }
    }
    #endregion
  }
}
