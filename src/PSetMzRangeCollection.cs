/*
 * Holds a parameter set that limits operations to a collection of m/z ranges, stored as a boolean
 * switch and a range-collection parameter under two string keys. The constructor builds both
 * parameters with defaults, and the copy constructor passes the source to the base constructor.
 * The UseRanges property is true only when the switch is on and at least one range has nonzero
 * width. Validate checks the ranges while the switch is on, then refreshes the reportable flags,
 * which pick which of the two parameters is reported.
 */
using System;
using System.Linq;
using System.Text;
using Agilent.MassSpectrometry.DataAnalysis;
using System.Globalization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  [Serializable]
  public class PSetMzRangeCollection : ParameterSet, IPSetRangeCollection
  {
    public static readonly string KeyUseRanges = "UseRanges";
    public static readonly string KeyRanges = "Ranges";
    readonly int m_version;

    #region Constructor
    public PSetMzRangeCollection()
    {
      BoolParameter boolparameter = new BoolParameter(false);
      this.SetParameter(PSetMzRangeCollection.KeyUseRanges, boolparameter);

      IBoolParameter ibool = this.GetParameter(PSetMzRangeCollection.KeyUseRanges) as BoolParameter;
      ibool.Value = false;
      ibool.DefaultValue = false;
      ibool.DisplayName = Resources.PSetMzRangeCollection_LimitOperationsToMzRanges;

      RangeCollectionParameter collparam = new RangeCollectionParameter();
      this.SetParameter(PSetMzRangeCollection.KeyRanges, collparam);
      IRangeCollectionParameter irangecollparam = this.GetParameter(PSetMzRangeCollection.KeyRanges) as RangeCollectionParameter;
      RangeCollectionParameterLimit rangeCollParameLimit = new RangeCollectionParameterLimit(
      new DoubleParameterLimit(0, 0, LimitType.MinimumInclusive, LimitType.Continuous),
      new DoubleParameterLimit(0, 0, LimitType.MinimumInclusive, LimitType.Continuous));
      irangecollparam.SetLimits(rangeCollParameLimit);
      irangecollparam.ConversionSupport = ConversionSupport.SupportsAll;
      // The current value and the default value get the same unit, value type and
      // three-decimal-place precision; only the default is explicitly emptied.
      IRangeCollection iRangeCollection = irangecollparam.Value;
      iRangeCollection.DataUnit = DataUnit.Mz;
      iRangeCollection.DataValueType = DataValueType.FloatingPoint;
      iRangeCollection.PrecisionDigits = 3;
      iRangeCollection.PrecisionType = DisplayPrecisionType.DecimalPlaces;
      IRangeCollection defaultcol = irangecollparam.DefaultValue;
      defaultcol.DataUnit = DataUnit.Mz;
      defaultcol.DataValueType = DataValueType.FloatingPoint;
      defaultcol.PrecisionDigits = 3;
      defaultcol.PrecisionType = DisplayPrecisionType.DecimalPlaces;
      defaultcol.SetEmpty();
      irangecollparam.DisplayName = Resources.PSetTimeRangeCollection_LimitOperationsTo;
      // A new set has the switch off, so this leaves the switch reportable and the ranges not.
      this.UpdateReportableFlags();
    }

    public PSetMzRangeCollection(PSetMzRangeCollection source)
      : base(source)
    {
      // The flags are recomputed from the copied switch and ranges.
      this.UpdateReportableFlags();
    }
    #endregion

    #region public methods
    IPSetRangeCollection IPSetRangeCollection.Clone()
    {
      return this.MakeClone() as IPSetRangeCollection;
    }

    bool IPSetRangeCollection.Equals(IPSetRangeCollection other)
    {
      // Equality is delegated entirely to the base parameter-set comparison.
      bool ret = base.Equals(other);
      return ret;
    }
    #endregion

    #region public properties
    RangeCollection IPSetRangeCollection.Ranges
    {
      get
      {
        IRangeCollectionParameter ranges = this[PSetMzRangeCollection.KeyRanges] as IRangeCollectionParameter;
        return ranges.Value;
      }
      set
      {
        IRangeCollectionParameter ranges = this[PSetMzRangeCollection.KeyRanges] as IRangeCollectionParameter;
        ranges.Value = value;
      }
    }

    bool IPSetRangeCollection.UseRanges
    {
      get
      {
        IBoolParameter useRanges = this[PSetMzRangeCollection.KeyUseRanges] as IBoolParameter;
        // The switch alone is not enough: with the switch on but only a range such as 100–100,
        // this returns false.
        bool isValid = this.HasFiniteWidthRange();
        return isValid && useRanges.Value;
      }
      set
      {
        IBoolParameter useRanges = this[PSetMzRangeCollection.KeyUseRanges] as IBoolParameter;
        useRanges.Value = value;
      }
    }
    #endregion

    #region public methods
    /// <summary>
    /// The base validation runs first; if it fails, the range checks are skipped, but IsValid and
    /// the reportable flags are still updated.
    /// </summary>
    public override bool Validate()
    {
      bool ret = true;

      lock (this)
      {
        ret = base.Validate();
        if (ret == true)
        {
          // This reads the raw switch rather than the UseRanges property, so ranges are checked
          // even when every range has zero width.
          if ((this[PSetTimeRangeCollection.KeyUseRanges] as IBoolParameter).Value == true)
          {
            RangeCollection rangecoll = ((IPSetRangeCollection)this).Ranges;

            StringBuilder sb = null;
            int count = rangecoll.Count;
            // An empty collection with the switch on fails with its own message.
            if (((IPSetRangeCollection)this).Ranges.IsEmpty())
            {
              ret = false;
              StringBuilder empty_sb = new StringBuilder();
              empty_sb.Append(Resources.PSetMzRangeCollection_EmptyRanges);
              this[KeyRanges].IsValid = false;
              this[KeyRanges].ValidationMessage = empty_sb.ToString();
            }
            else
            {

              // Every range must be an IMinMaxRange; the loop stops at the first one that is not,
              // so only one message is set.
              for (int i = 0; i < count; i++)
              {
                if ((rangecoll[i] is IMinMaxRange) == false)
                {
                  ret = false;
                  sb = new StringBuilder();
                  sb.AppendFormat(
                      CultureInfo.CurrentUICulture,
                          Resources.Exp_MinMaxRangeOnly);
                  this[KeyRanges].IsValid = false;
                  this[KeyRanges].ValidationMessage = sb.ToString();
                  break;
                }
              }
            }
          }
          else
          {
            // With the switch off, earlier range errors are cleared so stale messages do not
            // remain.
            this[KeyRanges].IsValid = true;
            this[KeyRanges].ValidationMessage = string.Empty;
            this[KeyUseRanges].IsReportable = true;
            this[KeyUseRanges].ValidationMessage = string.Empty;
          }
        }
        // The set's overall validity mirrors the result, and the flags are refreshed because the
        // switch or ranges may have changed.
        this.IsValid = ret;
        this.UpdateReportableFlags();
        return ret;
      }
    }
    #endregion

    /// <summary>
    /// When ranges are effectively in use, the ranges are reported and the switch is hidden;
    /// otherwise only the switch is reported.
    /// </summary>
    private void UpdateReportableFlags()
    {
      if (((IPSetRangeCollection)this).UseRanges)
      {
        this[KeyUseRanges].IsReportable = false;
        this[KeyRanges].IsReportable = true;
      }
      else
      {
        this[KeyUseRanges].IsReportable = true;
        this[KeyRanges].IsReportable = false;
      }
    }

    /// <summary>
    /// The explicit Clone uses this, so a clone is built through the copy constructor.
    /// </summary>
    protected override IParameter MakeClone()
    {
      return new PSetMzRangeCollection(this);
    }

    /// <summary>
    /// A null collection gives false; a range counts only if it is not empty and Start differs from
    /// End, so ranges [200,200] plus an empty one give false, and adding [100,150] gives true.
    /// </summary>
    private bool HasFiniteWidthRange()
    {
      IRangeCollectionParameter ranges = this[PSetMzRangeCollection.KeyRanges] as IRangeCollectionParameter;
      if (ranges.Value == null)
      {
        return false;
      }
      // if there are finite width ranges, return true
      foreach (IRange range in ranges.Value)
      {
        if (!(range.IsEmpty() || range.Start == range.End))
        {
          return true;
        }
      }

      return false;
    }
  }
}
