/*
 * Gives a chromatogram its default interpolating point store, a sort order for lists of
 * chromatograms, plot and report titles, delay-time shifting and parameter sets for units and
 * precision. The static Compare method ranks two chromatograms by chromatogram type first. On a
 * tie it hands off to one type-specific comparer, which uses device id, signal or m/z ranges,
 * scan-type rank and ion polarity. Each of those stops at the first non-zero result. The ranking
 * tables are static dictionaries filled on first use, and CompareChromType fills the type table
 * that the device-group comparers later read. The title code runs a guard step before building the
 * titles, and the delay code shifts peaks or noise, then the points, then the base object, and
 * only after that records a history entry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Agilent.MassSpectrometry.DataAnalysis;
using DataAccUtility = Agilent.MassSpectrometry.DataAnalysis.BaseUtilities;
using System.Text;


namespace Agilent.MassSpectrometry.DataAnalysis
{
    using System.ComponentModel;

    /// <summary>Concrete implementation of <c>IChromatogram</c> interface</summary>
    [Serializable]
    public class Chromatogram : FXDataBase, IChromatogram
    {
        #region Constructors
        /// <summary>Default constructor</summary>
        public Chromatogram() : base()
        {
            // Only the default constructor builds a fresh point store; the copy and read-only
            // wrapper constructors leave all state to the base constructor that receives the
            // source.
            Initialize();            
        }

        /// <summary>Copy constructor</summary>
        public Chromatogram( Chromatogram source) : base(source, false)
        {
        }

        /// <summary>Read-only wrapper constructor</summary>
        protected Chromatogram( Chromatogram source, bool asReadOnlyWrapper) : base(source, asReadOnlyWrapper)
        {
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds an interpolating array store, links it back to this object through OuterObject,
        /// and installs it as the base point store. It then marks the object as changed so that
        /// values derived from the old store are recomputed.
        /// </summary>
        private void Initialize()
        {
            FXArrayStore xyStore = new FXArrayStore();
            xyStore.OuterObject = this;
            xyStore.UseInterpolated = true;
			BaseXYStore = xyStore;
            MarkAsChanged();
        }

        #endregion
        #region Data Members
        private readonly int m_version;

        #endregion

        #region Public methods
        /// <summary>
        /// Resolves the description type by its full name at run time; Type.GetType returns null
        /// when that name is not found in the calling assembly or the core library.
        /// </summary>
        public static Type DescriptionType()
        {
            return Type.GetType("Agilent.MassSpectrometry.DataAnalysis.ChromDescription");
        }
        #endregion 
        #region compare function and sub compare functions   
        /// <summary>
        /// Rank tables for sorting: a lower number sorts earlier. Each table is created on its
        /// first use by the comparer that needs it, and is filled only once.
        /// </summary>
        private static Dictionary<ChromType, int> m_chromTypeTable;
        private static Dictionary<IonPolarity, int> m_ionPolarityTable;
        private static Dictionary<string, int> m_scanTopLevelTable;
        private static Dictionary<MSScanType, int> m_singleScanTable;

        /// <summary>
        /// Every type gets a distinct rank, so two chromatograms tie on rank only when they have
        /// the same ChromType. For example, SpectralTIC (1) sorts before EIC (9), and
        /// NoChromatogramType sorts last at 12.
        /// </summary>
        private static void InitChromTypeTables()
        {
            m_chromTypeTable = new Dictionary<ChromType, int>();
            m_chromTypeTable.Add(ChromType.SpectralTIC, 1);
            m_chromTypeTable.Add(ChromType.TotalIonPmode, 2);
            m_chromTypeTable.Add(ChromType.SpectralBPC, 3);
            m_chromTypeTable.Add(ChromType.MTIC, 4);
            m_chromTypeTable.Add(ChromType.TIC, 5);
            m_chromTypeTable.Add(ChromType.Base, 6);
            m_chromTypeTable.Add(ChromType.MRM, 7);
            m_chromTypeTable.Add(ChromType.IEIC, 8);
            m_chromTypeTable.Add(ChromType.EIC, 9);
            m_chromTypeTable.Add(ChromType.EIEIC, 10);
            m_chromTypeTable.Add(ChromType.MSPeak, 11);
            m_chromTypeTable.Add(ChromType.NoChromatogramType, 12);
        }

        /// <summary>
        /// The keys are the group names produced by GetKeysForScanTypes, so the two lists of
        /// strings must stay spelled alike or lookups will miss.
        /// </summary>
        private static void InitScanTopLevelTable()
        {
            m_scanTopLevelTable = new Dictionary<string, int>();
            m_scanTopLevelTable.Add("MixedMSMS_MS", 1);
            m_scanTopLevelTable.Add("MixedMS", 2);
            m_scanTopLevelTable.Add("SingleMS", 3);
            m_scanTopLevelTable.Add("MixedMS_MS", 4);
            m_scanTopLevelTable.Add("SingleMS_MS", 5);

        }

        /// <summary>
        /// Orders individual scan types; CompareMSScanType uses it only when both scans fall in the
        /// same SingleMS or MixedMS_MS group.
        /// </summary>
        private static void InitSingleScanTable()
        {
            m_singleScanTable = new Dictionary<MSScanType, int>();
            m_singleScanTable.Add(MSScanType.FullScanBId, 1);
            m_singleScanTable.Add(MSScanType.FullScanBIdEv, 2);
            m_singleScanTable.Add(MSScanType.ScanFragmentor, 3);
            m_singleScanTable.Add(MSScanType.FullScanEv, 4);
            m_singleScanTable.Add(MSScanType.FullScanFragmentor, 5);
            m_singleScanTable.Add(MSScanType.FullScanInSourceCid, 6);
            m_singleScanTable.Add(MSScanType.FullScanInSourceCid0, 7);
            m_singleScanTable.Add(MSScanType.FullScanInSourceCid1, 8);
            m_singleScanTable.Add(MSScanType.FullScanInSourceCid2, 9);
            m_singleScanTable.Add(MSScanType.FullScanInSourceCid3, 10);
            m_singleScanTable.Add(MSScanType.ScanCid, 11);
            m_singleScanTable.Add(MSScanType.Undefined, 12);
        }

        /// <summary>
        /// Polarities sort Undefined, Negative, NegativeAndPositive, Positive. A polarity that is
        /// missing from this table makes the indexer in ComparePolarity throw KeyNotFoundException.
        /// </summary>
        private static void InitIonPolarityTable()
        {
            m_ionPolarityTable = new Dictionary<IonPolarity, int>();
            m_ionPolarityTable.Add(IonPolarity.Undefined, 1);
            m_ionPolarityTable.Add(IonPolarity.Negative, 2);
            m_ionPolarityTable.Add(IonPolarity.NegativeAndPositive, 3);
            m_ionPolarityTable.Add(IonPolarity.Positive, 4);
        }


        /// <summary>
        /// this function is called for S.d.
        /// DAP-5019
        /// </summary>
        public static int Compare(IChromatogram chrom1, IChromatogram chrom2, bool compoundChroamtograms)
        {
            // Both descriptions are required here because every branch below reads them. A null
            // description raises ArgumentException instead of sorting.
            if (chrom1.Description == null || chrom2.Description == null)
            {
                throw new ArgumentException(Resources.Description_Chrom_Is_Null);
            }

            // The type rank decides the order first. It also fills the type table that
            // CompareOtherChroms later relies on, so this call must come before any branch below.
            int result = CompareChromType(chrom1, chrom2);

            if (result != 0)
            {
                return result;
            }
            // Only chrom1's type is tested because a zero result above means both chromatograms
            // share one ChromType, since the ranks are distinct.
            if (chrom1.Description.ChromType == ChromType.SpectralTIC ||
                chrom1.Description.ChromType == ChromType.SpectralBPC)
            {
                IMSChromatogram tic1 = chrom1 as IMSChromatogram;
                IMSChromatogram tic2 = chrom2 as IMSChromatogram;
                if (tic1 == null || tic2 == null)
                {
                    throw new InvalidCastException(Resources.Invalid_Chrom_Type_of_IMSChrom);
                }
                // CompareTICBPC and ComparePolarity read MSDetails without checking it, so it is
                // checked here for both chromatograms.
                if (tic1.Description.MSDetails == null || tic2.Description.MSDetails == null)
                {
                    throw new ArgumentNullException("MSDetails is null for MSChromatogram.");
                }
                result = CompareTICBPC(tic1, tic2);
            }
            else if (chrom1.Description.ChromType == ChromType.MTIC ||
                chrom1.Description.ChromType == ChromType.TIC ||
                chrom1.Description.ChromType == ChromType.Base)
            {
                result = CompareOtherChroms(chrom1, chrom2);
            }
            else if (chrom1.Description.ChromType == ChromType.EIC ||
                chrom1.Description.ChromType == ChromType.EIEIC ||
                chrom1.Description.ChromType == ChromType.MSPeak ||
                chrom1.Description.ChromType == ChromType.IEIC)
            {
                IMSChromatogram eic1 = chrom1 as IMSChromatogram;
                IMSChromatogram eic2 = chrom2 as IMSChromatogram;
                if (eic1 == null || eic2 == null)
                {
                    throw new InvalidCastException(Resources.Invalid_Chrom_Type_of_IMSChrom);
                }
                // CompareEIC reads MSDetails for the scan type, the m/z of interest and the
                // polarity, so both values must be present before the call.
                if (eic1.Description.MSDetails == null || eic2.Description.MSDetails == null)
                {
                    throw new ArgumentNullException("MSDetails is null for MSChromatogram.");
                }
                result = CompareEIC(eic1, eic2);
            }
            else if (chrom1.Description.ChromType == ChromType.NoChromatogramType)
            {
                result = CompareInstrumentCurve(chrom1, chrom2);
            }
            else if (chrom1.Description.ChromType == ChromType.MRM)
            {
                result = CompareMRM(chrom1, chrom2);
            }
            else if (chrom1.Description.ChromType == ChromType.TotalIonPmode)
            {
                // Profile-mode total ion chromatograms of the same subtype are treated as equal,
                // with no further key.
                return 0;
            }

            return result;
        }

        /// <summary>
        /// Compares MRM chromatograms by compound label, m/z of interest and signal ranges.
        /// </summary>
        public static int CompareMRM(IChromatogram chrom1, IChromatogram chrom2)
        {
            // Chromatograms that are not FXDataBase instances have no compound label and compare
            // as equal.
            FXDataBase fxc1 = chrom1 as FXDataBase;
            FXDataBase fxc2 = chrom2 as FXDataBase;
            if (fxc1 == null || fxc2 == null)
            {
                return 0;
            }
            // Labels are compared ignoring case under the invariant culture, so "Cmpd A" and "cmpd
            // a" tie and the comparison goes on to the ranges.
            int result = String.Compare(fxc1.Compoundlabel, fxc2.Compoundlabel,
                                        StringComparison.InvariantCultureIgnoreCase);
            if (result != 0)
            {
                return result;
            }

            MSChromDescription desc1 = chrom1.Description as MSChromDescription;
            MSChromDescription desc2 = chrom2.Description as MSChromDescription;
            if ((desc1 == null) || (desc2 == null) ||
                (desc1.MSDetails == null) || (desc2.MSDetails == null))
            {
                return 0;
            }

            // On equal labels the m/z of interest decides first, then the signal ranges. A missing
            // MS description or missing MSDetails yields 0.
            result = CompareRangeCollections(desc1.MSDetails.MZOfInterest, desc2.MSDetails.MZOfInterest);
            if (result != 0)
            {
                return result;
            }


            result = CompareRangeCollections(desc1.SignalRanges, desc2.SignalRanges);

            return result;
        }

        /// <summary>
        /// Orders instrument curves by device id, ascending, and then by signal description. It
        /// returns 0 when either description is null or either data source is not an
        /// IAcqDataSource.
        /// </summary>
        private static int CompareInstrumentCurve(IChromatogram chrom1, IChromatogram chrom2)
        {
            int comparecode = 0;

            IDescription desc1 = chrom1.Description;
            IDescription desc2 = chrom2.Description;

            if ((desc1 != null) && (desc2 != null))
            {
                IAcqDataSource ds1 = desc1.DataSource as IAcqDataSource;
                IAcqDataSource ds2 = desc2.DataSource as IAcqDataSource;
                if ((ds1 != null) && (ds2 != null))
                {
                    int dev1 = ds1.DeviceId;
                    int dev2 = ds2.DeviceId;

                    if (dev1 > dev2)
                    {
                        comparecode = 1;
                    }
                    else if (dev1 < dev2)
                    {
                        comparecode = -1;
                    }
                    else
                    {
                        string signame1 = chrom1.Description.SignalDescription;
                        string sigDesc2 = chrom2.Description.SignalDescription;
                        // The String.Compare overload used here is culture-sensitive and
                        // case-sensitive, and it sorts a null description before any non-null one.
                        comparecode = String.Compare(signame1, sigDesc2);
                    }
                }
            }

            return comparecode;
        }

        /// <summary>
        /// Same device-id ordering as for instrument curves. Ties are broken inside the device
        /// group by type and then by signal detail.
        /// </summary>
        private static int CompareOtherChroms(IChromatogram chrom1, IChromatogram chrom2)
        {
            int comparecode = 0;

            IDescription desc1 = chrom1.Description;
            IDescription desc2 = chrom2.Description;

            if ((desc1 != null) && (desc2 != null))
            {
                IAcqDataSource ds1 = desc1.DataSource as IAcqDataSource;
                IAcqDataSource ds2 = desc2.DataSource as IAcqDataSource;
                if ((ds1 != null) && (ds2 != null))
                {
                    int dev1 = ds1.DeviceId;
                    int dev2 = ds2.DeviceId;

                    comparecode = 0;

                    if (dev1 > dev2)
                    {
                        comparecode = 1;
                    }
                    else if (dev1 < dev2)
                    {
                        comparecode = -1;
                    }
                    else
                    {
                        // When reached from Compare both types already tie, so this goes on to the
                        // per-type comparison.
                        comparecode = CompareWithinSameDevIdGroup(chrom1, chrom2);
                    }
                }
            }
            return comparecode;
        }

        /// <summary>
        /// Reads m_chromTypeTable without initializing it, so CompareChromType must have run first.
        /// Types missing from the table give 0.
        /// </summary>
        private static int CompareWithinSameDevIdGroup(IChromatogram chrom1, IChromatogram chrom2)
        {
            int comparecode = 0;
            if ((chrom1.Description != null) && (chrom2.Description != null))
            {
                ChromType chrom1type = chrom1.Description.ChromType;
                ChromType chrom2type = chrom2.Description.ChromType;

                if (m_chromTypeTable.ContainsKey(chrom1type) && m_chromTypeTable.ContainsKey(chrom2type))
                {
                    int ichrom1type = m_chromTypeTable[chrom1type];
                    int ichrom2type = m_chromTypeTable[chrom2type];
                    if (ichrom1type == ichrom2type)
                    {
                        comparecode = CompareWithinSameDevIdChromType(chrom1, chrom2);
                    }
                    else if (ichrom1type < ichrom2type)
                    {
                        comparecode = -1;

                    }
                    else
                    {
                        comparecode = 1;
                    }
                }
            }

            return comparecode;
        }

        private static int CompareWithinSameDevIdChromType(IChromatogram chrom1, IChromatogram chrom2)
        {
            int comparecode = 0;
            if ((chrom1.Description != null) && (chrom2.Description != null))
            {
                ChromType ct1 = chrom1.Description.ChromType;
                ChromType ct2 = chrom2.Description.ChromType;

                // MTIC and TIC order by their signal ranges, which needs spectral descriptions on
                // both sides. Base orders by signal description, and any other type yields 0.
                if (ct1 == ChromType.MTIC || ct1 == ChromType.TIC)
                {
                    ISpectralChromDescription desc1 = chrom1.Description as ISpectralChromDescription;
                    ISpectralChromDescription desc2 = chrom2.Description as ISpectralChromDescription;
                    if (desc1 == null || desc2 == null)
                    {
                        throw new InvalidCastException(Resources.Invalid_Desc_For_Spectral_Chrom);
                    }
                    RangeCollection rc1 = desc1.SignalRanges;
                    RangeCollection rc2 = desc2.SignalRanges;
                    comparecode = CompareRangeCollections(rc1, rc2);
                }
                else if (ct1 == ChromType.Base)
                {
                    string signame1 = chrom1.Description.SignalDescription;
                    string sigDesc2 = chrom2.Description.SignalDescription;
                    comparecode = String.Compare(signame1, sigDesc2);
                }
            }
            return comparecode;
        }

        /// <summary>
        /// Ranks by type, with a lower table value first. For equal types a Target subtype sorts
        /// before a Qualifier or NoSubType. Any other subtype mismatch returns 0, so Compare goes
        /// on to the type-specific keys.
        /// </summary>
        private static int CompareChromType(IChromatogram chrom1, IChromatogram chrom2)
        {
            // Lazy creation of the shared type table; later callers in the device-group path
            // depend on it existing.
            if (m_chromTypeTable == null)
                InitChromTypeTables();

            if (chrom1.Description != null && chrom2.Description != null)
            {
                ChromType chrom1ChromType = chrom1.Description.ChromType;
                ChromType chrom2ChromType = chrom2.Description.ChromType;

                ChromSubType chrom1ChromSubType = chrom1.Description.ChromSubType;
                ChromSubType chrom2ChromSubType = chrom2.Description.ChromSubType;

                if (m_chromTypeTable.ContainsKey(chrom1ChromType) && m_chromTypeTable.ContainsKey(chrom2ChromType))
                {
                    int ichrom1type = m_chromTypeTable[chrom1ChromType];
                    int ichrom2type = m_chromTypeTable[chrom2ChromType];

                    if (ichrom1type == ichrom2type)
                    {
                        if (chrom1ChromSubType == chrom2ChromSubType)
                        {
                            return 0;
                        }
                        else if (chrom1ChromSubType == ChromSubType.Target)
                        {
                            if (chrom2ChromSubType == ChromSubType.Qualifier || chrom2ChromSubType == ChromSubType.NoSubType)
                            {
                                if (chrom1ChromSubType == ChromSubType.Qualifier && chrom2ChromSubType == ChromSubType.NoSubType)
                                    return 1;
                                else
                                    return -1;
                            }
                        }
                    }
                    else
                    {
                        if (ichrom1type < ichrom2type)
                        {
                            return -1;
                        }
                        return 1;
                    }
                }
                else
                {
                    // A type missing from the table stops the sort with NotSupportedException
                    // instead of guessing an order.
                    throw new NotSupportedException(" ChromType is not supported by the compare function!");
                }
            }
            // Reached when a description is null or when subtypes differ without a Target on the
            // first side.
            return 0;
        }

        /// <summary>
        /// Maps each scan type to one of five group names. The tests run in order and the first
        /// match wins, so the mixed MS/MS+MS test must stay ahead of the narrower ones. A scan type
        /// matching none of them gets a key that no table entry matches.
        /// </summary>
        private static void GetKeysForScanTypes(MSScanType ScanType1, MSScanType ScanType2, out string key1, out string key2)
        {
            key1 = string.Empty;
            key2 = string.Empty;

            bool tmpMixMSMS1 = BaseUtilities.IsScanTypeMixedMSMS_MS(ScanType1);
            if (tmpMixMSMS1)
            {
                key1 = "MixedMSMS_MS";
            }
            else if (BaseUtilities.IsScanTypeMixedMS(ScanType1))
            {
                key1 = "MixedMS";
            }
            else if (BaseUtilities.IsScanTypeMS(ScanType1))
            {
                key1 = "SingleMS";
            }
            else if (BaseUtilities.IsScanTypeMixedMSMS(ScanType1))
            {
                key1 = "MixedMS_MS";
            }
            else if (BaseUtilities.IsScanTypeMSMS(ScanType1))
            {
                key1 = "SingleMS_MS";
            }

            bool tmpMixMSMS2 = BaseUtilities.IsScanTypeMixedMSMS_MS(ScanType2);
            if (tmpMixMSMS2)
            {
                key2 = "MixedMSMS_MS";
            }
            else if (BaseUtilities.IsScanTypeMixedMS(ScanType2))
            {
                key2 = "MixedMS";
            }
            else if (BaseUtilities.IsScanTypeMS(ScanType2))
            {
                key2 = "SingleMS";
            }
            else if (BaseUtilities.IsScanTypeMixedMSMS(ScanType2))
            {
                key2 = "MixedMS_MS";
            }
            else if (BaseUtilities.IsScanTypeMSMS(ScanType2))
            {
                key2 = "SingleMS_MS";
            }

        }

        /// <summary>
        /// Orders MS chromatograms by scan-type group. Missing MSDetails, or a scan type with no
        /// group, gives 0 so that later keys decide.
        /// </summary>
        private static int CompareMSScanType(IMSChromatogram chrom1, IMSChromatogram chrom2)

        {
            if (m_scanTopLevelTable == null)
                InitScanTopLevelTable();

            if ((chrom1.Description == null) ||
                (chrom2.Description == null) ||
                (chrom1.Description.MSDetails == null) ||
                (chrom2.Description.MSDetails == null))
            {
                return 0;
            }
            MSScanType tmpMSScanType1 = chrom1.Description.MSDetails.MSScanType;
            MSScanType tmpMSScanType2 = chrom2.Description.MSDetails.MSScanType;
            string key1 = string.Empty;
            string key2 = string.Empty;
            GetKeysForScanTypes(tmpMSScanType1, tmpMSScanType2, out key1, out key2);
            if (m_scanTopLevelTable.ContainsKey(key1) && m_scanTopLevelTable.ContainsKey(key2))
            {
                int first_sort_val_by_type = m_scanTopLevelTable[key1];
                int second_sort_val_by_type = m_scanTopLevelTable[key2];

                if (first_sort_val_by_type == second_sort_val_by_type)
                {
                    // Within one group only SingleMS (3) and MixedMS_MS (4) are ranked further by
                    // the individual scan type; the other groups tie.
                    if (first_sort_val_by_type != 3 && first_sort_val_by_type != 4)
                    {
                        return 0;
                    }
                    else
                    {
                        return CompareSingleScanType(tmpMSScanType1, tmpMSScanType2);
                    }
                }
                else
                {
                    if (first_sort_val_by_type < second_sort_val_by_type)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns 0 when either scan type is missing from the single-scan table. For example,
        /// FullScanEv (4) sorts before ScanCid (11).
        /// </summary>
        private static int CompareSingleScanType(MSScanType ScanType1, MSScanType ScanType2)
        {
            if (m_singleScanTable == null)
                InitSingleScanTable();
            if (m_singleScanTable.ContainsKey(ScanType1) && m_singleScanTable.ContainsKey(ScanType2))
            {
                int index_Scan1 = m_singleScanTable[ScanType1];
                int index_Scan2 = m_singleScanTable[ScanType2];
                if (index_Scan1 == index_Scan2)
                {
                    return 0;
                }
                else
                {
                    if (index_Scan1 < index_Scan2)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }

            }

            return 0;
        }

        /// <summary>
        /// A non-empty collection sorts before an empty one. Otherwise the collection with the
        /// lowest start wins, then the one with the lowest end, then the one with fewer ranges. For
        /// example, {[100,200]} against {[100,150],[300,400]} ties on start 100, and its smallest
        /// end of 200 beats 150, so the result is 1.
        /// </summary>
        private static int CompareRangeCollections(RangeCollection col1, RangeCollection col2)
        {
            if (col1.IsEmpty() && col2.IsEmpty())
            {
                return 0;
            }
            if (col1.IsEmpty() && !col2.IsEmpty())
            {
                return 1;
            }
            if (!col1.IsEmpty() && col2.IsEmpty())
            {
                return -1;
            }

            // The empty cases have returned above, so both collections have an element 0, as the
            // two finder methods require.
            double mrng1 = FindSmallestStartInRngCollection(col1);
            double mrng2 = FindSmallestStartInRngCollection(col2);
            if (mrng1 < mrng2)
            {
                return -1;
            }
            if (mrng1 > mrng2)
            {
                return 1;
            }

            // The smallest end may come from a different range than the smallest start, because
            // each minimum is searched on its own.
            double mrng3 = FindSmallestEndInRngCollection(col1);
            double mrng4 = FindSmallestEndInRngCollection(col2);
            if (mrng3 < mrng4)
            {
                return -1;
            }
            if (mrng3 > mrng4)
            {
                return 1;
            }

            // Only the number of ranges is compared at the end; ranges beyond the two minimums are
            // never compared one by one.
            if (col1.Count < col2.Count)
            {
                return -1;
            }
            if (col1.Count > col2.Count)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Linear scan for the minimum Start. The precondition is at least one range, because
        /// element 0 seeds the search.
        /// </summary>
        private static double FindSmallestStartInRngCollection(RangeCollection rngCol)
        {
            int c = rngCol.Count;
            double smallestRng = rngCol[0].Start;
            for (int i = 1; i < c; i++)
            {
                if (smallestRng > rngCol[i].Start)
                {
                    smallestRng = rngCol[i].Start;
                }
            }

            return smallestRng;
        }

        /// <summary>
        /// Same scan as the start finder, but over End values; it also needs a non-empty
        /// collection.
        /// </summary>
        private static double FindSmallestEndInRngCollection(RangeCollection rngCol)
        {
            int c = rngCol.Count;
            double smallestRng = rngCol[0].End;
            for (int i = 1; i < c; i++)
            {
                if (smallestRng > rngCol[i].End)
                {
                    smallestRng = rngCol[i].End;
                }
            }

            return smallestRng;
        }

        /// <summary>
        /// Orders by the polarity rank in m_ionPolarityTable, for example Negative (2) before
        /// Positive (4).
        /// </summary>
        private static int ComparePolarity(IMSChromatogram chrom1, IMSChromatogram chrom2)
        {
            if (chrom1.Description == null || chrom2.Description == null)
            {
                return 0;
            }

            // MSDetails is not checked here; the only callers run after Compare has verified it on
            // both chromatograms.
            IonPolarity p1 = chrom1.Description.MSDetails.IonPolarity;
            IonPolarity p2 = chrom2.Description.MSDetails.IonPolarity;

            if (m_ionPolarityTable == null)
                InitIonPolarityTable();

            int ip1 = m_ionPolarityTable[p1];
            int ip2 = m_ionPolarityTable[p2];

            if (ip1 == ip2)
            {
                return 0;
            }
            if (ip1 < ip2)
            {
                return -1;
            }

            return 1;
        }

        /// <summary>
        /// Key order for spectral TIC and BPC: scan-type group, then the m/z of interest when both
        /// scans are MS/MS, then polarity.
        /// </summary>
        private static int CompareTICBPC(IMSChromatogram chrom1, IMSChromatogram chrom2)
        {
            if (chrom1.Description == null || chrom2.Description == null)
            {
                return 0;
            }

            int comparecode = CompareMSScanType(chrom1, chrom2);
            if (comparecode != 0)
            {
                return comparecode;
            }

            MSScanType tmpMSScanType1 = chrom1.Description.MSDetails.MSScanType;
            MSScanType tmpMSScanType2 = chrom2.Description.MSDetails.MSScanType;

            bool isMSMS1 = BaseUtilities.IsScanTypeMSMS(tmpMSScanType1);
            bool isMSMS2 = BaseUtilities.IsScanTypeMSMS(tmpMSScanType2);

            // Precursor m/z ranges mean something only for MS/MS scans, so they are compared only
            // when both sides are MS/MS.
            if (isMSMS1 & isMSMS2)
            {
                RangeCollection col1 = chrom1.Description.MSDetails.MZOfInterest;
                RangeCollection col2 = chrom2.Description.MSDetails.MZOfInterest;
                comparecode = CompareRangeCollections(col1, col2);
                if (comparecode != 0)
                {
                    return comparecode;
                }
            }

            comparecode = ComparePolarity(chrom1, chrom2);
            return comparecode;
        }

        /// <summary>
        /// Key order for extracted chromatograms: signal ranges, then scan-type group, then the
        /// MS/MS m/z of interest, then polarity. For example, an EIC of [300,301] sorts before one
        /// of [500,501], whatever their scan type.
        /// </summary>
        private static int CompareEIC(IMSChromatogram chrom1, IMSChromatogram chrom2)
        {
            if (chrom1.Description == null || chrom2.Description == null)
            {
                return 0;
            }
            RangeCollection col1 = chrom1.Description.SignalRanges;
            RangeCollection col2 = chrom2.Description.SignalRanges;

            int comparecode = CompareRangeCollections(col1, col2);
            if (comparecode != 0)
            {
                return comparecode;
            }

            comparecode = CompareMSScanType(chrom1, chrom2);
            if (comparecode != 0)
            {
                return comparecode;
            }

            bool isMSMS1 = BaseUtilities.IsScanTypeMSMS(chrom1.Description.MSDetails.MSScanType);
            bool isMSMS2 = BaseUtilities.IsScanTypeMSMS(chrom2.Description.MSDetails.MSScanType);

            if (isMSMS1 & isMSMS2)
            {
                comparecode = CompareRangeCollections(chrom1.Description.MSDetails.MZOfInterest, chrom2.Description.MSDetails.MZOfInterest);
                if (comparecode != 0)
                {
                    return comparecode;
                }
            }

            comparecode = ComparePolarity(chrom1, chrom2);
            return comparecode;
        }
        #endregion

        #region FXDataBase overrides

        /// <summary> Clears the contents of the result list.  </summary>
        public override bool ClearResults()
        {
            // Returns true only when results were actually removed; a null or already empty list
            // gives false.
            if ((ResultList != null) && (this.ResultList.Count > 0))
            {
                this.ResultList.Clear();
                return true;
            }

            return false;
        }

        /// <summary> Type-safety-testing routine </summary>
        public override bool CheckDescriptionType(IDescription description)
        {
            // Requires the exact ChromDescription type; a subclass of it does not match, because
            // Equals compares Type objects.
            Type descType = description.GetType();
            Type chromType = Type.GetType("Agilent.MassSpectrometry.DataAnalysis.ChromDescription");
            bool typeSafe = descType.Equals(chromType);
            return typeSafe;
        }
        #endregion

        #region MassSpecDataObjectBase Methods

        /// <summary> Update Titles </summary>
        /// <remarks> Any plot title instructions intended for use by viewer of this chromatogram is here included </remarks>
        protected override void VUpdateTitles()
        {
            // The guard step has already set generic titles when the source information is
            // missing, so returning here keeps those titles.
            if (!CheckAndUpdateTitle())
            {
                return;
            }

            string longTitle = string.Empty;
            string shortTitle = string.Empty;
            PSetOtherChromPlotTitleDef pSetDef = PlotTitlePolicy.TitlePSet.PSetOtherChromPlotTitleDef as PSetOtherChromPlotTitleDef;


            UpdateChromTitle(out longTitle, out shortTitle);

            // Disabling plot titles blanks only the short title; the long title is still stored.
            if (!PlotTitlePolicy.TitlePSet.EnablePlotTitles)
            {
                shortTitle = string.Empty;
            }

            BaseSetTitles(shortTitle, longTitle);            
        }

        /// <summary>
        /// Returns true only when the history's description is a ChromDescription whose data source
        /// is an AcqDataSource. Otherwise it sets "Chromatogram" as both titles and returns false.
        /// A non-null description of another type throws InvalidCastException.
        /// </summary>
        private bool CheckAndUpdateTitle()
        {
            bool hasAcqDataSource = false;
            StringBuilder title = new StringBuilder();
            IChromDescription desc = null;
            if (XYProcessingHistory != null)
            {
                desc = XYProcessingHistory.Description as ChromDescription;
                if ((XYProcessingHistory.Description != null) && (desc == null))
                {
                    throw new InvalidCastException(Resources.Invalid_ChromDescription);
                }

                if ((desc != null) && ((desc.DataSource as IAcqDataSource) is AcqDataSource))
                {
                    hasAcqDataSource = true;
                }
            }
            if (!hasAcqDataSource)
            {
                // don't have enough info to update title
                BaseSetTitles("Chromatogram", "Chromatogram");
            }

            return hasAcqDataSource;
        }

        /// <summary>
        /// Runs only after CheckAndUpdateTitle returned true, so desc and the AcqDataSource are
        /// both present when the format string below reads them.
        /// </summary>
        private void UpdateChromTitle(out string longTitle, out string shortTitle)
        {
            shortTitle = string.Empty;
            longTitle = string.Empty;
            StringBuilder dataTit = new StringBuilder();

            AcqDataSource dataSource = null;
            IChromDescription desc = null;
            if (XYProcessingHistory != null)
            {
                desc = XYProcessingHistory.Description as ChromDescription;
                if ((XYProcessingHistory.Description != null) && (desc == null))
                {
                    throw new InvalidCastException(Resources.Invalid_ChromDescription);
                }

                dataSource = desc.DataSource as AcqDataSource;
            }

            // Builds the common prefix from device name, device number, signal name and signal
            // description. For example, device "Pump", number 1, signal "A" and description
            // "Pressure" give "Pump1 - A:Pressure".
            dataTit.AppendFormat("{0}{1} - {2}:{3}",dataSource.DeviceName,dataSource.DeviceNumber,desc.SignalName, desc.SignalDescription);
            string procesingSummary = string.Empty;
            string abriviatedProcessingSummary = string.Empty;

            StringBuilder shortTit = new StringBuilder();
            StringBuilder longTit = new StringBuilder();

            longTit.AppendFormat("{0}", dataTit.ToString());
            shortTit.AppendFormat("{0}", dataTit.ToString());

            // The short title gets the abbreviated processing summary. The long title gets the
            // source name and the full summary.
            XYProcessingHistory.GetHistorySummary(out procesingSummary, out abriviatedProcessingSummary);
            if (abriviatedProcessingSummary.Length > 0)
            {
                shortTit.AppendFormat(" {0}", abriviatedProcessingSummary);
            }
            shortTitle = shortTit.ToString();

            if ((dataSource != null) && (dataSource.SourceName.Length > 0))
            {
                longTit.AppendFormat(" {0}", dataSource.SourceName);
            }   
            if (procesingSummary.Length > 0)
            {
                longTit.AppendFormat(" {0}", procesingSummary);
            }

            // Appends a marker to the long title only: one when there are no points, or another
            // when the Y limits are both exactly zero.
            IXYLimits limits = XYStore.Limits;
            if (limits.Count == 0)
            {
                longTit.Append("   ***NO DATA POINTS***");
            }
            else if (limits.YMax == 0d && limits.YMin == 0d)
            {
                longTit.Append("   ***ZERO ABUNDANCE***");
            }

            longTitle = longTit.ToString();

        }

        #endregion



        /// <summary>
        /// Returns a new Chromatogram built by the copy constructor, typed as IChromatogram.
        /// </summary>
        public IChromatogram Clone()
        {
            return VMakeClone() as IChromatogram;
        }

        #region IChromatogram Members

        /// <summary> The description for this chromatogram </summary>
        public IChromDescription Description
        {
            // Casts the base description through the IFXData interface; the result is null if the
            // stored description is not an IChromDescription.
            get { return ((IFXData)this).Description as IChromDescription; }
        }

        /// <summary> The x, y single precision limits  </summary>
        public IFXLimits Limits
        {
            get { return BaseLimits as IFXLimits; }
        }

        /// <summary> The x, y single precision data points  </summary>
        public IFXStore XYStore
        {
            get { return BaseXYStore as IFXStore; }
            // The setter goes through the explicit IXYData setter, so the FXArrayStore type check
            // and the lock apply to it as well.
            set { ((IXYData)this).XYStore = value; }
        }

        #endregion

        /// <summary> String representation of second line of title </summary>
        /// <remarks> Typically this is for signal to noise or other non-processing informaiton </remarks>
        public override string Title2
        {
            get
            {
                // A reporting title set through IRptFXData overrides the computed text until
                // ClearReportingTitles resets it to null.
                if (m_reportTitle2 != null)
                {
                    return m_reportTitle2;
                }
                else
                {
                    // The line stays empty when there is no noise result or when the noise value
                    // is zero.
                    if (NoiseResult == null || NoiseResult.NoiseValue == 0)
                    {
                        return String.Empty;
                    }
                    else
                    {
                        StringBuilder sb = new StringBuilder();
                        if (PeakList != null)
                        {
                            DataUnit dataUnit = DataUnits.XUnit;
                            DataValueType valueType = DataUnits.XValueType;

                            IPeakList peaks = PeakList;
                            IChromPeak peak = null;
                            if (peaks.Count > 0)
                            {
                                const ResultAttribute att = ResultAttribute.SignalToNoise;
                                // Picks the peak with the highest signal-to-noise value; a
                                // negative index means no peak qualified, and then only the noise
                                // text is written.
                                int which = peaks.PeakWithMaxAttribute(att, null);
                                if (which >= 0)
                                {
                                    peak = peaks[which] as IChromPeak;
                                }
                            }

                            sb.Append(NoiseResult);
                            if (peak != null)
                            {
                                string status = peak.ValueString(ResultAttribute.Status);

                                string units;
                                // Scan-number X units are shown with the pound-sign resource;
                                // other units use their abbreviation.
                                if (dataUnit == DataUnit.ScanNumber)
                                {
                                    units = Resources.PoundSign;
                                }
                                else
                                {
                                    units = BaseUtilities.GetEnumString(dataUnit, valueType, StringType.Abbreviation);
                                }
                                sb.AppendFormat(CultureInfo.CurrentUICulture, Resources.SNR_StringFormat_0_1_2,
                                                status, units, peak.SignalToNoise);
                            }
                            return sb.ToString();
                        }
                        else
                        {
                            return NoiseResult.ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts the delay parameter set for this device to a delay time in the same units, then
        /// applies it through the numeric overload.
        /// </summary>
        public override bool AdjustToDelay(IPSetDeviceDelayInfo delayTimes)
        {
            double newDelay = GetDeviceDelayFromPSet(delayTimes);
            return AdjustToDelay(newDelay);
        }

        /// <summary>
        /// Shifts this chromatogram from its current delay to newDelay. It returns false with no
        /// change when the delay is equal, and true after every part has been shifted and the
        /// change recorded.
        /// </summary>
        public override bool AdjustToDelay(double newDelay)
        {
            // The extreme double values are rejected before any data is touched.
            if (newDelay == double.MaxValue || newDelay == double.MinValue)
            {
                throw new ArgumentNullException("Delay time cannot be maxvalue or minvalue of double.");
            }
            double oldDelay = DelayTime;
            if (oldDelay == newDelay)
            {
                return false;
            }

            // The peak list takes precedence: the noise result is shifted only when there is no
            // peak list.
            if (PeakList != null)
            {
                IAdjustDelayTime chromPeak = PeakList as IAdjustDelayTime;
                chromPeak.AdjustDelayTime(oldDelay, newDelay);
            }
            else if (NoiseResult != null)
            {
                IAdjustDelayTime chromBaseline = NoiseResult as IAdjustDelayTime;
                chromBaseline.AdjustDelayTime(oldDelay, newDelay);
            }
            // The point store is shifted after the results and before base.AdjustToDelay, which
            // stores the new delay. DelayTime therefore still holds the old value while the old
            // and new values are handed down.
            if (XYStore != null)
            {
                FXArrayStore store = XYStore as FXArrayStore;
                IAdjustDelayTime adjustableXY = store;
                adjustableXY.AdjustDelayTime(oldDelay, newDelay);
            }

            base.AdjustToDelay(newDelay);

            if (Description == null || Description.DataSource == null)
                throw new ArgumentNullException("Description or DataSource for the data object is null.");
            IAcqDataSource acqDS = Description.DataSource as IAcqDataSource;
            if (acqDS == null)
                throw new InvalidCastException("Cannot cast DataSource for AcqDataSource.");
            // The annotation records the device type, device number and new delay, so the history
            // entry names which device was shifted.
            PSetDeviceDelayInfo pSet = new PSetDeviceDelayInfo(acqDS.DeviceType, acqDS.DeviceNumber, newDelay);
            ICoreList<IParameterSet> annotations = new CoreList<IParameterSet>();
            annotations.Add(pSet);
            // The history gets a clone of the description, so later edits to the live description
            // do not change the recorded entry.
            UpdateHistoryForAdjustToDelay(this, Description.Clone(), annotations);
            return true;
        }
        #region IXYData Members
        /// <summary> Point count </summary>
        public int Count
        {
            // The point count comes from the cached limits, not from the store itself.
            get { return BaseLimits.Count; }
        }

        /// <summary> The x, y single precision limits  </summary>
        IXYLimits IXYData.Limits
        {
            get { return base.BaseLimits; }
        }

        /// <summary> The x, y single precision data points  </summary>
        IXYStore IXYData.XYStore
        {
            get
            {
                return base.BaseXYStore;
            }
            set
            {
                // Replacing the store is serialized on m_myLock. Any store that is not an
                // FXArrayStore is rejected with ArgumentException, and then the old store stays in
                // place.
                lock (m_myLock)
                {
                    FXArrayStore arrayStore = value as FXArrayStore;
                    if (arrayStore == null)
                    {
                        throw new ArgumentException(Resources.Invalid_XYStorage_Type);
                    }
                    base.BaseXYStore = arrayStore;
                }
            }
        }

        /// <summary>
        /// Only the chromatogram X unit is set on the new units parameter set.
        /// </summary>
        public override IPSetUnits CreatePSetUnits()
        {
            IPSetUnits psetUnits = (IPSetUnits)new PSetUnits();
            psetUnits.ChromXValueUnitType = DataUnits.XUnit;
            return psetUnits;
        }

        /// <summary>
        /// Copies this object's precision type and digits into the slot for the current X unit:
        /// minutes, seconds or scan numbers. An unspecified unit or any other unit throws
        /// ArgumentException.
        /// </summary>
        public override IPSetPrecision CreatePSetPrecision()
        {
            PSetPrecision pset = new PSetPrecision();
            if (DataUnits.XUnit == DataUnit.Minutes)
            {
                pset.XChromMinutesPrecisionType = PrecisionType;
                pset.XChromMinutesPrecisionDigits = PrecisionDigits;
            }
            else if (DataUnits.XUnit == DataUnit.Seconds)
            {
                pset.XChromSecondsPrecisionType = PrecisionType;
                pset.XChromSecondsPrecisionDigits = PrecisionDigits;
            }
            else if (DataUnits.XUnit == DataUnit.ScanNumber)
            {
                pset.XChromScanNumbersPrecisionType = PrecisionType;
                pset.XChromScanNumbersPrecisionDigits = PrecisionDigits;
            }
            else if (DataUnits.XUnit == DataUnit.Unspecified)
            {
                throw new ArgumentException(Resources.X_DataUnit_MSChrom_Is_Unspecified);
            }
            else
            {
                throw new ArgumentException(Resources.X_Unit_MSChrom_Not_Supported);
            }

            return pset;
        }

        #endregion

        #region IRptFXData Members

        /// <summary>
        /// Stores both report titles as given; Title2 returns the second one whenever it is not
        /// null.
        /// </summary>
        void IRptFXData.SetReportingTitles(string title1, string title2)
        {
            m_reportTitle1 = title1;
            m_reportTitle2 = title2;
        }

        /// <summary>
        /// Setting both titles to null makes Title2 build its text from the noise and peak results
        /// again.
        /// </summary>
        void IRptFXData.ClearReportingTitles()
        {
            m_reportTitle1 = null;
            m_reportTitle2 = null;
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Cloning goes through the copy constructor, which passes the source to the base class as
        /// a full copy instead of a read-only wrapper.
        /// </summary>
        protected override XYDataBase VMakeClone()
        {
            return new Chromatogram(this);
        }

        IChromatogram IChromatogram.Clone()
        {
            return VMakeClone() as IChromatogram;
        }
        #endregion
    }

}
