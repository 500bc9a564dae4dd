/*
 * Defines a chromatogram whose points live in an interpolating array store and whose titles come
 * from its processing history, plus a concrete XY array store that forwards to its base class.
 * SpectralChromatogram only accepts a SpectralChromDescription. When that description's data
 * source is an acquisition source, it builds long and short titles from the device, the
 * chromatogram type, any signal and reference wavelength ranges, the method path, the source name,
 * the date and the data limits; otherwise it sets fixed titles. XYArrayStore passes almost every
 * member to protected Base* members, recomputes limits after bulk data loads, and serves as its
 * own IXYLimits. Both types clone through VMakeClone, which builds a writable copy with the copy
 * constructor.
 */
using System;
using System.Diagnostics;
using System.Text;

using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    #region

    #region SpectralChromatogram

    /// <summary>
    /// A chromatogram for spectral (wavelength) data; a new instance gets its own FXArrayStore,
    /// while copies are built by the base copy constructor.
    /// </summary>
    [Serializable]
    public class SpectralChromatogram : Chromatogram, ISpectralChromatogram
    {
        private readonly int m_version;

        /// <summary>
        /// Resolves the description type by its full name, so Type.GetType returns null if that
        /// type cannot be found by name from here.
        /// </summary>
        public static Type DescriptionType()
        {
            #region Require
            #endregion
            return Type.GetType("Agilent.MassSpectrometry.DataAnalysis.SpectralChromDescription");
        }

        /// <summary>
        /// Compares exact runtime types, so a class derived from SpectralChromDescription fails
        /// this check.
        /// </summary>
        public override bool CheckDescriptionType(IDescription description)
        {
            #region Require
            Debug.Assert(description != null);
            #endregion

            Type descriptionType = description.GetType();
            Type correctType = Type.GetType("Agilent.MassSpectrometry.DataAnalysis.SpectralChromDescription");
            bool ret = descriptionType.Equals(correctType);
            return ret;
        }

        #region Public

        /// <summary>
        /// Only the parameterless constructor calls Initialize; the copy constructors rely on the
        /// base class to bring over the source's state.
        /// </summary>
        public SpectralChromatogram()
        {
            Initialize();
        }
        public SpectralChromatogram(SpectralChromatogram source)
            : base(source, false)
        {
            #region Require
            Debug.Assert(source != null);
            #endregion
        }

        protected SpectralChromatogram(SpectralChromatogram source, bool asReadOnlyWrapper)
            : base(source, asReadOnlyWrapper)
        {
            #region Require
            Debug.Assert(source != null);
            #endregion
        }

        /// <summary>
        /// Links the new store back to this chromatogram through OuterObject, turns on
        /// interpolation, installs it as the XY store, and marks the object changed.
        /// </summary>
        private void Initialize()
        {
            // The XYStore for Chromatogram objects is forced to be FXArrayStore.
            FXArrayStore store = new FXArrayStore();
            store.OuterObject = this;
            store.UseInterpolated = true;
            BaseXYStore = store;
            MarkAsChanged();
        }

        /// <summary>
        /// Titles are built in two steps: CheckAndUpdateTitle handles the non-acquisition case and
        /// returns false, so UpdateOtherChromTitle runs only when the description is a
        /// SpectralChromDescription with an AcqDataSource.
        /// </summary>
        protected override void VUpdateTitles()
        {
            if (!CheckAndUpdateTitle())
                return;

            #region Prepare
            String longTitleString = String.Empty;
            String shortTitleString = String.Empty;

            UpdateOtherChromTitle(out longTitleString, out shortTitleString);

            // When plot titles are turned off, only the long title is cleared; the short title is
            // still set.
            if (!PlotTitlePolicy.TitlePSet.EnablePlotTitles) longTitleString = String.Empty;
            #endregion

            BaseSetTitles(longTitleString, shortTitleString);
        }

        /// <summary>
        /// Throws InvalidCastException if a description exists but is not a
        /// SpectralChromDescription. Returns true only for an acquisition data source; in every
        /// other case it sets both titles to the literal "SpectralChromatogram".
        /// </summary>
        private bool CheckAndUpdateTitle()
        {
            bool isAcqDataSource = false;
            ISpectralChromDescription chromProps = null;
            if (XYProcessingHistory != null)
            {
                chromProps = XYProcessingHistory.Description as SpectralChromDescription;
                if (XYProcessingHistory.Description != null && chromProps == null)
                    throw new System.InvalidCastException("Description should be the type of SpectralChromDescription!");
                if (chromProps != null && chromProps.DataSource is AcqDataSource) isAcqDataSource = true;
            }

            if (!isAcqDataSource)
            {
                BaseSetTitles("SpectralChromatogram", "SpectralChromatogram");
            }
            return isAcqDataSource;
        }

        /// <summary>
        /// The long title is the header plus the source name, the date and any data warning. The
        /// short title is the header plus the acquisition method path.
        /// </summary>
        private void UpdateOtherChromTitle(out String longTitle, out String shortTitle)
        {
            shortTitle = String.Empty;
            longTitle = String.Empty;

            #region Prepare
            ISpectralChromDescription chromProps = null;
            AcqDataSource ads = null;
            if (XYProcessingHistory != null)
            {
                chromProps = XYProcessingHistory.Description as SpectralChromDescription;
                if (XYProcessingHistory.Description != null && chromProps == null)
                    throw new System.InvalidCastException("Description should be the type of SpectralChromDescription!");
                ads = chromProps.DataSource as AcqDataSource;
            }
            #endregion

            StringBuilder longSb = new StringBuilder();
            StringBuilder shortSb = new StringBuilder();

            // The header starts with the device name directly followed by its number, e.g. "DAD"
            // and 1 give "DAD1 - ", followed by "TWC" or "EWC".
            longSb.AppendFormat("{0}{1} - ", ads.DeviceName, ads.DeviceNumber);
            String type = String.Empty;
            // Any other ChromType adds nothing after the device part.
            switch (chromProps.ChromType)
            {
                case ChromType.TotalWavelength:
                    {
                        longSb.Append("TWC");
                        break;
                    }
                case ChromType.ExtractedWavelength:
                    {
                        longSb.Append("EWC");
                        RangeCollection signals = chromProps.SignalRanges;
                        IRange reference = chromProps.ReferenceRange;
                        StringBuilder sigRef = new StringBuilder();
                        StringBuilder refRef = new StringBuilder();
                        // Only the first signal range is used, formatted as "center,width" with
                        // the precision chosen for its value type and unit. A non-center/width
                        // range or an empty one throws.
                        if (signals != null && !signals.IsEmpty())
                        {
                            ICenterWidthRange icWidthSignalRange = signals[0] as ICenterWidthRange;
                            if (icWidthSignalRange == null)
                                throw new System.InvalidCastException("SignalRange cannot cast to ICenterWidthRange.");
                            if (icWidthSignalRange.IsEmpty())
                                throw new System.ArgumentException("SignalRange is empty.");
                            IPrecisionInfo pInfo1 = PrecisionLibrary.GetPrecision(icWidthSignalRange.DataValueType,
                                icWidthSignalRange.DataUnit);
                            long digits1 = pInfo1.Digits;
                            DisplayPrecisionType precisionType1 = pInfo1.PrecisionType;
                            String strValue1 = BaseUtilities.FormatDouble(icWidthSignalRange.Center, precisionType1, digits1, false);
                            String strValue2 = BaseUtilities.FormatDouble(icWidthSignalRange.Width, precisionType1, digits1, false);
                            sigRef.AppendFormat("{0},{1}", strValue1, strValue2);
                        }

                        // The ":Sig=" part is appended only when a non-empty center/width
                        // reference range exists. With no reference, or one that is not
                        // ICenterWidthRange, the title stays just "EWC".
                        if (reference != null && !reference.IsEmpty())
                        {
                            ICenterWidthRange icWidthReferenceRange = reference as ICenterWidthRange;
                            if (icWidthReferenceRange != null)
                            {
                                // A reference whose start and end are both 0.0 counts as "no
                                // reference": only the signal is shown, e.g. "EWC:Sig=254,4".
                                if (icWidthReferenceRange.Start == icWidthReferenceRange.End && icWidthReferenceRange.Start == 0.0)      // 0,0
                                {
                                    longSb.AppendFormat(":Sig={0}", sigRef.ToString());
                                    break;
                                }
                                else
                                {
                                    // Otherwise both ranges appear, e.g. signal 254/4 and
                                    // reference 360/100 with zero digits give "EWC:Sig=254,4
                                    // Ref=360,100".
                                    IPrecisionInfo pInfo2 = PrecisionLibrary.GetPrecision(icWidthReferenceRange.DataValueType,
                                        icWidthReferenceRange.DataUnit);
                                    long digits2 = pInfo2.Digits;
                                    DisplayPrecisionType precisionType2 = pInfo2.PrecisionType;
                                    String strValue3 = BaseUtilities.FormatDouble(icWidthReferenceRange.Center, precisionType2, digits2, false);
                                    String strValue4 = BaseUtilities.FormatDouble(icWidthReferenceRange.Width, precisionType2, digits2, false);
                                    refRef.AppendFormat("{0},{1}", strValue3, strValue4);
                                    longSb.AppendFormat(":Sig={0} Ref={1}", sigRef.ToString(), refRef.ToString());
                                    break;
                                }
                            }
                        }
                        break;
                    }
            }

            String fullDateTimeString = String.Empty;
            String acqMethodFullPath = String.Empty;
            StringBuilder fullHistoryBuilder = new StringBuilder();

            fullHistoryBuilder.AppendFormat("{0}", longSb.ToString());
            shortSb.AppendFormat("{0}", longSb.ToString());

            // The history summary supplies the date/time text and the method path used below; an
            // empty path adds nothing to the short title.
            XYProcessingHistory.GetHistorySummary(out fullDateTimeString, out acqMethodFullPath);
            if (acqMethodFullPath.Length > 0)
            {
                shortSb.AppendFormat(" {0}", acqMethodFullPath);
            }

            // Determine if there's a name associated with the acq subsystem
            shortTitle = shortSb.ToString();

            if (ads != null && ads.SourceName.Length > 0)
                fullHistoryBuilder.AppendFormat(" {0}", ads.SourceName);
            if (fullDateTimeString.Length > 0)
                fullHistoryBuilder.AppendFormat(" {0}", fullDateTimeString);

            // Warnings go only on the long title: zero points gives "NO DATA POINTS", and points
            // whose Y range is exactly 0 to 0 give "ZERO ABUNDANCE".
            IXYLimits limits = XYStore.Limits;
            if (limits.Count == 0)
            {
                fullHistoryBuilder.Append("   ***NO DATA POINTS***");
            }
            else if (limits.YMax == 0 && limits.YMin == 0)
            {
                fullHistoryBuilder.Append("   ***ZERO ABUNDANCE***");
            }
            longTitle = fullHistoryBuilder.ToString();
        }

        /// <summary>
        /// Explicit interface version; returns null when the stored description is not an
        /// IChromDescription.
        /// </summary>
        IChromDescription IChromatogram.Description
        {
            get
            {
                return ((IFXData)this).Description as IChromDescription;
            }
        }

        #endregion

        #region ISpectralChromatogram Members

        /// <summary>
        /// Hides the base Description with the spectral type; null if the stored description is not
        /// an ISpectralChromDescription.
        /// </summary>
        public new ISpectralChromDescription Description
        {
            get { return ((IFXData)this).Description as ISpectralChromDescription; }
        }

        /// <summary>
        /// X values are always reported as time, and assignments are ignored.
        /// </summary>
        public bool XValuesAreTime
        {
            get { return true; }
            set { }
        }
        #endregion
        #region IClone Members

        /// <summary>
        /// Uses the public copy constructor, so clones are never read-only wrappers.
        /// </summary>
        protected override XYDataBase VMakeClone()
        {
            return new SpectralChromatogram(this);
        }

        IChromatogram IChromatogram.Clone()
        {
            return VMakeClone() as IChromatogram;
        }

        public new ISpectralChromatogram Clone()
        {
            return VMakeClone() as ISpectralChromatogram;
        }

        #endregion
    }

    #endregion

    #region XYArrayStore
    /// <summary>
    /// Array-backed XY store whose members forward to BaseXYArrayStore. Limits are recomputed only
    /// by SetData and RefreshLimits.
    /// </summary>
    [Serializable]
    public sealed class XYArrayStore : BaseXYArrayStore, IXYArrayStore
    {
        private readonly int m_version;

        public XYArrayStore()
            : base(false)
        {
        }

        public XYArrayStore(XYArrayStore source)
            : base(source, false)
        {
            #region Require
            Debug.Assert(source != null);
            #endregion
        }

        private XYArrayStore(XYArrayStore source, bool asReadOnlyWrapper)
            : base(source, asReadOnlyWrapper)
        {
            #region Require
            Debug.Assert(source != null);
            #endregion
        }

        /// <summary>
        /// Reports only the point count, e.g. "XYArrayStore of 120 points".
        /// </summary>
        public override string ToString()
        {
            StringBuilder strb = new System.Text.StringBuilder("XYArrayStore of ", 50);
            strb.AppendFormat("{0} points", BaseCount);
            return strb.ToString();
        }

        #region IClone Members

        public new IXYStore Clone()
        {
            return VMakeClone() as IXYStore;
        }

        /// <summary>
        /// Copies while holding m_myLock, so the clone is not taken in the middle of other code
        /// that holds the same lock.
        /// </summary>
        protected override BaseXYArrayStore VMakeClone()
        {
            lock (m_myLock)
            {
                XYArrayStore clone = new XYArrayStore(this);
                return clone;
            }
        }

        #endregion

        #region Data access

        /// <summary>
        /// Loads data without accumulation times (null array) and with a 0–0 range, then recomputes
        /// the limits from the new points.
        /// </summary>
        public void SetData(double[] xArray, float[] yArray, int pointCount)
        {
            IRange range = new MinMaxRange(0.0, 0.0);
            float[] accumTimeArray = null;
            BaseSetData(xArray, yArray, accumTimeArray, pointCount, range);
            RefreshLimits();
        }

        public void SetData(double[] xArray, float[] yArray, float[] accumTimeArray, int pointCount)
        {
            IRange range = new MinMaxRange(0.0, 0.0);
            BaseSetData(xArray, yArray, accumTimeArray, pointCount, range);
            RefreshLimits();
        }

        /// <summary>
        /// Single-point edits mark the store changed but do not recompute limits; call
        /// RefreshLimits once edits are done so Limits stays current.
        /// </summary>
        public void SetX(int index, double x)
        {
            BaseSetX(index, x);
            MarkAsChanged();
        }

        public void SetY(int index, double y)
        {
            BaseSetY(index, y);
            MarkAsChanged();
        }

        public void RefreshLimits()
        {
            BaseRefreshLimits();
        }

        public double[] GetXArray()
        {
            return BaseGetXArray();
        }

        public float[] GetYArray()
        {
            return BaseGetYArray();
        }

        #endregion

        #region IXYArrayStore Members

        public new IUnitsAndPrecision XUnitsAndPrecision
        {
            get { return BaseXUnitsAndPrecision; }
        }

        public new IUnitsAndPrecision YUnitsAndPrecision
        {
            get { return BaseYUnitsAndPrecision; }
        }

        public new DisplayPrecisionType PrecisionType
        {
            get { return BasePrecisionType; }
            set { BasePrecisionType = value; }
        }

        public new long PrecisionDigits
        {
            get { return BasePrecisionDigits; }
            set { BasePrecisionDigits = value; }
        }

        #endregion

        #region IXYStore Members

        public new IDataUnits DataUnits
        {
            get { return BaseDataUnits; }
            // Stores a clone of the assigned units, so later changes to the caller's object do not
            // reach this store.
            set { BaseDataUnits = value.Clone(); }
        }

        public new void GetPoint(int index, out double x, out double y)
        {
            BaseGetPoint(index, out x, out y);
        }

        /// <summary>
        /// Returns the index of the largest Y among points whose X lies in the given range, as
        /// computed by BaseYMaxIndexOverX.
        /// </summary>
        public new int IndexOfMaximumY(double xMin, double xMax)
        {
            return BaseYMaxIndexOverX(xMin, xMax);
        }

        /// <summary>
        /// Returns the store itself, so later reads through the returned IXYLimits see the store's
        /// current values, not a snapshot.
        /// </summary>
        public new IXYLimits Limits
        {
            get
            {
                lock (m_myLock)
                {
                    return this;
                }
            }
        }

        public new double GetY(int index)
        {
            return BaseGetY(index);
        }

        public new XSamplingType XSamplingType
        {
            get { return BaseXSamplingType; }
            set { BaseXSamplingType = value; }
        }

        #endregion

        #region public properties

        public new double GetX(int index)
        {
            return BaseGetX(index);
        }

        public new double GetAccumulationTime(int index)
        {
            return BaseGetAccumulationTime(index);
        }

        #endregion

        #region IXYLimits Members

        /// <summary>
        /// These explicit IXYLimits setters write straight to the base fields, so callers can
        /// overwrite limits without recomputing them from the data.
        /// </summary>
        int IXYLimits.Count
        {
            get { return BaseCount; }
            set { BaseCount = value; }
        }

        double IXYLimits.XMax
        {
            get { return BaseXMax; }
            set { BaseXMax = value; }
        }

        double IXYLimits.YMin
        {
            get { return BaseYMin; }
            set { BaseYMin = value; }
        }

        double IXYLimits.XMin
        {
            get { return BaseXMin; }
            set { BaseXMin = value; }
        }

        double IXYLimits.YMax
        {
            get { return BaseYMax; }
            set { BaseYMax = value; }
        }

        int IXYLimits.Capacity
        {
            get { return BaseCapacity; }
            set { BaseCapacity = value; }
        }

        /// <summary>
        /// Returns a clone of the base limits object, separate from this store, unlike the Limits
        /// property.
        /// </summary>
        IXYLimits IXYLimits.Clone()
        {
            return BaseLimits.Clone();
        }

        #endregion

        #region IConvertible Members

        /// <summary>
        /// Delegates unit conversion to the base class and passes back its success flag.
        /// </summary>
        public bool ConvertUnits(IPSetUnits units, IUnitsConverter converter)
        {
            return BaseConvertUnits(units, converter);
        }

        /// <summary>
        /// Recomputes display precision through BaseConvertPrecision and returns its result.
        /// </summary>
        public bool UpdatePrecision()
        {
            return BaseConvertPrecision();
        }

        #endregion
    }

    #endregion SpectralChrom

    #endregion
}
