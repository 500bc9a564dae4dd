/*
 * Tests for spectrum and chromatogram objects. The shared helpers build a five-point profile
 * spectrum peaking at 101.0 through MassSpectrumFactory, TOF calibrations from traditional or
 * polynomial steps, TIC chromatograms from an in-memory data file, and temporary files. The tests
 * cover factory round trips, read-only MS-detail wrappers, delay shifts and unit conversion,
 * normalization, history summaries, and text, XML and exchange-file output, including under a
 * decimal-comma culture. They also cover CSV and mass-list import, TOF time/mass conversion, zero
 * filling, recalibration and ICP arrays. Temporary files get GUID names under the temp path and
 * are deleted within each test.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Agilent.MassSpectrometry;
using Agilent.MassSpectrometry.DataAnalysis;
using Xunit;

namespace DACoreTypes.Tests
{
    public class DataObjectTests
    {
        /// <summary>
        /// Five points spaced 0.5 apart, with a single maximum of 200 at 101.0 and zeros at both
        /// ends. Many limit, index and output assertions depend on these values.
        /// </summary>
        static readonly double[] Mz = { 100.0, 100.5, 101.0, 101.5, 102.0 };
        static readonly float[] Heights = { 0f, 50f, 200f, 40f, 0f };

        static IPSetTofCalibration TofCal(params IPSetTofCalStep[] steps)
        {
            IPSetTofCalibration cal = new PSetTofCalibration();
            foreach (IPSetTofCalStep step in steps)
            {
                cal.AppendStep(step);
            }
            return cal;
        }

        static PSetTraditionalTofCalStep Trad(double a, double to)
        {
            PSetTraditionalTofCalStep step = new PSetTraditionalTofCalStep();
            step.SetCoefficients(a, to);
            return step;
        }

        /// <summary>
        /// The arrays are cloned so no spectrum shares the static test arrays. TOF spectra get a
        /// one-step traditional calibration, and every spectrum spans 1.0 to 1.2 min.
        /// </summary>
        static IMassSpectrumFactory Factory(SpecType type, MSStorageMode mode, double[] x, float[] y)
        {
            IMassSpectrumFactory f = new MassSpectrumFactory();
            f.SpecType = type;
            f.IonPolarity = IonPolarity.Positive;
            f.MSStage = 1;
            f.MSScanType = MSScanType.Scan;
            f.MSStorageMode = mode;
            f.XArray = (double[])x.Clone();
            f.YArray = (float[])y.Clone();
            f.MinRtInMinutes = 1.0;
            f.MaxRtInMinutes = 1.2;
            if (type == SpecType.TofSpectrum)
            {
                f.TofCalibration = TofCal(Trad(0.0005771, 1201.8));
            }
            return f;
        }

        static IMassSpectrum Spectrum(float[] y)
        {
            return Factory(SpecType.MassSpectrum, MSStorageMode.ProfileSpectrum, Mz, y).CreateMassSpectrum();
        }

        [Fact]
        public void FactoryBuildsQueriesAndTakesApartSpectra()
        {
            foreach (SpecType type in new[] { SpecType.MassSpectrum, SpecType.TofSpectrum })
            {
                foreach (MSStorageMode mode in new[] { MSStorageMode.ProfileSpectrum, MSStorageMode.PeakSpectrum })
                {
                    IMassSpectrumFactory f = Factory(type, mode, Mz, Heights);
                    Assert.True(f.IsValid);
                    IMassSpectrum ms = f.CreateMassSpectrum();
                    Assert.Equal(type == SpecType.TofSpectrum, ms is ITofSpectrum);
                    IFXLimits limits = ms.XYStore.Limits;
                    Assert.Equal(new[] { 100.0, 102.0, 200.0, 101.0 }, new[] { limits.XMin, limits.XMax, limits.YMax, limits.XAtMaxY });
                    // 101.1 lies between index 2 (101.0) and index 3 (101.5). Nearest picks 2,
                    // which is 0.1 away, while Right picks the point above, 3.
                    Assert.Equal(2, ms.XYStore.IndexAtX(101.1, ClosestType.Nearest));
                    Assert.Equal(3, ms.XYStore.IndexAtX(101.1, ClosestType.Right));
                    Assert.Equal(type, ms.Description.SpecType);
                    Assert.Equal(IonPolarity.Positive, ((IMassSpecDescription)ms.Description).MSDetails.IonPolarity);
                    Assert.False(string.IsNullOrEmpty(ms.Title));
                    Assert.NotNull(ms.CreatePSetPrecision());

                    // Initialize reads arrays and type back out of a finished spectrum, giving a
                    // factory that is valid again.
                    IMassSpectrumFactory back = new MassSpectrumFactory();
                    back.Initialize(ms);
                    Assert.Equal(Mz, back.XArray);
                    Assert.Equal(Heights, back.YArray);
                    Assert.Equal(type, back.SpecType);
                    Assert.True(back.IsValid);
                }
            }
            // A factory reused for a spectrum without peaks keeps none of the earlier one's peaks.
            IMassSpectrum withPeaks = Spectrum(Heights);
            withPeaks.PeakList = new MsPeakList<MsPeak>();
            IMassSpectrumFactory reused = new MassSpectrumFactory();
            reused.Initialize(withPeaks);
            // The second Initialize must clear the peak list taken from the first spectrum, or it
            // would leak into the next spectrum built.
            reused.Initialize(Spectrum(Heights));
            Assert.Null(reused.CreateMassSpectrum().PeakList);
            // A read-only wrapper of the MS details passes on their abundance limit and exclusion flag.
            IMassSpectrumFactory limited = Factory(SpecType.MassSpectrum, MSStorageMode.ProfileSpectrum, Mz, Heights);
            // The abundance limit set on the factory is carried into the spectrum's MS details.
            limited.AbundanceLimit = 5000.0;
            MSDetails details = (MSDetails)((IMassSpecDescription)limited.CreateMassSpectrum().Description).MSDetails;
            details.ExclusionListWasUsed = true;
            Assert.True(((MSDetails)details.Clone()).ExclusionListWasUsed);
            // The read-only wrapper passes reads and Clone through to the wrapped details, but
            // both setters throw NotSupportedException.
            MSDetails wrapped = (MSDetails)((IReadOnly)details).ReadOnly();
            Assert.Equal(5000.0, wrapped.AbundanceLimit);
            Assert.Equal(5000.0, wrapped.Clone().AbundanceLimit);
            Assert.True(wrapped.ExclusionListWasUsed);
            Assert.Throws<NotSupportedException>(() => wrapped.AbundanceLimit = 1.0);
            Assert.Throws<NotSupportedException>(() => wrapped.ExclusionListWasUsed = false);
        }
        /// <summary>
        /// One ion per scan, so each TIC point equals the given height. Scans fall at 1.0, 1.1, 1.2
        /// and so on, and the first chromatogram returned is used.
        /// </summary>
        static IChromatogram Tic(params float[] heights)
        {
            List<InMemoryScan> scans = new List<InMemoryScan>();
            for (int i = 0; i < heights.Length; i++)
            {
                scans.Add(new InMemoryScan(1.0 + 0.1 * i, MSLevel.MS, IonPolarity.Positive, double.NaN, new[] { 150.0 }, new[] { heights[i] }));
            }
            PSetExtractChrom request = new PSetExtractChrom();
            request.ChromatogramType = ChromType.TotalIon;
            return new InMemoryDataFile("mem.d", DeviceType.QTOF, MSStorageMode.ProfileSpectrum, scans).ReadChromatogram(request)[0];
        }

        [Fact]
        public void ChromatogramShiftsByDeviceDelay()
        {
            IChromatogram chrom = Tic(5f, 80f, 20f);
            Assert.False(string.IsNullOrEmpty(chrom.Title));
            IFXData copy = chrom.Clone();
            // The delay is subtracted from the times: 1.0 becomes 0.75. A second call with the
            // same delay returns false and shifts nothing further, as the x values show.
            Assert.True(((FXDataBase)chrom).AdjustToDelay(0.25));
            Assert.False(((FXDataBase)chrom).AdjustToDelay(0.25));
            double[] x = ((IFXArrayStore)chrom.XYStore).GetXArray();
            Assert.Equal(new[] { 0.75, 0.85, 0.95 }, x.Select(v => Math.Round(v, 9)));
            Assert.Equal(0.75, chrom.XYStore.Limits.XMin, 9);
            Assert.Equal(0.25, chrom.DelayTime);
            // The clone was taken before the shift, so it still starts at 1.0.
            Assert.Equal(1.0, ((IFXArrayStore)copy.XYStore).GetXArray()[0]);
            IPSetUnits seconds = new PSetUnits();
            seconds.ChromXValueUnitType = DataUnit.Seconds;
            Assert.True(copy.ConvertUnits(seconds, copy));
            // Minutes to seconds multiplies by 60: 1.0, 1.1 and 1.2 become 60, 66 and 72.
            Assert.Equal(new[] { 60.0, 66.0, 72.0 }, ((IFXArrayStore)copy.XYStore).GetXArray().Select(v => Math.Round(v, 9)));

            IRange range = new MinMaxRange(60.0, 120.0);
            range.DataUnit = DataUnit.Seconds;
            RangeCollection ranges = new RangeCollection();
            ranges.Add(range);
            // Here the delay is added to a range given in seconds: 0.5 min = 30 s moves 60–120 to
            // 90–150. A value in Thomsons is not a time, so it stays 2.0.
            DelayCalculator.Adjust(0.5, 0.0, ranges);
            Assert.Equal(new[] { 90.0, 150.0 }, new[] { range.Start, range.End });
            Assert.Equal(2.0, DelayCalculator.Adjust(0.5, 0.0, DataUnit.Thomsons, 2.0));
        }

        [Fact]
        public void NormalizationScalesTogetherOrEach()
        {
            IMassSpectrum tall = Spectrum(Heights);
            IMassSpectrum low = Spectrum(new[] { 0f, 10f, 50f, 10f, 0f });
            FXDataBase[] both = { (FXDataBase)tall, (FXDataBase)low };
            // Maxima are 200 and 50. NormalizeEach gives factors 0.5 and 2.0, bringing both to
            // 100. NormalizeAll gives both 0.5, the factor for the overall maximum of 200.
            FXDataBase.ComputeAndSetNormalizationInfo(NormalizationModes.NormalizeEach, both, null);
            Assert.Equal(new[] { 0.5, 2.0 }, new[] { tall.NormalizationInfo.ScaleFactor, low.NormalizationInfo.ScaleFactor });
            FXDataBase.ComputeAndSetNormalizationInfo(NormalizationModes.NormalizeAll, both, null);
            Assert.Equal(new[] { 0.5, 0.5 }, new[] { tall.NormalizationInfo.ScaleFactor, low.NormalizationInfo.ScaleFactor });
            Assert.Equal(NormalizationModes.NormalizeAll, low.NormalizationInfo.NormalizationMode);
        }

        [Fact]
        public void HistorySummaryCountsSteps()
        {
            IMassSpectrum ms = Spectrum(Heights);
            IMassSpectrum other = Spectrum(Heights);
            // Smooth is recorded with ms as the only operand, while Add and Subtract also list
            // other. Every step is recorded on ms's history.
            foreach (string step in new[] { "Smooth", "Add", "Smooth", "Subtract" })
            {
                List<IFXData> operands = new List<IFXData> { ms };
                if (step != "Smooth")
                {
                    operands.Add(other);
                }
                XYProcessingHistory.CreateAndFillProcessingHistory(new AlgorithmInfo(step, "", "1.0", "", new List<IParameterSet>()), operands, ms);
            }
            string summary, shortSummary;
            ms.XYProcessingHistory.GetHistorySummary(out summary, out shortSummary);
            // The expected strings are exact, so any change to abbreviations, separators or the
            // count text in GetHistorySummary breaks these asserts.
            Assert.Equal("AddSubSmoCount 2", shortSummary);
            Assert.Equal("AddLong Subtract SmoothCount 2", summary);

            // Copying the last smoothing step onto the history hands the caller the new node.
            IXYProcessingHistory copied = ms.XYProcessingHistory;
            ((XYProcessingHistory)copied).CopyInfoNode(copied.FirstOperandProcessingHistory, ref copied);
            Assert.Same(ms.XYProcessingHistory, copied.FirstOperandProcessingHistory);
            Assert.True(copied.InfoOnly);
        }

        [Fact]
        public void WritesPointsAsTextAndXml()
        {
            IMassSpectrum ms = Spectrum(Heights);
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            ms.WriteFile(path, ",", false);
            string[] lines = File.ReadAllLines(path);
            File.Delete(path);
            // WriteFile is expected to produce 7 lines. The second line is the column header, and
            // the fifth holds point 2 with x at two decimals and y as an integer. A null separator
            // gives tabs instead.
            Assert.Equal(7, lines.Length);
            Assert.StartsWith("#Point,X(", lines[1]);
            Assert.Equal("2,101.00,200", lines[4]);
            ms.WriteFile(path, null, false);
            Assert.Equal("2\t101.00\t200", File.ReadAllLines(path)[4]);
            File.Delete(path);
            // The numbers are written alike under a culture with a decimal comma.
            CultureInfo culture = CultureInfo.CurrentCulture;
            // de-DE uses a decimal comma; the text and XML output must still use a point. The
            // finally block restores the culture for other tests.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            StringWriter text = new StringWriter();
            try
            {
                ms.WriteFile(path, ",", false);
                using (XmlWriter w = XmlWriter.Create(text))
                {
                    w.WriteStartElement("points");
                    ms.WriteXML(w);
                    w.WriteEndElement();
                }
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            Assert.Equal("2,101.00,200", File.ReadAllLines(path)[4]);
            File.Delete(path);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(text.ToString());
            XmlNodeList d = doc.DocumentElement.ChildNodes;
            // One child element per point. In XML, y is written with two decimals, unlike in the
            // text file.
            Assert.Equal(5, d.Count);
            Assert.Equal("101.00", d[2].Attributes["x"].Value);
            Assert.Equal("200.00", d[2].Attributes["y"].Value);

            // A read-only wrapper of the MS details writes the wrapped details.
            text = new StringWriter();
            using (XmlWriter w = XmlWriter.Create(text))
            {
                ((IMSDetails)((IReadOnly)((IMassSpecDescription)ms.Description).MSDetails).ReadOnly()).WriteXml(w);
            }
            doc.LoadXml(text.ToString());
            Assert.Equal("Positive", doc.DocumentElement["IonPolarity"].InnerText);
        }
        [Fact]
        public void ExchangeFileRoundTripsSpectrumWithPeaks()
        {
            // Nonzero heights, with one peak per point, so the peak list can be compared point by
            // point after reading back.
            float[] y = { 10f, 50f, 200f, 40f, 5f };
            IMassSpectrum ms = Factory(SpecType.TofSpectrum, MSStorageMode.PeakSpectrum, Mz, y).CreateMassSpectrum();
            IMsPeakList peaks = new MsPeakList<MsPeak>();
            for (int i = 0; i < Mz.Length; i++)
            {
                IMsPeak peak = (IMsPeak)peaks.NewPeak;
                peak.CenterX = Mz[i];
                peak.Height = y[i];
                peaks.Add(peak);
            }
            ms.PeakList = peaks;
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            new MsExImAdapter(ms).WriteToXml(path);
            ITofSpectrum back = (ITofSpectrum)FxDataImport.ReadSingleObjectFromFile(path);
            File.Delete(path);
            Assert.Equal(Mz, ((IFXArrayStore)back.XYStore).GetXArray());
            Assert.Equal(y, ((IFXArrayStore)back.XYStore).GetYArray());
            IMsPeakList backPeaks = (IMsPeakList)back.PeakList;
            Assert.Equal(Mz, backPeaks.Cast<IMsPeak>().Select(p => p.CenterX));
            Assert.Equal(y.Select(v => (double)v), backPeaks.Cast<IMsPeak>().Select(p => p.Height));
            // The traditional step maps time to mass as ((t − to) × a)². With t − to = 1 / a, the
            // mass is exactly 1.0.
            Assert.Equal(1.0, back.Calibration.TimeToMass(1201.8 + 1.0 / 0.0005771), 9);

            // A file written under a culture with a decimal comma reads back the same.
            CultureInfo culture = CultureInfo.CurrentCulture, uiCulture = CultureInfo.CurrentUICulture;
            // Both the culture and the UI culture are switched to cover number formatting that
            // depends on either.
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
            try
            {
                new MsExImAdapter(ms).WriteToXml(path);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
                CultureInfo.CurrentUICulture = uiCulture;
            }
            back = (ITofSpectrum)FxDataImport.ReadSingleObjectFromFile(path);
            File.Delete(path);
            Assert.Equal(Mz, ((IMsPeakList)back.PeakList).Cast<IMsPeak>().Select(p => p.CenterX));
            Assert.Equal(1.0, back.Calibration.TimeToMass(1201.8 + 1.0 / 0.0005771), 9);
        }
        static string TempFile(string extension, string content)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
            File.WriteAllText(path, content);
            return path;
        }

        [Fact]
        public void CsvChromatogramAndSpectrumAreImported()
        {
            // The test expects the leading + or − in the quoted title to set the polarity. The
            // file with minutes on X reads back as a TIC chromatogram; the one in Thompsons reads
            // back as a mass spectrum.
            string chromFile = TempFile(".csv", "#\"+ TIC Scan\"\n#Point,X(Minutes),Y(Counts)\n0,1.0,10\n1,1.1,30\n2,1.2,20\n");
            IChromatogram chrom = (IChromatogram)FxDataImport.ReadSingleObjectFromFile(chromFile);
            Assert.Equal(new[] { 1.0, 1.1, 1.2 }, ((IFXArrayStore)chrom.XYStore).GetXArray());
            Assert.Equal(ChromType.TotalIon, ((IChromDescription)chrom.Description).ChromType);
            Assert.Equal(IonPolarity.Positive, ((IMSChromDescription)chrom.Description).MSDetails.IonPolarity);

            string specFile = TempFile(".csv", "#\"- Scan\"\n#Point,X(Thompsons),Y(Counts)\n0,100.0,5\n1,100.5,80\n");
            IMassSpectrum ms = (IMassSpectrum)FxDataImport.ReadSingleObjectFromFile(specFile);
            Assert.Equal(new[] { 5f, 80f }, ((IFXArrayStore)ms.XYStore).GetYArray());
            Assert.Equal(IonPolarity.Negative, ((IMassSpecDescription)ms.Description).MSDetails.IonPolarity);
            File.Delete(chromFile);
            File.Delete(specFile);
            // A .txt name is expected to be rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => FxDataImport.ReadSingleObjectFromFile("data.txt"));
        }

        [Fact]
        public void MassListFileIsCheckedAgainstSchema()
        {
            // List names join IonSource and IonPolarity, for example "ESIPositive". The file that
            // lacks IonPolarity fails with InvalidOperationException, while a missing file returns
            // false.
            string good = TempFile(".xml", "<Version>1.0</Version>" +
                "<Configuration IonSource=\"ESI\" IonPolarity=\"Positive\"><MassList><mass>121.0509</mass><mass>922.0098</mass></MassList></Configuration>" +
                "<Configuration IonSource=\"ESI\" IonPolarity=\"Negative\"><MassList><mass>112.9856</mass></MassList></Configuration>");
            string bad = TempFile(".xml", "<Configuration IonSource=\"ESI\"><MassList><mass>121.0509</mass></MassList></Configuration>");
            MassListReader reader = new MassListReader();
            Assert.True(reader.OpenMassListFile(good));
            Assert.Equal(new[] { "ESIPositive", "ESINegative" }, reader.GetMassListNames());
            Assert.Equal(new[] { 121.0509, 922.0098 }, reader.GetMasses("ESIPositive"));
            Assert.Throws<InvalidOperationException>(() => reader.OpenMassListFile(bad));
            Assert.False(reader.OpenMassListFile(good + ".missing"));
            File.Delete(good);
            File.Delete(bad);
        }

        [Fact]
        public void TofCalibrationConvertsTimeAndMass()
        {
            ITofCalibration converter = new TofCalibration();
            IPSetTofCalibration traditional = TofCal(Trad(0.0005, 1000.0));
            // With a = 0.0005 and to = 1000, t = 21000 gives ((21000 − 1000) × 0.0005)² = 10² =
            // 100.
            Assert.Equal(100.0, converter.TimeToMass(traditional, 21000.0), 9);
            Assert.Equal(21000.0, converter.MassToTime(traditional, 100.0), 6);

            PSetPolynomialTofCalStep polynomial = new PSetPolynomialTofCalStep();
            polynomial.SetCoefficients(new[] { 0.0, 0.0, 0.01, 1e-6 });
            polynomial.CoefficientUseFlags = 3;
            IPSetTofCalibration twoSteps = TofCal(Trad(0.0005, 1000.0), polynomial);
            double[] times = { 21000.0, 31000.0 };
            double[] masses = converter.TimeToMass(twoSteps, times);
            // At t = 21000 the second step takes 0.01 and 1e-6 × 21000 = 0.021 off the traditional
            // 100.
            Assert.Equal(100.0 - 0.01 - 0.021, masses[0], 9);
            // The calibration's own batch methods must agree with the converter in both
            // directions.
            Assert.Equal(times, converter.MassToTime(twoSteps, masses).Select(t => Math.Round(t, 6)));
            Assert.Equal(masses[1], twoSteps.TimesToMasses(times)[1], 9);
            Assert.Equal(times, twoSteps.MassesToTimes(masses).Select(t => Math.Round(t, 6)));

            // An empty calibration, a three-step one, and a polynomial step alone for MassToTime
            // are each expected to throw.
            Assert.Throws<ArgumentOutOfRangeException>(() => converter.TimeToMass(TofCal(), 1.0));
            Assert.Throws<NotSupportedException>(() => converter.TimeToMass(TofCal(Trad(1, 0), Trad(1, 0), Trad(1, 0)), 1.0));
            Assert.Throws<NotSupportedException>(() => converter.MassToTime(TofCal(polynomial), 1.0));
        }

        [Fact]
        public void TofSpectrumZeroFillsAndRecalibrates()
        {
            IPSetTofCalibration oldCal = TofCal(Trad(0.0005, 1000.0));
            ITofCalibration converter = new TofCalibration();
            // Times 21003 and 21004 are missing, so ZeroFill is expected to insert two zero
            // points, with masses taken from the calibration at those times.
            double[] masses = converter.TimeToMass(oldCal, new[] { 21000.0, 21001.0, 21002.0, 21005.0 });
            IMassSpectrumFactory f = Factory(SpecType.TofSpectrum, MSStorageMode.ProfileSpectrum, masses, new[] { 5f, 6f, 7f, 8f });
            f.TofCalibration = oldCal;
            ITofSpectrum tof = (ITofSpectrum)f.CreateMassSpectrum();
            tof.ZeroFill();
            IFXArrayStore store = (IFXArrayStore)tof.XYStore;
            Assert.Equal(new[] { 5f, 6f, 7f, 0f, 0f, 8f }, store.GetYArray());
            Assert.Equal(converter.TimeToMass(oldCal, 21003.0), store.GetXArray()[3], 6);
            Assert.Equal("ZeroFill", tof.XYProcessingHistory.AlgorithmInfo.Name);

            IPSetTofCalibration newCal = TofCal(Trad(0.0005, 1001.0));
            // The times are kept and the masses recomputed with the new to of 1001. The step is
            // looked up under the key "0", and coefficient 1 holds to.
            tof.Recalibrate(newCal);
            Assert.Equal(converter.TimeToMass(newCal, 21000.0), ((IFXArrayStore)tof.XYStore).GetXArray()[0], 6);
            Assert.Equal(1001.0, ((IPSetTofCalStep)tof.Calibration["0"]).GetCoefficient(1));
        }
        [Fact]
        public void IcpSpectrumKeepsItsArraysThroughClone()
        {
            IcpMassSpectrum icp = new IcpMassSpectrum();
            float[] stdDevs = { 1f, 2f, 3f, 4f, 5f };
            ((IIcpFxArrayStore)icp.XYStore).SetData(Mz, Heights, null, stdDevs, new IonDetectorMode[5], -1, new MinMaxRange(100.0, 102.0));
            IIcpMassSpectrum copy = icp.Clone();
            Assert.Equal(200.0, copy.XYStore.Limits.YMax);
            Assert.Equal(stdDevs, ((IIcpFxArrayStore)copy.XYStore).GetStdDevArray());
        }
    }
}
