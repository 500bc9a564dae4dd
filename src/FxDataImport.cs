using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Globalization;

using Agilent.MassSpectrometry.DataAnalysis;

using CoreDataDictionary = Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// FxDataImport contains static methods to translate data from an external source into the internal mass spectral format of the IFXData interface,
	/// with all the necessary description and metadata fields populated, and a processing history entry.
	/// It is presently limited to csv files containing simple points data, and the processing model of xml files saved from MH.
	/// </summary>
	public class FxDataImport
	{
		/// <summary>
		/// Reads the first object of the file; for csv the index is ignored anyway, for xml index 0
		/// is the first item.
		/// </summary>
		public static IFXData ReadSingleObjectFromFile(string filePath)
		{
			return ReadSingleObjectFromFile(filePath, 0);
		}

		/// <summary>
		/// Checks the file extension and reads the filePath accordingly, returning a MassSpectrum or Chromatogram
		/// </summary>
		public static IFXData ReadSingleObjectFromFile(string filePath, int objectIndex)
		{
			if (filePath == null || filePath.Length == 0)
			{
				throw new ArgumentException("Empty filePath");
			}

			// Only the text after the final dot counts, so "data.v2.csv" gives "csv"; a dot in a
			// folder name with no extension on the file gives a wrong extension, not this
			// exception.
			int iLastDot = filePath.LastIndexOf(@"."); // This should be the last character because of .csv or .xml
			if (iLastDot < 0)
			{
				throw new ArgumentException(BaseUtilities.GetResourceString("FilePath_Has_No_Ext", true));
			}
			string fileExtension = filePath.Substring(iLastDot + 1);
			// The comparison is ordinal and case-sensitive, so ".CSV" or ".Xml" falls through to
			// the unsupported-extension exception.
			if (fileExtension == "csv")
			{
				double[] xArray, yArray;
				string title;
				bool isChromatogram, isSpectrum;
				ReadXyArraysFromCSV(filePath, out xArray, out yArray, out title, out isChromatogram, out isSpectrum);
				if (isSpectrum)
				{
					return MakeMS(xArray, yArray, title, filePath);
				}
				else
				{
					return MakeChromatogram(xArray, yArray, title, filePath);
				}
			}
			else if (fileExtension == "xml")
			{
                MsExImAdapter msExImAdapter = new MsExImAdapter();
                int itemsInXmlFile = msExImAdapter.ItemsInXmlFile(filePath);
                // objectIndex is zero-based while the message reports it one-based, so index 3 in
                // a 3-item file reads "item number 4 ... only has 3 items". A negative index is
                // not rejected here.
                if (objectIndex >= itemsInXmlFile)
                {
                    throw new ArgumentException("Can't read item number " + (objectIndex + 1).ToString(CultureInfo.CurrentUICulture) + " from file (it only has " + itemsInXmlFile.ToString(CultureInfo.CurrentUICulture) + " items).");
                }
                msExImAdapter.ReadFromXml(filePath, objectIndex);
                Agilent.MassSpectrometry.DataAnalysis.IMassSpectrumFactory massSpectrumFactory = msExImAdapter.MassSpectrumFactory;
                // Only these spectrum types are accepted; any other item, including a
                // chromatogram, makes the single-object read throw.
                if (massSpectrumFactory.SpecType == SpecType.MassSpectrum ||
                massSpectrumFactory.SpecType == SpecType.TOFMSScan ||
                massSpectrumFactory.SpecType == SpecType.FragmentIonSpectrum ||
                massSpectrumFactory.SpecType == SpecType.AccurateMassSpectrum ||
                massSpectrumFactory.SpecType == SpecType.AccMassAndFragmentIonSpectrum)
                {
                    return massSpectrumFactory.CreateMassSpectrum();
                }
                else
                {
                    throw new ArgumentException("Xml file did not hold recognized mass spectrum data");
                }
			}
			else
			{
				throw new ArgumentException("FilePath doesn't have .csv or .xml extension");
			}
		}

        public static List<IFXData> ReadAllObjectsFromFile(string filePath)
        {
            if (filePath == null || filePath.Length == 0)
            {
                throw new ArgumentException("Empty filePath");
            }

            // Same extension rule as the single-object reader, so both methods accept and reject
            // the same paths.
            int iLastDot = filePath.LastIndexOf(@"."); // This should be the last character because of .csv or .xml
            if (iLastDot < 0)
            {
                throw new ArgumentException("FilePath has no extension");
            }
            string fileExtension = filePath.Substring(iLastDot + 1);
            if (fileExtension == "csv")
            {
                throw new NotImplementedException("Reading multiple objects from a csv file is not yet supported");
            }
            else if (fileExtension == "xml")
            {
                MsExImAdapter msExImAdapter = new MsExImAdapter();
                List<IFXData> fxData = new List<IFXData>();
                int itemsInFile = msExImAdapter.ItemsInXmlFile(filePath);
                // The same adapter is reused for each index; each ReadFromXml call replaces the
                // factory state before it is read.
                for (int fileIndex = 0; fileIndex < itemsInFile; ++fileIndex)
                {
                    msExImAdapter.ReadFromXml(filePath, fileIndex);
                    Agilent.MassSpectrometry.DataAnalysis.IMassSpectrumFactory massSpectrumFactory = msExImAdapter.MassSpectrumFactory;
                    // Items of other types are skipped without error, so the returned list can be
                    // shorter than the item count, or empty.
                    if (massSpectrumFactory.SpecType == SpecType.MassSpectrum ||
                    massSpectrumFactory.SpecType == SpecType.TOFMSScan ||
                    massSpectrumFactory.SpecType == SpecType.FragmentIonSpectrum ||
                    massSpectrumFactory.SpecType == SpecType.AccurateMassSpectrum ||
                    massSpectrumFactory.SpecType == SpecType.AccMassAndFragmentIonSpectrum)
                    {
                        IFXData spectrum = massSpectrumFactory.CreateMassSpectrum();
                        fxData.Add(spectrum);
                    }
                }
                return fxData;
            }
            else
            {
                throw new ArgumentException("FilePath doesn't have .csv or .xml extension");
            }
        }

		/// <summary>
		/// Returns empty arrays and an empty title only if no data line exists; the flags stay
		/// false unless the second comment line matches one of the two known headers exactly.
		/// </summary>
		public static void ReadXyArraysFromCSV(string strCSVFile, out double[] xArray, out double[] yArray, out string title, out bool isChromatogram, out bool isSpectrum)
		{
			isChromatogram = false;
			isSpectrum = false;
			title = string.Empty;

			xArray = new double[0];
			yArray = new double[0];

			// The reader, and with it the stream, is closed once all lines have been read.
			System.IO.FileStream FS = new System.IO.FileStream(strCSVFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);
			System.IO.TextReader TR = new System.IO.StreamReader(FS);
			string line;
			List<string> lines = new List<string>();
			int num = 0;

			string cutbackCommaString = ",";
			char[] cutbackCommaChar = cutbackCommaString.ToCharArray();

			string[] parts;

			// Taken from the MC - Import Data handler
			char commentChar = Convert.ToChar("#", CultureInfo.CurrentUICulture);
			string startComment = string.Empty;
			string dataComment = string.Empty;

			// The lines that start with a character are comments. Comments may be the source of the data.
			// The second line of comment contains whether the data is chromatogram or spectrum.
			// So read all lines, looking for comments and other lines containing comma-separated data.
			while ((line = TR.ReadLine()) != null)
			{
				if (line.Length > 0)
				{
					// Only lines whose first character is '#' count as comments; blank lines are
					// dropped and everything else is treated as data.
					if (line[0] == commentChar)
					{
						// The first comment is the title source; every later comment overwrites
						// dataComment, so the header that decides the type is the last comment
						// line in the file, not necessarily the second.
						if (startComment == string.Empty)
						{
							// Quotes are removed only when one appears after the first character,
							// which is always true for a quoted title since index 0 is '#'.
							if (line.IndexOf('"') > 0)
							{
								line = line.Replace("\"", "");
							}
							startComment = line;
						}
						else
						{
							dataComment = line;
						}
					}
					else
					{
						lines.Add(line);
					}
				}
			}
			TR.Close();

			// Load the arrays with the more interesting comma-separated data.
			int xcolumn = 0;
			int ycolumn1 = 1;
			int ycolumn2 = 2;
			// The header must match character for character, including case and the absence of
			// spaces; any variation falls back to plain two-column x,y data with no title.
			if (dataComment == "#Point,X(Minutes),Y(Counts)")
			{
				isChromatogram = true;
				xcolumn = 1;
				ycolumn1 = 2;
				ycolumn2 = 3;
				// Drops the leading '#'. Example: "#+ TIC Scan" gives the title "+ TIC Scan".
				title = startComment.Substring(1);
			}
			else if (dataComment == "#Point,X(Thompsons),Y(Counts)")
			{
				isSpectrum = true;
				xcolumn = 1;
				ycolumn1 = 2;
				ycolumn2 = 3;
				title = startComment.Substring(1);
			}
			else
			{
				xcolumn = 0;
				ycolumn1 = 1;
				ycolumn2 = 2;
			}
			xArray = new double[lines.Count];
			yArray = new double[lines.Count];
			for (num = 0; num < xArray.Length; num++)
			{
				parts = lines[num].Split(cutbackCommaChar);
				// A row needs at least ycolumn2 fields; with a header that means 3 fields (point,
				// x, y). Shorter rows are not removed, so their x and y stay 0.0 in the arrays.
				if (ycolumn2 <= parts.Length)
				{
					// Numbers are parsed with the invariant culture, so "1.5" reads the same
					// everywhere; the comma separator also rules out decimal commas in fields.
					xArray[num] = Convert.ToDouble(parts[xcolumn], CultureInfo.InvariantCulture);
					yArray[num] = Convert.ToDouble(parts[ycolumn1], CultureInfo.InvariantCulture);
				}
			}
		}

		/// <summary>
		/// xArray and yArray must be non-empty and the same length: the range reads xArray[0] and
		/// the last element, and the store is loaded with yArray.Length points.
		/// </summary>
		public static IChromatogram MakeChromatogram(double[] xArray, double[] yArray, string title, string fullFilePath)
		{
			//--------------------------------------------------------
			// Make a chromatogram to hold the data
			IMSChromatogram newChromatogram = new MSChromatogram();
			((ISpectralChromatogram)newChromatogram).XValuesAreTime = true;

			((IXYData)newChromatogram).DefaultDrawingMode = DrawingMode.barMode;
			((IXYData)newChromatogram).DefaultSuppressNegativeYValues = true;

			((IFXData)newChromatogram).SamplingPeriod = 0;
			((IFXData)newChromatogram).PeakList = null;

			//--------------------------------------------------------
			// AcquisitionMetaData - we compute info but there is really no point since the data is balled up and lost.
			// Probably did not have an attached computer anyway.
			IAcqMetaData acqMetaData = new AcquisitionMetaData();
			// For AcquisitionMetaData, we are tracking XAxisType, YAxisType, StartCross, and Interval as well as AdcTimeFactor.
			// StartCross is always 0 here,
			// and we use an AdcTimeFactor of -1 to indicate that the data is already scaled and nothing else need be done.
			double[] dStartCross = new double[xArray.Length];
			for (int iArraySize = 0; iArraySize < dStartCross.Length; iArraySize++)
			{
				dStartCross[iArraySize] = 0.0;
			}
			// Passes the x values with all-zero start crossings and an AdcTimeFactor of -1,
			// meaning the x values are already scaled.
			acqMetaData.SetData(xArray, dStartCross, -1);

			((XYDataBase)newChromatogram).AcquisitionMetaData = acqMetaData;

			//--------------------------------------------------------
			// NormalizationInfo
			INormalizationInfo norm = ((IFXData)newChromatogram).NormalizationInfo;
			norm.NormalizationMode = NormalizationModes.NotNormalized;
			norm.ScaleFactor = 1.0;
			if ((norm.XNormalizationRange) != null)
				norm.XNormalizationRange.SetEmpty();

			//--------------------------------------------------------
			// XYStore
			IFXArrayStore localStore = (((IFXData)newChromatogram).XYStore) as IFXArrayStore;
			IXYStore store = ((IFXData)newChromatogram).XYStore;

			store.PrecisionDigits = 3;
			store.PrecisionType = DisplayPrecisionType.Decimals;

			IDataUnits du = new DataUnits();
			{
				du.XValueType = DataValueType.TheDataIsX;
				du.XUnit = DataUnit.Generic;
				du.YValueType = DataValueType.Counts;
				du.YUnit = DataUnit.Counts;
			}
			store.DataUnits = du;
			store.XSamplingType = XSamplingType.LinearArray; // since we're generating indexed data

			//--------------------------------------------------------
			// XRange
			IMinMaxRange xRange = new MinMaxRange(xArray[0], xArray[xArray.Length - 1]);
			{
				xRange.DataUnit = store.DataUnits.XUnit;
				xRange.DataValueType = store.DataUnits.XValueType;
				xRange.PrecisionDigits = store.PrecisionDigits;
				xRange.PrecisionType = store.PrecisionType;
			}

			//--------------------------------------------------------
			// Load the XArray and YArray buffer
			int numPoints = yArray.Length;

			// The store keeps y as float, so counts beyond about seven significant digits lose
			// precision.
			float[] floaty = new float[numPoints];
			for (int i = 0; i < numPoints; i++)
				floaty[i] = (float)yArray[i];

			localStore.SetData(xArray, floaty, numPoints, xRange);

			//----------------------------------------------------
			// Filling up metadata

			//----------------------------------------------------
			// The ImportTitle is different from the Title in that the title will survive processing.
			// The ImportTitle tells where the data came from.
			// The Title may be extended in various ways to record further processing.
			// Get some basic chromatogram information parsed from the title.
			IonPolarity ionPolarity;
			ChromType chromType;
			int cpdNumber;
			// The title must not be null; for a headerless csv it is empty and parsing yields the
			// defaults (no polarity, TIC, no compound).
			ParseChromTitle(title, out ionPolarity, out chromType, out cpdNumber);

			//--------------------------------------------------------
			// DataSource
			IImpDataSource impDataSource = new ImpDataSource();
			{
				impDataSource.DataSourceType = DataSourceType.UserImportedFile;
				impDataSource.SourcePath = fullFilePath;
				impDataSource.ImportTitle = title;
			}

			//--------------------------------------------------------
			// MSDetails
			IMSDetails msDetails = new MSDetails();
			{
				msDetails.IonPolarity = ionPolarity;
				msDetails.MSScanType = MSScanType.Scan;
				msDetails.MSStage = 1;
				msDetails.MSStorageMode = MSStorageMode.ProfileSpectrum; // Well, it's not a spectrum. Is there a way to indicate that this is a summation chromatogram?
			}

			//--------------------------------------------------------
			// MSChromDescription
			IMSChromDescription msChromDescription = new MSChromDescription();
			{
				msChromDescription.ChromType = chromType;
				msChromDescription.MSDetails = msDetails;
				msChromDescription.MzRegionsWereExcluded = false;
				msChromDescription.ReferenceRange = new MinMaxRange();
				msChromDescription.SignalRanges = new RangeCollection();
				msChromDescription.DataSource = impDataSource;
				ICoreList<int> compoundIndex = new CoreList<int>();
				// Compound numbers are only attached for a positive number; otherwise the
				// description keeps its default list.
				if (cpdNumber > 0)
				{
					compoundIndex.Add(cpdNumber);
					msChromDescription.CompoundNumbers = compoundIndex;
				}
			}

			// dataSourceTitle is read but not used further in this method.
			string dataSourceTitle = msChromDescription.DataSource.SourceTitle;

			//----------------------------------------------------
			// Filling up Processing Record
			// Module Information
			List<IFXData> inputSpectra = new List<IFXData>();
			inputSpectra.Add(newChromatogram);
			List<IParameterSet> PSCollection = new List<IParameterSet>();
			IAlgorithmInfo module = new AlgorithmInfo("Data Import", "CSV", "1.0", @"Agilent Technologies, Inc.", PSCollection);

			// Creates mainProcessingHistory
			XYProcessingHistory.CreateAndFillProcessingHistory(module, msChromDescription, inputSpectra, newChromatogram);

			return newChromatogram;
		}

		public static IMassSpectrum MakeMS(double[] xArray, double[] yArray, string title, string fullFilePath)
		{
			IonPolarity ionPolarity = IonPolarity.Positive;
			MSScanType scanType = MSScanType.Scan;
			MSLevel msLevel = MSLevel.MS1;
			MSStorageMode storageMode = MSStorageMode.ProfileSpectrum;
			DeviceType devType = DeviceType.QuadrupoleLinearAccelerator;
			// devType is fixed just above, so isCentroid is always false here and the centroid
			// branches below do not run.
			bool isCentroid = (devType == DeviceType.TimeOfFlight) || (devType == DeviceType.ICR);

			double preCursor = (double)1.0;
			double postCursor = (double)1.0;
			int cpdNumber;
			// The values set above are overwritten by the parse, so polarity becomes NotSpecified
			// unless the title starts with a sign.
			ParseMSTitle(title, out ionPolarity, out scanType, out msLevel, out cpdNumber);

			// Finds the x of the tallest point; on ties the first one wins. With empty yArray maxX
			// stays 0.
			double maxY = Double.MinValue;
			double maxX = 0;
			for (int i = 0; i < yArray.Length; i++)
			{
				if (yArray[i] > maxY)
				{
					maxY = yArray[i];
					maxX = xArray[i];
				}
			}

			//--------------------------------------------------------
			// Make a mass spectrum to hold the data.
			MassSpectrum newSpectrum = new MassSpectrum();
			((ISpectrum)newSpectrum).BkgrndIndicator = false;

			// storageMode is fixed to ProfileSpectrum, so line drawing is always chosen.
			if (storageMode == MSStorageMode.PeakSpectrum)
			{
				((IXYData)newSpectrum).DefaultDrawingMode = DrawingMode.barMode;
			}
			else
			{
				((IXYData)newSpectrum).DefaultDrawingMode = DrawingMode.lineMode;
			}
			((IXYData)newSpectrum).DefaultSuppressNegativeYValues = true;

			if (isCentroid)
			{
				((IFXData)newSpectrum).SamplingPeriod = 1;
			}
			else
			{
				((IFXData)newSpectrum).SamplingPeriod = 0.05;
			}
			((IFXData)newSpectrum).PeakList = null;

			//--------------------------------------------------------
			// AcquisitionMetaData
			IAcqMetaData acqMetaData = new AcquisitionMetaData();
			// For AcquisitionMetaData, we are tracking XAxisType, YAxisType, StartCross, and Interval as well as AdcTimeFactor.
			double[] dInterval;
			double[] dStartCross;
			// preCursor and postCursor are both 1.0, so only the single-element arrays are built.
			if (preCursor == postCursor)
			{
				dInterval = new double[1];
				dInterval[0] = maxX;
				dStartCross = new double[1];
				dStartCross[0] = preCursor;
			}
			else
			{
				dInterval = new double[2];
				dInterval[0] = maxX;
				dInterval[1] = maxX;
				dStartCross = new double[2];
				dStartCross[0] = preCursor;
				dStartCross[1] = postCursor;
			}
			// Note the argument order differs from the chromatogram: here start crossings come
			// first and the intervals second.
			acqMetaData.SetData(dStartCross, dInterval, -1);

			((XYDataBase)newSpectrum).AcquisitionMetaData = acqMetaData;

			//--------------------------------------------------------
			// NormalizationInfo
			INormalizationInfo norm = ((IFXData)newSpectrum).NormalizationInfo;
			norm.NormalizationMode = NormalizationModes.NotNormalized;
			norm.ScaleFactor = 1.0;
			if ((norm.XNormalizationRange) != null)
				norm.XNormalizationRange.SetEmpty();

			//--------------------------------------------------------
			// XYStore
			IFXArrayStore localStore = (((IFXData)newSpectrum).XYStore) as IFXArrayStore;
			IXYStore store = ((IFXData)newSpectrum).XYStore;
			if (isCentroid)
			{
				store.PrecisionDigits = 4;
			}
			else
			{
				store.PrecisionDigits = 1;
			}
			store.PrecisionType = DisplayPrecisionType.Decimals;

			IDataUnits du = new DataUnits();
			{
				du.XValueType = DataValueType.MassOrMzOrChargeStateZ;
				du.XUnit = DataUnit.MoverZ;
				du.YValueType = DataValueType.Counts;
				du.YUnit = DataUnit.Counts;
			}
			store.DataUnits = du;
			store.XSamplingType = XSamplingType.LinearArray; // since we're generating indexed data

			//--------------------------------------------------------
			// XRange
			IMinMaxRange xRange = new MinMaxRange(xArray[0], xArray[xArray.Length - 1]);
			{
				xRange.DataUnit = store.DataUnits.XUnit;
				xRange.DataValueType = store.DataUnits.XValueType;
				xRange.PrecisionDigits = store.PrecisionDigits;
				xRange.PrecisionType = store.PrecisionType;
			}
			int numPoints = yArray.Length;

			//--------------------------------------------------------
			// Load the XArray and YArray buffer
			float[] floaty = new float[numPoints];
			for (int i = 0; i < numPoints; i++)
				floaty[i] = (float)yArray[i];

			localStore.SetData(xArray, floaty, numPoints, xRange);

			//----------------------------------------------------
			// Filling up metadata

			//----------------------------------------------------
			// The ImportTitle is different from the Title in that the title will survive processing.
			// The ImportTitle tells where the data came from.
			// The Title may be extended in various ways to record further processing.

			//--------------------------------------------------------
			// DataSource
			IImpDataSource impDataSource = new ImpDataSource();
			{
				impDataSource.DataSourceType = DataSourceType.UserImportedFile;
				impDataSource.SourcePath = fullFilePath;
				impDataSource.ImportTitle = title;
			}

			//--------------------------------------------------------
			// MSDetails

			IMSDetails msDetails = new MSDetails();
			{
				msDetails.IonPolarity = ionPolarity;
				msDetails.MSScanType = scanType;
				if (msLevel == MSLevel.MS2)
				{
					msDetails.MSStage = 2;
				}
				else
				{
					msDetails.MSStage = 1;
				}
				msDetails.MSStorageMode = storageMode;
			}

			//--------------------------------------------------------
			// MassSpecDescription
			IMassSpecDescription msSpecDescription = new MassSpecDescription();
			{
				if (isCentroid)
					msSpecDescription.SpecType = SpecType.AccurateMassSpectrum;
				else
					msSpecDescription.SpecType = SpecType.MassSpectrum;
				msSpecDescription.MSDetails = msDetails;
				msSpecDescription.DataSource = impDataSource;
				// The compound list is filled but never attached to the description, so compound
				// numbers from the title are not kept for spectra.
				ICoreList<int> compoundIndex = new CoreList<int>();
				if (cpdNumber > 0)
				{
					compoundIndex.Add(cpdNumber);
				}
			}

			string dataSourceTitle = msSpecDescription.DataSource.SourceTitle;

			//----------------------------------------------------
			// Filling up Processing Record
			// Module Information
			List<IFXData> inputSpectra = new List<IFXData>();
			inputSpectra.Add(newSpectrum);
			List<CoreDataDictionary.IParameterSet> PSCollection = new List<CoreDataDictionary.IParameterSet>();
			CoreDataDictionary.IAlgorithmInfo module = new AlgorithmInfo("Data Import", "CSV", "1.0", @"Agilent Technologies, Inc.", PSCollection);

			// Creates mainProcessingHistory
			XYProcessingHistory.CreateAndFillProcessingHistory(module, msSpecDescription, inputSpectra, newSpectrum);
			return newSpectrum;
		}
		
		/// <summary>
		/// title must not be null. A compound title looks like "[Cpd 12: ...": "Cpd" must start at
		/// index 1, and the text between it and the first colon is the number.
		/// </summary>
		private static void ParseChromTitle(string title, out IonPolarity ionPolarity, out ChromType chromType, out int cpdNumber)
		{
			ionPolarity = IonPolarity.NotSpecified;
			chromType = ChromType.TotalIonCurrent;
			cpdNumber = 0;

			string strTitle = title;
			int colonIndex = strTitle.IndexOf(':');
			int cpdStringIndex = strTitle.IndexOf("Cpd");
			if ((cpdStringIndex == 1) && (colonIndex > 0))
			{
				// This is our compound type title. Get the compound index as an int for use later.
				string strCpdNumber = strTitle.Substring(cpdStringIndex + 3, colonIndex - cpdStringIndex - 3).Trim();
				if (strCpdNumber.Length > 0)
				{
					// Parsed as a 16-bit integer, so numbers above 32767 or non-numeric text
					// throw.
					cpdNumber = Convert.ToInt16(strCpdNumber, CultureInfo.CurrentUICulture);
				}
				strTitle = strTitle.Substring(colonIndex + 1);
			}

			// Check and eliminate the polarity snippet
			// polarity can occur in either order
			int bothSignsLoc = strTitle.IndexOf("+/-");
			// Signs are looked up anywhere, but only a sign at index 0 is acted on; "+/-" is
			// tested first because it also starts with '+'.
			int positiveLoc = strTitle.IndexOf("+");
			int negativeLoc = strTitle.IndexOf("-");
			if (bothSignsLoc == 0)
			{
				ionPolarity = IonPolarity.Mixed;
				// Skips the sign and the following character. Example: "+/- TIC" leaves "TIC"; "+
				// EIC 150" leaves "EIC 150".
				strTitle = strTitle.Substring(4);
			}
			else if (positiveLoc == 0)
			{
				ionPolarity = IonPolarity.Positive;
				strTitle = strTitle.Substring(2);
			}
			else if (negativeLoc == 0)
			{
				ionPolarity = IonPolarity.Negative;
				strTitle = strTitle.Substring(2);
			}

			// Check and eliminate the ChromType snippet
			int chromTypeLoc = strTitle.IndexOf(" ");
			// The chromatogram type is the first space-delimited word; an unknown word or an empty
			// title falls back to TIC.
			string chromString = chromTypeLoc >= 0 ? strTitle.Substring(0, chromTypeLoc) : strTitle;
			switch (chromString)
			{
				case "TIC":
					chromType = ChromType.TotalIonCurrent;
					break;
				case "EIC":
					chromType = ChromType.ExtractedIon;
					break;
				case "ECC":
					chromType = ChromType.ExtractedCompound;
					break;
				case "MRM":
					chromType = ChromType.MassRangeMode;
					break;
				case "BPC":
					chromType = ChromType.BasePeak;
					break;
				default:
					chromType = ChromType.TotalIonCurrent;
					break;
			}
		}

		/// <summary>
		/// Same compound and polarity rules as ParseChromTitle; scan type and MS level are always
		/// left at their defaults.
		/// </summary>
		private static void ParseMSTitle(string title, out IonPolarity ionPolarity, out MSScanType scanType, out MSLevel msLevel, out int cpdNumber)
		{
			ionPolarity = IonPolarity.NotSpecified;
			scanType = MSScanType.Scan;
			msLevel = MSLevel.MS1;
			cpdNumber = 0;

			string strTitle = title;
			int colonIndex = strTitle.IndexOf(':');
			int cpdStringIndex = strTitle.IndexOf("Cpd");
			if ((cpdStringIndex == 1) && (colonIndex > 0))
			{
				// This is our compound type title. Get the compound index as an int for use later.
				string strCpdNumber = strTitle.Substring(cpdStringIndex + 3, colonIndex - cpdStringIndex - 3).Trim();
				if (strCpdNumber.Length > 0)
				{
					cpdNumber = Convert.ToInt16(strCpdNumber, CultureInfo.CurrentUICulture);
				}
				strTitle = strTitle.Substring(colonIndex + 1);
			}

			// Check and eliminate the polarity snippet
			// polarity can occur in either order
			int bothSignsLoc = strTitle.IndexOf("+/-");
			int positiveLoc = strTitle.IndexOf("+");
			int negativeLoc = strTitle.IndexOf("-");
			if (bothSignsLoc == 0)
			{
				ionPolarity = IonPolarity.Mixed;
				strTitle = strTitle.Substring(4);
			}
			else if (positiveLoc == 0)
			{
				ionPolarity = IonPolarity.Positive;
				strTitle = strTitle.Substring(2);
			}
			else if (negativeLoc == 0)
			{
				ionPolarity = IonPolarity.Negative;
				strTitle = strTitle.Substring(2);
			}
		}

	}
}
