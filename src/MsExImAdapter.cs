/*
 * Converts a mass spectrum held by an IMassSpectrumFactory to and from an XML layout that has one
 * Spectrum element per spectrum. Export goes through WriteToXml, which pins the culture and calls
 * DoXmlExport. That method writes the type and metadata attributes first, then child elements for
 * instrument details and calibration, then either a peak list or XY arrays with target results.
 * Import finds the requested Spectrum element and fills a new factory from its attributes and then
 * its children, so values from child elements override those derived from attributes. A TOF time
 * array read from XYData is held in m_xyTArray until all children are read and the mass
 * calibration is known, and is then converted to masses.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Text.RegularExpressions;
using System.Globalization;

using System.Xml.Serialization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
   /// <summary>
   /// Holds one factory at a time. ReadFromXml(string, int) replaces it with a new one, while
   /// ReadFromXml(XmlNode) writes into the existing one, so a reference taken from
   /// MassSpectrumFactory before a file read keeps pointing at the old data.
   /// </summary>
   public class MsExImAdapter
   {
      /// <summary>
      /// The spectrum being exported, or the one rebuilt by the last read; every import helper
      /// writes into it.
      /// </summary>
      private IMassSpectrumFactory m_factory;
      /// <summary>
      /// TOF flight times matching XArray. PrepareXDataForExport sets it for calibrated TOF profile
      /// spectra. XmlImportXYData sets it from a T array, and ReadFromXml(XmlNode) then converts it
      /// to masses and clears it.
      /// </summary>
      private double[] m_xyTArray;
      private float[] m_xyFArray;
      /// <summary>
      /// Starts with an empty factory, ready for ReadFromXml.
      /// </summary>
      public MsExImAdapter()
      {
         m_factory = new MassSpectrumFactory();
      }

      /// <summary>
      /// Loads the factory from msSpectrum so its data can be written with WriteToXml.
      /// </summary>
      public MsExImAdapter(IFXData msSpectrum)
      {
         m_factory = new MassSpectrumFactory();
         m_factory.Initialize(msSpectrum);
      }

      /// <summary>
      /// Writes a whole file: an Export root holding one Spectrum element, then a Summary whose
      /// Items count is fixed at one, which ItemsInXmlFile later reads back.
      /// </summary>
      public void WriteToXml(string xmlFilePath)
      {
         XmlTextWriter writer = null;
         try
         {
            // Encoding.Unicode writes UTF-16; the constructor creates the file or overwrites an
            // existing one.
            writer = new XmlTextWriter(xmlFilePath, Encoding.Unicode);
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 3;
            writer.WriteStartDocument();
            writer.WriteStartElement("Export");
            this.WriteToXml(writer);
            writer.WriteStartElement("Summary");
            writer.WriteElementString("Items", "1");
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndDocument();
         }
         finally
         {
            // The writer is closed even when DoXmlExport throws, for example on an unsupported
            // SpecType, so the file handle is released but the file may hold an incomplete
            // document.
            if (writer != null)
            {
               writer.Flush();
               writer.Close();
            }
         }
      }

      /// <summary>
      /// Writes only the Spectrum element into a writer the caller owns, so several spectra can
      /// share one document; the caller writes the surrounding root and summary.
      /// </summary>
      public void WriteToXml(XmlWriter writer)
      {
         // The file's numbers are read back with the invariant culture, so they are written with
         // it as well, whatever the culture of the caller.
         CultureInfo culture = CultureInfo.CurrentCulture;
         CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
         try
         {
            this.DoXmlExport(writer);
         }
         finally
         {
            CultureInfo.CurrentCulture = culture;
         }
      }

      /// <summary>
      /// Returns how many spectra the file declares, for use as the exclusive upper bound of the
      /// index passed to ReadFromXml(string, int).
      /// </summary>
      public int ItemsInXmlFile(string xmlFilePath)
      {
         XmlReaderSettings rsettings = new XmlReaderSettings();
         rsettings.ConformanceLevel = ConformanceLevel.Document;
         rsettings.IgnoreWhitespace = true;
         rsettings.IgnoreComments = true;
         XmlReader reader = null;
         int count = 0;
         try
         {
            reader = XmlReader.Create(xmlFilePath, rsettings);
            if (!reader.EOF)
            {
               count = ItemsInXmlFile(reader);
            }
            // The reader is closed and nulled on the normal path, so the finally block only has to
            // close it when parsing threw.
            reader.Close();
            reader = null;
         }
         finally
         {
            if (reader != null)
            {
               reader.Close();
            }
         }
         return count;
      }

      /// <summary>
      /// Reads the spectrumIndex-th Spectrum element (zero-based, in document order) into a new
      /// factory. An index past the last element leaves that new factory empty rather than
      /// throwing.
      /// </summary>
      public void ReadFromXml(string xmlFilePath, int spectrumIndex)
      {
         XmlReaderSettings rsettings = new XmlReaderSettings();
         rsettings.ConformanceLevel = ConformanceLevel.Document;
         rsettings.IgnoreWhitespace = true;
         rsettings.IgnoreComments = true;
         XmlReader reader = null;
         try
         {
            reader = XmlReader.Create(xmlFilePath, rsettings);
            if (!reader.EOF)
            {
               ReadFromXml(reader, spectrumIndex);
            }
            reader.Close();
            reader = null;

            // If DataSourcePath is still the empty string after the read, the factory records the
            // XML file it came from; a path read from a legacy DataSourcePath element is kept.
            if (m_factory.DataSourcePath == string.Empty)
            {
               m_factory.DataSourcePath = xmlFilePath;
            }
         }
         finally
         {
            if (reader != null)
            {
               reader.Close();
            }
         }
      }

      /// <summary>
      /// Returns the current factory; fetch it again after ReadFromXml(string, int), which swaps in
      /// a new instance.
      /// </summary>
      public IMassSpectrumFactory MassSpectrumFactory
      {
         get { return m_factory; }
      }

      /// <summary>
      /// Emits one Spectrum element. Attributes come first, including those from XmlExportMetadata,
      /// because an XmlWriter accepts no attributes once a child element has started. The body is
      /// then chosen by SpecType: a rescaled copy of the peak list, a peak list written as is, or
      /// XY data followed by target results.
      /// </summary>
      private void DoXmlExport(XmlWriter writer)
      {
         writer.WriteStartElement("Spectrum");
         writer.WriteAttributeString("type", this.SpecTypeString());
         bool profile = (m_factory.MSStorageMode == MSStorageMode.ProfileSpectrum);
         if (profile)
         {
           // bool.ToString gives "True", which bool.Parse accepts on import. Without this
           // attribute, import starts in peak-list mode and lets an MSPeaks or XYData child decide
           // the mode.
           writer.WriteAttributeString("profile", profile.ToString());
         }

         this.XmlExportMetadata(writer);
         this.XmlExportMassCalData(writer);

         if (m_factory.SpecType == SpecType.CombinedPeakList)
         {
            // Rounding, merging and scaling below act on the list that Clone returns, not on
            // m_factory.MsPeakList itself.
            IMsPeakList pkList = m_factory.MsPeakList.Clone() as IMsPeakList;
            if (m_factory.DeviceType != DeviceType.MSScan)
            {
               // For any device other than MSScan, masses are snapped to whole numbers and then
               // sorted, so peaks that now share a mass sit next to each other, as
               // RemoveDuplicateMzPeaks requires.
               MsExImAdapter.RoundGCtoUnitMass(ref pkList);
               (pkList as ISortByAttribute).Sort(ResultAttribute.CenterX);
               MsExImAdapter.RemoveDuplicateMzPeaks(ref pkList);
            }
            // Scaling runs after merging, so the tallest peak ends at 999 whatever duplicates were
            // folded into it.
            MsExImAdapter.NormalizeMsPeakList(999, ref pkList);
            XmlExportMsPeakList(writer, pkList);
         }
         else if ((m_factory.SpecType == SpecType.TargetedMS1) ||
            (m_factory.SpecType == SpecType.CompoundList_FastScreening) ||
            (m_factory.SpecType == SpecType.CompoundList_Agile) ||
            (m_factory.SpecType == SpecType.TOFMSScan) || (m_factory.CpdMiningAlgorithm == CpdMiningAlgorithm.MassHunter))
         {
            // For MFE results, MS2 spectra and any ionization other than APCI use the plain
            // writer, which keeps peaks with no ion species. MS1 APCI goes through the
            // algorithm-aware writer, which drops those peaks.
            if (m_factory.CpdMiningAlgorithm == CpdMiningAlgorithm.MFE)
            {
               if (m_factory.MSStage == 2 || m_factory.IonizationMode != IonizationMode.APCI)
               {
                  XmlExportMsPeakList(writer, m_factory.MsPeakList);
               }
               else
               {
                  XmlExportMsPeakList(writer, m_factory.MsPeakList, m_factory.CpdMiningAlgorithm);
               }
            }
            else
            {
               // Other algorithms, MassHunter included, use the algorithm-aware writer. It keeps
               // every peak for non-MFE algorithms and adds rx, isoY and isoNum where present.
               XmlExportMsPeakList(writer, m_factory.MsPeakList, m_factory.CpdMiningAlgorithm);
            }
         }
         else
         {
            // Types outside both lists, such as MSScan and Deconvoluted, are written as XYData
            // unless the algorithm is MassHunter. The TargetId block follows only when a result
            // list with a hit exists.
            this.XmlExportXyData(writer);
            this.XmlExportTgtIdResults(writer);
         }

         writer.WriteEndElement();
      }

      /// <summary>
      /// Multiplies every height by maxAbund / MaxHeight, reading MaxHeight once before the loop.
      /// Example: MaxHeight 50000 gives a factor of 0.01998, so heights 50000 and 25000 become 999
      /// and 499.5. A MaxHeight of zero makes the factor infinite or NaN, and every height follows.
      /// </summary>
      private static void NormalizeMsPeakList(double maxAbund, ref IMsPeakList pkList)
      {
         var factor = maxAbund / pkList.MaxHeight;
         foreach(var pk in pkList)
         {
            pk.Height *= factor;
         }
      }
      
      /// <summary>
      /// Snaps each CenterX to an integer with a 0.7 threshold instead of 0.5: only a fractional
      /// part above 0.7 rounds up. Example: 57.3 and 57.6 become 57, while 57.75 becomes 58.
      /// </summary>
      private static void RoundGCtoUnitMass(ref IMsPeakList pkList)
      {
         foreach(var pk in pkList)
         {
            var frac = pk.CenterX - Math.Floor(pk.CenterX);
            pk.CenterX = (frac > 0.7) ? Math.Ceiling(pk.CenterX) : Math.Floor(pk.CenterX);
         }
      }

      /// <summary>
      /// Merges neighbours with exactly equal CenterX, keeping the earlier peak with the larger of
      /// the two heights; all other values of the removed peak are dropped. The list must be sorted
      /// by CenterX so equal masses are adjacent. Walking backwards keeps the indices still to be
      /// visited valid after RemoveAt. Example: masses 57, 57, 57 with heights 10, 30, 20 collapse
      /// in two steps to one peak of height 30.
      /// </summary>
      private static void RemoveDuplicateMzPeaks(ref IMsPeakList pkList)
      {
         if (pkList.Count < 2)
         {
            return;
         }
         for (var idx = pkList.Count - 1; idx > 0; idx--)
         {
            var pk2 = pkList[idx] as IMsPeak;
            var pk1 = pkList[idx - 1] as IMsPeak;

            if (pk2.CenterX == pk1.CenterX)
            {
               pk1.Height = Math.Max(pk2.Height, pk1.Height);
               pkList.RemoveAt(idx);  
            }
         }
      }

      /// <summary>
      /// Maps SpecType to the type attribute. ParseSpecType is its inverse, so a value added here
      /// needs a case there. Stage-bearing forms append MSStage; for example, a TOF scan at stage 2
      /// gives "TOF-MS2".
      /// </summary>
      private string SpecTypeString()
      {
         SpecType specType = m_factory.SpecType;
         switch (specType)
         {
            case SpecType.CombinedPeakList:
               return "AMDIS";
            case SpecType.Deconvoluted:
               return "Deconvoluted";
            case SpecType.CompoundList_Agile:
               return "FbF";
            case SpecType.MSScan:
               return string.Format("MS{0}", m_factory.MSStage);
            case SpecType.TargetedMS1:
               return "MFE";
            case SpecType.TOFMSScan:
               return string.Format("TOF-MS{0}", m_factory.MSStage);
            case SpecType.CompoundList_FastScreening:
               return string.Format("Lib-MS{0}", m_factory.MSStage);

         }
         // Any other SpecType throws after DoXmlExport has already started the Spectrum element,
         // so the exception leaves the document unfinished.
         string msg = "We do not currently support export of SpecType: " + m_factory.SpecType.ToString();
         throw new NotImplementedException(msg);
      }

      /// <summary>
      /// Writes the optional attributes, each only when it carries a value (a positive number or a
      /// non-default enum). It then writes the child elements for MS details, retention range,
      /// device and m/z of interest. The attribute calls must stay above the first
      /// WriteStartElement in this method.
      /// </summary>
      private void XmlExportMetadata(XmlWriter writer)
      {
         if (m_factory.AbundanceLimit > 0)
         {
            writer.WriteAttributeString("satLimit", m_factory.AbundanceLimit.ToString(CultureInfo.InvariantCulture));
         }
         if (m_factory.NumberOfScans > 0)
         {
            writer.WriteAttributeString("scans", m_factory.NumberOfScans.ToString(CultureInfo.InvariantCulture));
         }
         // The enum name is written; import reads it back with a case-sensitive Enum.Parse.
         if (m_factory.CpdMiningAlgorithm != CpdMiningAlgorithm.Unspecified)
         {
            writer.WriteAttributeString("cpdAlgo", m_factory.CpdMiningAlgorithm.ToString());
         }

         if (m_factory.DelayTimeInMinutes > 0)
         {
            writer.WriteAttributeString("delay", m_factory.DelayTimeInMinutes.ToString(CultureInfo.InvariantCulture));
         }

         // MSDetails is written only for these device types. For every other device it is left
         // out, so on import MSScanType stays as ParseSpecType set it.
         DeviceType devType = m_factory.DeviceType;
         switch (devType)
         {
            case DeviceType.SQScan:
            case DeviceType.TOFScan:
            case DeviceType.MSScan:
            case DeviceType.QTOF:
            case DeviceType.TripleQuad:
               this.XmlExportMsDetails(writer);
               break;
         }

         // Only a single range is written, inside an RTRanges wrapper, with three decimals. A
         // positive maximum is what signals that a range exists. Import merges every RTRange in
         // the wrapper into one span.
         if (m_factory.MaxRtInMinutes > 0)
         {
            writer.WriteStartElement("RTRanges");
            writer.WriteStartElement("RTRange");
            writer.WriteAttributeString("min", string.Format(CultureInfo.InvariantCulture, "{0:F3}", m_factory.MinRtInMinutes));
            writer.WriteAttributeString("max", string.Format(CultureInfo.InvariantCulture, "{0:F3}", m_factory.MaxRtInMinutes));
            writer.WriteEndElement();
            writer.WriteEndElement();
         }

         // Device types are written as enum names. On import the Device child is read after the
         // attributes, so it overrides any DeviceType that ParseSpecType set for TOF types.
         if (m_factory.DeviceType != DeviceType.Other)
         {
            writer.WriteStartElement("Device");
            writer.WriteAttributeString("type", m_factory.DeviceType.ToString());
            if (m_factory.DeviceNumber > 0)
            {
               writer.WriteAttributeString("num", m_factory.DeviceNumber.ToString(CultureInfo.InvariantCulture));
            }
            writer.WriteEndElement();
         }

         if (m_factory.MzOfInterest.Count > 0)
         {
            writer.WriteStartElement("MzOfInterest");
            if ((m_factory.MzOfInterest.Count > 0) && (m_factory.ZOfInterest > 0))
            {
               writer.WriteAttributeString("z", m_factory.ZOfInterest.ToString(CultureInfo.InvariantCulture));
            }
            // The m/z values use the same decimal count as the peak data, chosen by MzXDigits from
            // SpecType and storage mode.
            int digits = this.MzXDigits();
            foreach (double mz in m_factory.MzOfInterest)
            {
               writer.WriteElementString("mz", FormatDouble(mz, digits));
            }
            writer.WriteEndElement();
         }
      }

      /// <summary>
      /// Writes instrument settings as short attributes: scanType, is, p (+ or -), ce and fv. Zero
      /// enum values for scan type and ionization are left out, as are polarities other than
      /// positive or negative.
      /// </summary>
      private void XmlExportMsDetails(XmlWriter writer)
      {
         writer.WriteStartElement("MSDetails");
         if (m_factory.MSScanType != 0)
         {
            writer.WriteAttributeString("scanType", m_factory.MSScanType.ToString());
         }
         if (m_factory.IonizationMode != 0)
         {
            writer.WriteAttributeString("is", m_factory.IonizationMode.ToString());
         }
         switch (m_factory.IonPolarity)
         {
            case IonPolarity.Positive:
               writer.WriteAttributeString("p", "+");
               break;
            case IonPolarity.Negative:
               writer.WriteAttributeString("p", "-");
               break;
            case IonPolarity.MultipleEnumValues:
               break;
            case IonPolarity.Other:
               break;
         }
         // A dynamic collision energy is written as "*". A fixed one is written with one decimal
         // and a V suffix, so 20 gives "20.0V"; zero is written only for the MSnScan subtype.
         // These formats use the current culture, which WriteToXml has set to invariant, and
         // XmlImportMSDetails strips the V before parsing.
         if (m_factory.CollisionIsDynamic)
         {
            writer.WriteAttributeString("ce", "*");
         }
         else if ((m_factory.CollisionEnergy > 0) || ((m_factory.CollisionEnergy == 0) && (m_factory.SpecSubType == SpecSubType.MSnScan)))
         {
            writer.WriteAttributeString("ce", string.Format("{0:F1}V", m_factory.CollisionEnergy));
         }
         // Same encoding as ce: "*" when dynamic, otherwise the voltage with one decimal and a V,
         // written only when positive.
         if (m_factory.FragmentorIsDynamic)
         {
             writer.WriteAttributeString("fv", "*");
         }
         else if (m_factory.FragmentorVoltage > 0)
         {
            writer.WriteAttributeString("fv", string.Format("{0:F1}V", m_factory.FragmentorVoltage));
         }
         writer.WriteEndElement();
      }

      /// <summary>
      /// Writes each TOF calibration step as a CalStep with its formula, its polynomial usage
      /// flags, its coefficient count and its C_0..C_n values. Nothing is written when there is no
      /// calibration or it has no steps.
      /// </summary>
      private void XmlExportMassCalData(XmlWriter writer)
      {
         IPSetTofCalibration tofCal = m_factory.TofCalibration;
         if ((tofCal == null) || (tofCal.StepCount == 0))
         {
            return;
         }
         int stepCount = tofCal.StepCount;
         writer.WriteStartElement("MassCalibration");
         for (int step = 0; step < tofCal.StepCount; step++)
         {
            // Steps are looked up by their index as an invariant string key: "0", "1" and so on.
            IPSetTofCalStep cStep = tofCal[step.ToString(CultureInfo.InvariantCulture)] as IPSetTofCalStep;
            PSetPolynomialTofCalStep polyStep = cStep as PSetPolynomialTofCalStep;
            writer.WriteStartElement("CalStep");
            writer.WriteAttributeString("form", cStep.CalibrationFormula.ToString());
            if (polyStep != null)
            {
               // Only polynomial steps carry CoefficientUse; the node importer rejects that
               // element for any other formula.
               writer.WriteElementString("CoefficientUse", polyStep.CoefficientUseFlags.ToString(CultureInfo.InvariantCulture));
            }
            // Count is written before the coefficients because both importers size the coefficient
            // array from it and refuse a C_ element that comes earlier.
            writer.WriteElementString("Count", cStep.CoefficientCount.ToString(CultureInfo.InvariantCulture));
            for (int q = 0; q < cStep.CoefficientCount; q++)
            {
               string name = string.Format(CultureInfo.CurrentUICulture, "C_{0}", q);
               // The R format writes enough digits for the double to parse back to the same value,
               // so the calibration survives a round trip.
               string value = string.Format(CultureInfo.InvariantCulture, "{0:R}", cStep.GetCoefficient(q));
               writer.WriteElementString(name, value);
            }
            writer.WriteEndElement();
         }
         writer.WriteEndElement();
      }

		/// <summary>
		/// Writes the best or first hit of the first IFbfResultList among the factory results as a
		/// TargetId element. If there is no result list, or it yields no hit, nothing is written.
		/// </summary>
		private void XmlExportTgtIdResults(XmlWriter writer)
		{
			IFbfResult matchResult = null;
			foreach (var res in m_factory.Results)
			{
				if (res is IFbfResultList)
				{
					IFbfResultList resList = res as IFbfResultList;
					matchResult = resList.BestOrFirstHit;
					break;
				}
			}

			if (matchResult == null)
			{
				return;
			}

			int digits = this.MzXDigits();
			writer.WriteStartElement("TargetId");
			if (matchResult.TargetFormula != string.Empty)
			{
				writer.WriteElementString("TgtFormula", matchResult.BareFormula);
			}
			// The target mass uses the m/z decimal count; the score always has two decimals.
			writer.WriteElementString("TgtMass", FormatDouble(matchResult.TargetMass, digits));
			writer.WriteElementString("Score", FormatDouble(matchResult.MatchScore, 2));
			// Species are collected in first-seen order without duplicates, so each evidence peak
			// can refer to its species by a 1-based index into the IonSpecies list. Example: peaks
			// with species A, A, B give S_1 = A and S_2 = B, with s values 1, 1, 2.
			if (matchResult.Count > 0)
			{
				var speciesList = new List<string>();
				foreach (IMsPeakInfo pk in matchResult)
				{
					string qualIonSpecies = pk.IonSpecies;
					if (!speciesList.Contains(qualIonSpecies))
					{
						speciesList.Add(qualIonSpecies);
					}
				}
				this.XmlExport_Species(writer, speciesList);
				writer.WriteStartElement("EvidencePeaks");
				foreach (IMsPeakInfo pk in matchResult)
				{
					writer.WriteStartElement("p");
					writer.WriteAttributeString("x", FormatDouble(pk.Mz, digits));
               // cx is written only when a calculated m/z exists; NaN marks its absence.
               if (!Double.IsNaN(pk.CalculatedMz))
               {
                  writer.WriteAttributeString("cx", FormatDouble(pk.CalculatedMz, digits));
               }
               // Every species was added to the list above, so IndexOf finds it and s is at least
               // 1.
               int speciesIdx = speciesList.IndexOf(pk.IonSpecies) + 1;
					writer.WriteAttributeString("s", speciesIdx.ToString(CultureInfo.InvariantCulture));
					writer.WriteAttributeString("y", FormatDouble(pk.Abundance, 2));
               // saturated is written only when true, as "True".
               if (pk.Saturated)
               {
                  writer.WriteAttributeString("saturated", true.ToString());
               }
               writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

      /// <summary>
      /// Writes the species list as S_1, S_2 ... elements, numbered from 1 to match the s
      /// attributes of the evidence peaks.
      /// </summary>
      private void XmlExport_Species(XmlWriter writer, List<string> speciesList)
      {
         writer.WriteStartElement("IonSpecies");
         for (int idx = 0; idx < speciesList.Count; idx++)
         {
            string name = string.Format(CultureInfo.CurrentUICulture, "S_{0}", idx + 1);
            string value = speciesList[idx];
            writer.WriteElementString(name, value);
         }
         writer.WriteEndElement();
      }

      /// <summary>
      /// Positions on the first Summary element and parses the text of the first element inside it,
      /// normally Items. A file with no Summary, or whose first child is empty, counts as one
      /// spectrum. Text that is not an integer makes XmlConvert throw.
      /// </summary>
      int ItemsInXmlFile(XmlReader reader)
      {
         int count = 1;
         reader.ReadToFollowing("Summary");
         if (reader.EOF)
         {
            return count;
         }
         reader.Read();
         // Skips non-element nodes between Summary's start tag and its first child.
         while (reader.NodeType != XmlNodeType.Element)
         {
            reader.Read();
         }
         if (reader.IsStartElement())
         {
            if (reader.IsEmptyElement)
            {
               return count;
            }
            while (reader.NodeType != XmlNodeType.Text)
            {
               reader.Read();
            }
            count = XmlConvert.ToInt32(reader.ReadString());
         }
         return count;
      }

      /// <summary>
      /// Fills the current factory from one Spectrum element without clearing it first, and ignores
      /// elements with any other name. Attributes are handled first, then children in document
      /// order. So a child such as MSDetails or Device overrides what ParseSpecType derived from
      /// the type attribute, and the last MSPeaks or XYData child decides the storage mode.
      /// </summary>
      public void ReadFromXml(XmlNode specNode)
      {
         if (specNode.Name != "Spectrum")
         {
            return;
         }
         // Peak-list mode is the starting point; the profile attribute or an XYData child switches
         // to profile mode.
         m_factory.MSStorageMode = MSStorageMode.MSPeakList;
         foreach (XmlAttribute attrib in specNode.Attributes)
         {
            string name = attrib.Name;
            switch (name)
            {
               case "profile":
                  bool isProfile = bool.Parse(attrib.Value);
                  if (isProfile)
                  {
                     m_factory.MSStorageMode = MSStorageMode.ProfileSpectrum;
                  }
                  break;

               case "type":
                  this.ParseSpecType(attrib.Value);
                  break;

               case "satLimit":
                  m_factory.AbundanceLimit = double.Parse(attrib.Value, CultureInfo.InvariantCulture);
                  break;

               case "scans":
                  m_factory.NumberOfScans = int.Parse(attrib.Value, CultureInfo.InvariantCulture);
                  break;

               case "cpdAlgo":
                  // A cpdAlgo name not in CpdMiningAlgorithm makes Enum.Parse throw. A legacy
                  // CpdMiningAlgorithm child, read afterwards by the reader-based path, overrides
                  // this value.
                  m_factory.CpdMiningAlgorithm = (CpdMiningAlgorithm)Enum.Parse(typeof(CpdMiningAlgorithm), attrib.Value);
                  break;
            }
         }

         bool haveMsPeakListNodes = false;
         bool haveXYNodes = false;
         foreach (XmlNode node in specNode.ChildNodes)
         {
            switch (node.Name)
            {
               case "Device":
                  this.XmlImportDevice(node);
                  break;

               case "MassCalibration":
                  this.XmlImportMassCalibration(node);
                  break;

               case "MSDetails":
                  this.XmlImportMSDetails(node);
                  break;

               // MSPeaks should follow MSDetails, because XmlImportMsPeakList reads IonPolarity to
               // sign charges; the exporter writes MSDetails first.
               case "MSPeaks":
                  this.XmlImportMsPeakList(node);
                  haveMsPeakListNodes = true;
                  m_factory.MSStorageMode = MSStorageMode.MSPeakList;
                  break;

               case "MzOfInterest":
                  this.XmlImportMzOfInterest(node);
                  break;

               // A bare RTRange directly under Spectrum is read as a single range; the RTRanges
               // wrapper may hold several ranges, which are merged.
               case "RTRange":
                  this.XmlImportOnlyRTRange(node);
                  break;

               case "RTRanges":
                  this.XmlImportRTRanges(node);
                  break;

               // XYData may leave a time array in m_xyTArray instead of setting XArray; it is
               // converted after the loop.
               case "XYData":
                  XmlImportXYData(node);
                  haveXYNodes = true;
                  m_factory.MSStorageMode = MSStorageMode.ProfileSpectrum;
                  break;
            }
         }
         // Conversion waits until every child is read, so MassCalibration may come before or after
         // XYData. Without a calibration that can convert times, the import throws.
         if (m_xyTArray != null)
         {
            var converter = m_factory.TofCalibration as ITofTimeMassConverter;
            if (converter == null)
            {
               throw new Exception("Can't convert T array to m/z without calibration");
            }
            m_factory.XArray = converter.TimesToMasses(m_xyTArray);
            m_xyTArray = null;
         }
         // With peaks but no XY data, the sampling type follows the scan type: TOF MS and
         // selected-ion scans are marked Continuum, and anything else Peaks.
         if (haveMsPeakListNodes && (!haveXYNodes))
         {
            if ((m_factory.MSScanType == MSScanType.TOFMS) || (m_factory.MSScanType == MSScanType.SelectedIon))
            {
               m_factory.XSamplingType = XSamplingType.Continuum;
            }
            else
            {
               m_factory.XSamplingType = XSamplingType.Peaks;
            }
         }
      }
      
      /// <summary>
      /// Rebuilds a new factory from the Spectrum element at the zero-based index; elements of
      /// the older layout (CpdMiningAlgorithm, DataSource, DataSourcePath) are read from it too.
      /// </summary>
      private void ReadFromXml(XmlReader reader, int spectrumIndex)
      {
         // The factory is replaced before searching, so an index past the last Spectrum leaves a
         // fresh, empty factory. The time array is cleared so nothing from an earlier read is
         // converted.
         m_factory = new MassSpectrumFactory();
         m_xyTArray = null;
         // ReadToFollowing also finds Spectrum elements nested at any depth; each match advances
         // index by one.
         for (int index = 0; reader.ReadToFollowing("Spectrum"); index++)
         {
            if (index == spectrumIndex)
            {
               // ReadNode consumes the whole element into a detached node, which
               // ReadFromXml(XmlNode) and the legacy loop below both walk.
               XmlNode specNode = new XmlDocument().ReadNode(reader);
               ReadFromXml(specNode);
               // These legacy elements are read after the node import, so they override the
               // cpdAlgo attribute and fill the data source fields that the attribute-based import
               // does not set.
               foreach (XmlNode child in specNode.ChildNodes)
               {
                  // Each child gets its own reader, placed on its start tag by Read(), as the
                  // reader-based importers expect.
                  XmlReader childReader = new XmlNodeReader(child);
                  childReader.Read();
                  switch (child.Name)
                  {
                     case "CpdMiningAlgorithm":
                        XmlImportCpdMiningAlgorithm(childReader);
                        break;
                     case "DataSource":
                        XmlImportDataSource(childReader);
                        break;
                     case "DataSourcePath":
                        XmlImportDataSourcePath(childReader);
                        break;
                  }
               }
               return;
            }
         }
      }

      /// <summary>
      /// Parses the text of a CpdMiningAlgorithm element as an enum name. An empty element leaves
      /// the value unchanged, and an unknown name makes Enum.Parse throw.
      /// </summary>
      private void XmlImportCpdMiningAlgorithm(XmlReader reader)
      {
         if (reader.IsStartElement())
         {
            if (reader.IsEmptyElement)
            {
               reader.Read();
               return;
            }
            while (reader.NodeType != XmlNodeType.Text)
            {
               reader.Read();
            }
            string textValue = reader.ReadString();
            m_factory.CpdMiningAlgorithm = (CpdMiningAlgorithm)Enum.Parse(typeof(CpdMiningAlgorithm), textValue);
         }
      }

      /// <summary>
      /// Same pattern as XmlImportCpdMiningAlgorithm, for the DataSourceType enum.
      /// </summary>
      private void XmlImportDataSource(XmlReader reader)
      {
         if (reader.IsStartElement())
         {
            if (reader.IsEmptyElement)
            {
               reader.Read();
               return;
            }
            while (reader.NodeType != XmlNodeType.Text)
            {
               reader.Read();
            }
            string textValue = reader.ReadString();
            m_factory.DataSourceType = (DataSourceType)Enum.Parse(typeof(DataSourceType), textValue);
         }
      }

      /// <summary>
      /// Same pattern, storing the text as is. ReadFromXml(string, int) falls back to the file path
      /// only when DataSourcePath is still empty.
      /// </summary>
      private void XmlImportDataSourcePath(XmlReader reader)
      {
         if (reader.IsStartElement())
         {
            if (reader.IsEmptyElement)
            {
               reader.Read();
               return;
            }
            while (reader.NodeType != XmlNodeType.Text)
            {
               reader.Read();
            }
            string textValue = reader.ReadString();
            m_factory.DataSourcePath = textValue;
         }
      }

      /// <summary>
      /// Reads the type and num attributes. Type must be an exact DeviceType name; num is parsed
      /// with the current culture, which reads plain integers the same way.
      /// </summary>
      private void XmlImportDevice(XmlNode node)
      {
         if (node.Name != "Device")
         {
            return;
         }
         foreach (XmlAttribute attrib in node.Attributes)
         {
            switch (attrib.Name)
            {
               case "type":
                  m_factory.DeviceType = (DeviceType)Enum.Parse(typeof(DeviceType), attrib.Value);
                  break;
               case "num":
                  m_factory.DeviceNumber = int.Parse(attrib.Value);
                  break;
            }
         }
      }

      /// <summary>
      /// Builds a new calibration from each CalStep child in order and replaces the factory's
      /// calibration, even when there are no steps. A malformed step throws out of the whole
      /// import.
      /// </summary>
      private void XmlImportMassCalibration(XmlNode node)
      {
         if (node.Name != "MassCalibration")
         {
            return;
         }
         IPSetTofCalibration calCoef = new PSetTofCalibration();
         foreach (XmlNode child in node.ChildNodes)
         {
            if (child.Name == "CalStep")
            {
               IPSetTofCalStep tofStep = XmlImportOneCalStep(child);
               calCoef.AppendStep(tofStep);
            }
         }
         m_factory.TofCalibration = calCoef;
      }

      /// <summary>
      /// Reader-based version. An empty MassCalibration element sets the calibration to null;
      /// otherwise its subtree goes to XmlImportCalSteps, which returns null when no CalStep is
      /// found.
      /// </summary>
      private void XmlImportMassCalibration(XmlReader reader)
      {
         if (reader.IsStartElement())
         {
            IPSetTofCalibration calCoef = null;
            if (reader.IsEmptyElement)
            {
               reader.Read();
            }
            else
            {
               // A subtree reader keeps XmlImportCalSteps from reading past the MassCalibration
               // end tag; closing it leaves the outer reader on that end tag.
               var specReader = reader.ReadSubtree();
               specReader.Read();
               calCoef = XmlImportCalSteps(specReader);
               specReader.Close();
            }
            m_factory.TofCalibration = calCoef;
         }
      }

      /// <summary>
      /// Walks sibling CalStep elements, parsing each through its own subtree reader. The
      /// calibration object is created only once a step parses, so a wrapper with no steps gives
      /// null.
      /// </summary>
      private IPSetTofCalibration XmlImportCalSteps(XmlReader reader)
      {
         IPSetTofCalibration result = null;
         if (reader.ReadToDescendant("CalStep"))
         {
            do
            {
               var calReader = reader.ReadSubtree();
               calReader.Read();
               var pset = this.XmlImportOneCalStep(calReader);
               if (pset != null)
               {
                  if (result == null)
                  {
                     result = new PSetTofCalibration();
                  }
                  result.AppendStep(pset);
               }
               calReader.Close();
               // After the subtree reader closes, the outer reader is moved onto an end tag so
               // that ReadToNextSibling looks for the next CalStep at the same depth.
               while (reader.NodeType != XmlNodeType.EndElement)
               {
                  reader.Read();
               }
            }
            while (reader.ReadToNextSibling("CalStep"));
         }
         return result;
      }

      /// <summary>
      /// Parses one CalStep node into a traditional or polynomial step. A missing form, or any
      /// other value, throws NotSupportedException. Count must come before any C_ element, because
      /// until then count is 0 and every index fails the range test. After the loop, every
      /// coefficient from 0 to Count-1 must be set. Example: Count 2 with C_0 and C_1 is accepted;
      /// Count 2 with only C_0 throws "C_1 not specified".
      /// </summary>
      private static IPSetTofCalStep XmlImportOneCalStep(XmlNode node)
      {
         if (node.Name != "CalStep")
         {
            return null;
         }
         TofCalibrationFormula formula = TofCalibrationFormula.Unspecified;
         if(node.Attributes.GetNamedItem("form") != null)
         {
            formula = (TofCalibrationFormula) Enum.Parse(typeof(TofCalibrationFormula), node.Attributes["form"].Value);
         }

         IPSetTofCalStep step = null;
         switch (formula)
         {
            case TofCalibrationFormula.Traditional: 
               step = new PSetTraditionalTofCalStep();
               break;
            case TofCalibrationFormula.Polynomial:
               step = new PSetPolynomialTofCalStep();
               break;
            default:
               throw new NotSupportedException("Unsupported form specified for MassCalibraton CalStep");
         }

         int count = 0;
         double[] coefs = null;
         foreach (XmlNode child in node.ChildNodes)
         {
            switch (child.Name)
            {
               case "Count":
                  count = int.Parse(child.InnerText);
                  // A count above the number of child nodes could never be filled, so it is
                  // rejected before the array is allocated.
                  if ((count < 0) || (count > node.ChildNodes.Count))
                  {
                     throw new ArgumentException(string.Format("Invalid coefficient count {0} for MassCalibration CalStep", count));
                  }
                  // NaN marks coefficients not yet seen, which the check after the loop detects.
                  coefs = new double[count];
                  for (int q = 0; q < count; q++)
                  {
                     coefs[q] = double.NaN;
                  }
                  break;

               case "CoefficientUse":
                  if (!(step is PSetPolynomialTofCalStep))
                  {
                     throw new ArgumentException("Unexpected CoefficientUse flags for non-polynomial calibration.");
                  }
                  (step as PSetPolynomialTofCalStep).CoefficientUseFlags = long.Parse(child.InnerText);
                  break;

               default:
                  if (!(child.Name.StartsWith("C_")))
                  {
                     throw new ArgumentException("Invalid coefficent format: expected C_0, found " + child.Name);
                  }
                  // The index is the name's trailing digits, so C_12 gives 12; a name with no
                  // trailing digits makes int.Parse throw.
                  int index = int.Parse(Regex.Match(child.Name, @"\d+$").Value);
                  if (index >= count)
                  {
                     throw new IndexOutOfRangeException(string.Format("Unexpected coefficient {0}: expected only {1} coefficients.", child.Name, count));
                  }
                  coefs[index] = double.Parse(child.InnerText, CultureInfo.InvariantCulture);
                  break;
            }
         }
         for(int q = 0; q < count; q++)
         {
            if (Double.IsNaN(coefs[q]))
            {
               throw new Exception(String.Format("C_{0} not specified", q));
            }
         }
         step.CalibrationFormula = formula;
         step.SetCoefficients(coefs);
         return step;
      }
      
      /// <summary>
      /// Reader-based parse of one CalStep, with the reader on its start tag. It reads the form
      /// attribute, then walks nodes up to the CalStep end tag, handling Count, CoefficientUse and
      /// C_n elements and skipping nodes that are not elements. The rules match the node version:
      /// one Count, placed before the coefficients, indices in range, and every coefficient
      /// present.
      /// </summary>
      private IPSetTofCalStep XmlImportOneCalStep(XmlReader reader)
      {
         IPSetTofCalStep step = null;
         int numAttributes = reader.AttributeCount;
         TofCalibrationFormula formula = TofCalibrationFormula.Unspecified;
         for (int q = 0; q < numAttributes; q++)
         {
            reader.MoveToAttribute(q);
            if (reader.Name == "form")
            {
               string calFormulaStr = reader.Value.Trim();
               if (calFormulaStr != string.Empty)
               {
                  formula = (TofCalibrationFormula)Enum.Parse(typeof(TofCalibrationFormula), calFormulaStr);
               }
            }
         }

         if (formula == TofCalibrationFormula.Traditional)
         {
            step = new PSetTraditionalTofCalStep();
         }
         else if (formula == TofCalibrationFormula.Polynomial)
         {
            step = new PSetPolynomialTofCalStep();
         }
         else
         {
            throw new Exception("Unsupported form specified for MassCalibraton CalStep");
         }

         int count = 0;
         long coefUse = 0;
         double[] coefs = null;
         // After each handled element the reader sits on its text node; the next pass skips that
         // node as a non-element and reads on.
         while (!(reader.NodeType == XmlNodeType.EndElement && reader.Name == "CalStep"))
         {
            if (reader.NodeType != XmlNodeType.Element)
            {
               reader.Read();
               continue;
            }
            string nodeName = reader.Name;
            if (nodeName == "Count")
            {
               if (coefs != null)
               {
                  throw new Exception("Multiple Count elements");
               }
               reader.Read();
               while (reader.NodeType != XmlNodeType.Text)
               {
                  reader.Read();
               }
               count = XmlConvert.ToInt32(reader.Value);
               coefs = new double[count];
               for (int q = 0; q < count; q++)
               {
                  coefs[q] = double.NaN;
               }
            }
            else if (nodeName == "CoefficientUse")
            {
               reader.Read();
               while (reader.NodeType != XmlNodeType.Text)
               {
                  reader.Read();
               }
               string valueStr = reader.Value.Trim();
               // An empty CoefficientUse leaves the flags at 0; continue relies on the next pass
               // to skip the current text node.
               if (valueStr == string.Empty)
               {
                  continue;
               }
               coefUse = XmlConvert.ToInt64(reader.Value);
            }
            else
            {
               if (coefs == null)
               {
                  throw new Exception("Count specified too late");
               }
               string coefName = reader.Name;
               string coefStr = coefName.Substring(0, 2);
               if (coefStr != "C_")
               {
                  throw new Exception("Invalid coefficient syntax");
               }
               string coefIndx = coefName.Substring(2);
               // The digits after C_ give the index; a value outside 0..count-1 throws.
               int index = Convert.ToInt32(coefIndx, CultureInfo.CurrentUICulture);
               if ((index < 0) || (index >= count))
               {
                  throw new IndexOutOfRangeException("Invalid coefficient index");
               }
               reader.Read();
               while (reader.NodeType != XmlNodeType.Text)
               {
                  reader.Read();
               }
               coefStr = reader.Value.Trim();
               // An empty coefficient stays NaN and is reported by the check after the loop.
               if (coefStr != string.Empty)
               {
                  double coef = XmlConvert.ToDouble(coefStr);
                  coefs[index] = coef;
               }
            }
         }
         if (count > 0)
         {
            for (int q = 0; q < count; q++)
            {
               if (Double.IsNaN(coefs[q]))
               {
                  throw new Exception("Coefficient[" + q.ToString(CultureInfo.CurrentUICulture) + "] not specified");
               }
            }
         }
         step.CalibrationFormula = formula;
         step.SetCoefficients(coefs);
         // Usage flags apply only to polynomial steps; they stay 0 when the element is absent or
         // empty.
         if (formula == TofCalibrationFormula.Polynomial)
         {
            (step as PSetPolynomialTofCalStep).CoefficientUseFlags = coefUse;
         }
         return step;
      }
      
      /// <summary>
      /// Reads the MSDetails attributes written by XmlExportMsDetails. scanType and is are parsed
      /// case-insensitively; p values other than + and - leave the polarity unchanged.
      /// </summary>
      private void XmlImportMSDetails(XmlNode node)
      {
         if (node.Name != "MSDetails")
         {
            return;
         }
         foreach (XmlAttribute attrib in node.Attributes)
         {
            string k = attrib.Name;
            string valueStr;
            switch (k)
            {
               case "scanType":
                  m_factory.MSScanType = (MSScanType)Enum.Parse(typeof(MSScanType), attrib.Value, true);
                  break;

               case "is":
                  m_factory.IonizationMode = (IonizationMode)Enum.Parse(typeof(IonizationMode), attrib.Value, true);
                  break;

               case "p":
                  switch (attrib.Value)
                  {
                     case "+":
                        m_factory.IonPolarity = IonPolarity.Positive;
                        break;
                     case "-":
                        m_factory.IonPolarity = IonPolarity.Negative;
                        break;
                  }
                  break;

               // "*" marks a dynamic fragmentor voltage. Otherwise the trailing V is trimmed and
               // the number parsed, so "135.0V" gives 135. The break inside the if leaves the
               // switch early.
               case "fv":
                  valueStr = attrib.Value;
                  if (valueStr == "*")
                  {
                     m_factory.FragmentorIsDynamic = true;
                     break;
                  }
                  else
                  {
                     m_factory.FragmentorIsDynamic = false;
                     valueStr = attrib.Value.TrimEnd('V');
                     m_factory.FragmentorVoltage = double.Parse(valueStr, CultureInfo.InvariantCulture);
                  }
                  break;

               // Collision energy uses the same "*" or number-with-V encoding; "20.0V" gives 20.
               case "ce":
                  valueStr = attrib.Value;
                  if (valueStr == "*")
                  {
                     m_factory.CollisionIsDynamic = true;
                     break;
                  }
                  else
                  {
                     m_factory.CollisionIsDynamic = false;
                     valueStr = attrib.Value.TrimEnd('V');
                     m_factory.CollisionEnergy = double.Parse(valueStr, CultureInfo.InvariantCulture);
                  }
                  break;
            }
         }
      }

      /// <summary>
      /// Builds MfeMsPeak objects from the children of MSPeaks, reading every child as a peak. It
      /// sorts them by m/z, merges equal masses and loads them into the factory. An empty MSPeaks
      /// leaves the factory untouched.
      /// </summary>
      private void XmlImportMsPeakList(XmlNode node)
      {
         IMsPeakList pkList = new MsPeakList<MfeMsPeak>();

         foreach (XmlNode pkNode in node.ChildNodes)
         {
            IMfeMsPeak mfePk = new MfeMsPeak();
            foreach (XmlAttribute attrib in pkNode.Attributes)
            {
               switch (attrib.Name)
               {
                  case "rt":
                     mfePk.Center2D = double.Parse(attrib.Value, CultureInfo.InvariantCulture);
                     break;

                  case "x":
                     mfePk.CenterX = double.Parse(attrib.Value, CultureInfo.InvariantCulture);
                     break;

                  case "y":
                     mfePk.Height = double.Parse(attrib.Value, CultureInfo.InvariantCulture);
                     break;

                  case "v":
                     mfePk.Volume = double.Parse(attrib.Value, CultureInfo.InvariantCulture);
                     break;

                  // Charges are stored without sign; the sign is applied only when the species is
                  // parsed from s.
                  case "z":
                     mfePk.ChargeState = Math.Abs(int.Parse(attrib.Value, CultureInfo.InvariantCulture));
                     break;

                  // s uses the charge only when z came before it in the element, which is how the
                  // exporter writes it; otherwise charge 1 is assumed. The charge is signed by
                  // polarity, so a negative-mode peak with z=2 is parsed with Z=-2.
                  case "s":
                     if (!mfePk.HasValue(ResultAttribute.ChargeState))
                     {
                        mfePk.ChargeState = 1;
                     }
                     var zAdjust = (m_factory.IonPolarity == IonPolarity.Negative) ? -1 : +1;
                     zAdjust *= mfePk.ChargeState;
                     mfePk.TargetCpdIonSpecies = MsExImAdapter.ParseMPPIonSpecies(attrib.Value, zAdjust);
                     mfePk.IsSpecial = true;
                     break;
                  
                  case "sat":
                     mfePk.SaturationWarning = Boolean.Parse(attrib.Value);
                     break;

               }
            }
            pkList.Add(mfePk);
         }
         // Peaks are sorted by CenterX before merging, so equal masses are adjacent for
         // RemoveDuplicateMzPeaks.
         if (pkList.Count > 0)
         {
            (pkList as ISortByAttribute).Sort(ResultAttribute.CenterX);
            MsExImAdapter.RemoveDuplicateMzPeaks(ref pkList);
            m_factory.Initialize(pkList);
         }
      }

      /// <summary>
      /// Reads the optional z attribute and every non-empty mz child. The factory changes only when
      /// at least one m/z was found; the charge is then stored too, as 0 when z was absent.
      /// </summary>
      private void XmlImportMzOfInterest(XmlNode node)
      {
         int charge = 0;
         foreach (XmlAttribute attrib in node.Attributes)
         {
            string name = attrib.Name;
            if (name == "z")
            {
               charge = int.Parse(attrib.Value);
               break;
            }
         }
         List<double> mzOfInterest = new List<double>();
         foreach (XmlNode child in node.ChildNodes)
         {
            string name = child.Name;
            string value;
            if (name == "mz")
            {
               value = child.InnerText;
               if (value != string.Empty)
               {
                  mzOfInterest.Add(double.Parse(value, CultureInfo.InvariantCulture));
               }
            }
         }
         if (mzOfInterest.Count > 0)
         {
            m_factory.MzOfInterest = mzOfInterest;
            m_factory.ZOfInterest = charge;
         }
      }

      /// <summary>
      /// Merges every RTRange child into one span, from the smallest to the largest value seen. A
      /// child missing one bound contributes the bound it has to both ends. Example: ranges 2-5 and
      /// 1-3 give 1-5. With no usable values the factory keeps its range.
      /// </summary>
      private void XmlImportRTRanges(XmlNode node)
      {
         if (node.Name != "RTRanges")
         {
            return;
         }
         double rtMin = double.MaxValue;
         double rtMax = double.MinValue;
         double min = double.NaN;
         double max = double.NaN;
         foreach (XmlNode child in node.ChildNodes)
         {
            switch (child.Name)
            {
               case "RTRange":
                  XmlImportRTRange(child, out min, out max);
                  break;
            }
            // Each value can widen both ends, so a lone range with only min=4 sets the span to
            // 4-4.
            if (!double.IsNaN(min))
            {
               if (min < rtMin)
               {
                  rtMin = min;
               }
               if (min > rtMax)
               {
                  rtMax = min;
               }
            }
            if (!double.IsNaN(max))
            {
               if (max > rtMax)
               {
                  rtMax = max;
               }
               if (max < rtMin)
               {
                  rtMin = max;
               }
            }
         }
         if ((rtMin == double.MaxValue) && (rtMax > double.MinValue))
         {
            rtMin = rtMax;
         }
         else if ((rtMax == double.MinValue) && (rtMin < double.MaxValue))
         {
            rtMax = rtMin;
         }

         if (rtMin < double.MaxValue)
         {
            m_factory.MinRtInMinutes = rtMin;
            m_factory.MaxRtInMinutes = rtMax;
         }
      }

      /// <summary>
      /// Returns one range from its min and max attributes, with NaN for any that is missing.
      /// Reversed bounds are swapped, so min 5 and max 2 yield 2-5.
      /// </summary>
      private void XmlImportRTRange(XmlNode node, out double min, out double max)
      {
         min = double.NaN;
         max = double.NaN;
         if (node.Name != "RTRange")
         {
            return;
         }

         foreach (XmlAttribute attrib in node.Attributes)
         {
            switch(attrib.Name)
            {
               case "min":
                  min = double.Parse(node.Attributes["min"].Value, CultureInfo.InvariantCulture);
                  break;

               case "max":
                  max = double.Parse(node.Attributes["max"].Value, CultureInfo.InvariantCulture);
                  break;
            }
         }
         if (!double.IsNaN(min) && !double.IsNaN(max))
         {
            if (min > max)
            {
               double val = min;
               min = max;
               max = val;
            }
         }
      }

      /// <summary>
      /// Reads a bare RTRange straight into the factory. When one attribute is missing and the
      /// factory's value for that bound is NaN, the other bound is copied into it.
      /// </summary>
      private void XmlImportOnlyRTRange(XmlNode node)
      {
         if (node.Name != "RTRange")
         {
            return;
         }

         foreach (XmlAttribute attrib in node.Attributes)
         {
            switch (attrib.Name)
            {
               case "min":
                  m_factory.MinRtInMinutes = double.Parse(node.Attributes["min"].Value, CultureInfo.InvariantCulture);
                  break;

               case "max":
                  m_factory.MaxRtInMinutes = double.Parse(node.Attributes["max"].Value, CultureInfo.InvariantCulture);
                  break;
            }
         }
         if (double.IsNaN(m_factory.MinRtInMinutes))
         {
            m_factory.MinRtInMinutes = m_factory.MaxRtInMinutes;
         }
         if (double.IsNaN(m_factory.MaxRtInMinutes))
         {
            m_factory.MaxRtInMinutes = m_factory.MinRtInMinutes;
         }
      }
      /// <summary>
      /// Sets SpecType, MSStage and related fields from the type attribute, starting from stage 1
      /// and scan type MSScan. Named types map directly; prefixed types take the stage from their
      /// trailing digits. Example: "TOF-MS2" gives a TOF scan at stage 2, then device MSScan and
      /// scan type TOFMSMS. A prefix without trailing digits makes int.Parse throw, and any other
      /// string throws NotSupportedException.
      /// </summary>
      private void ParseSpecType(string specString)
      {
         m_factory.MSStage = 1;
         m_factory.MSScanType = MSScanType.MSScan;

         switch (specString)
         {
            case "AMDIS":
               m_factory.SpecType = SpecType.CombinedPeakList;
               return;

            case "Deconvoluted":
               m_factory.SpecType = SpecType.Deconvoluted;
               return;

            case "FbF":
               m_factory.SpecType = SpecType.CompoundList_Agile;
               return;

            case "MFE":
               m_factory.SpecType = SpecType.TargetedMS1;
               return;
         }
         if (specString.StartsWith("TOF-"))
         {
            m_factory.DeviceType = DeviceType.TOFScan;
            m_factory.SpecType = SpecType.TOFMSScan;
            m_factory.MSStage = int.Parse(Regex.Match(specString, @"\d+$").Value);
            if (m_factory.MSStage > 1)
            {
               m_factory.DeviceType = DeviceType.MSScan;
               m_factory.MSScanType = MSScanType.TOFMSMS;
            }
            return;
         }
         if (specString.StartsWith("MS"))
         {
            m_factory.SpecType = SpecType.MSScan;
            m_factory.MSStage = int.Parse(Regex.Match(specString, @"\d+$").Value);
            if (m_factory.MSStage > 1)
            {
               m_factory.MSScanType = MSScanType.MSn;
            }
            return;
         }
         if (specString.StartsWith("Lib"))
         {
            m_factory.SpecType = SpecType.CompoundList_FastScreening;
            m_factory.MSStage = int.Parse(Regex.Match(specString, @"\d+$").Value);
            if (m_factory.MSStage > 1)
            {
               m_factory.MSScanType = MSScanType.MSn;
            }
            return;
         }
         else
         {
            throw new NotSupportedException(string.Format("Unknown <Spectrum> type attribute: {0}", specString));
         }
      }
      /// <summary>
      /// Formats with DisplayPrecisionType.Absolute and the given digits; callers pass MzXDigits
      /// for masses and 2 for abundances and scores.
      /// </summary>
      private static string FormatDouble(double dval, int digits)
      {
         return BaseUtilities.FormatDouble(dval, DisplayPrecisionType.Absolute, digits, false);
      }

      private static void WriteResultAttrAsElement(IResultAttributes container, ResultAttribute attr, XmlWriter W)
      {
         WriteResultAttrAsElement(container, attr, W, attr.ToString());
      }

      private static void WriteResultAttrAsElement(IResultAttributes container, ResultAttribute attr, XmlWriter W, string attrName)
      {
         try
         {
            if (!container.HasValue(attr))
            {
               return;
            }
            string valueStr = string.Empty;
            if (container.Value(attr) is bool)
            {
               valueStr = (bool) container.Value(attr) ? "true" : "false";
            }
            else if (container.Value(attr) is System.Enum)
            {
               valueStr = BaseUtilities.GetEnumString(container.Value(attr), false);
            }
            else
            {
               valueStr = container.ValueString(attr);
            }
            if (valueStr != string.Empty)
            {
               W.WriteStartElement(attrName);
               W.WriteAttributeString("val", container.ValueString(attr));
               W.WriteEndElement();
            }
         }
         catch
         {
         }
      }

      /// <summary>
      /// Writes one result value as an XML attribute named tag: bools as true or false, enums
      /// through GetEnumString, other values through ValueString. Missing values and empty strings
      /// are skipped. Any exception is swallowed, so a value that fails leaves just that attribute
      /// out.
      /// </summary>
      private static void WriteResultAttrAsXmlAttr(IResultAttributes container, ResultAttribute attr, XmlWriter W, string tag)
      {
         try
         {
            if (!container.HasValue(attr))
            {
               return;
            }
            string valueStr = string.Empty;
            if (container.Value(attr) is bool)
            {
               valueStr = (bool)container.Value(attr) ? "true" : "false";
            }
            else if (container.Value(attr) is System.Enum)
            {
               valueStr = BaseUtilities.GetEnumString(container.Value(attr), false);
            }
            else
            {
               valueStr = container.ValueString(attr);
            }

            if (valueStr != string.Empty)
            {
               W.WriteAttributeString(tag, valueStr);
            }
         }
         catch
         {
         }
      }

      private static int m_maxUnknownChargeCarrierWarnings = 1;

      /// <summary>
      /// Converts a stored ion species label into the form used by the s attribute, appending the
      /// isotope index when it is above zero. Example: "(M+H)+" loses its trailing charge and
      /// parentheses to give "M+H", and with isotope 1 becomes "M+H+1". A bare parent such as "M+"
      /// matches the parent pattern, gains a star and loses its sign, giving "M*".
      /// </summary>
      private static string MPPIonSpecies(string qualIonSpecies, int isotopeNum)
      {
         string result = Regex.Replace(qualIonSpecies, @"\*\+", @"*");

         // if string is only the parent compound, we do not want to keep the "*" indicating it's in the qual method
         Match match = Regex.Match(result, @"^M[+-](\[.+\])*$");

         if (match != null && match.Length > 0)
         {
            result = result.Replace("M", "M*");
         }

         // the final charge sign need not be present in GSM - we deduce Z from the MP method itself
         result = Regex.Replace(result, @"[+-]\d*$", string.Empty);
         
         // GSM expects following be in different format [+C2H3O2] becomes +[C2H3O2]
         result = Regex.Replace(result, @"[+-]\d*\[", "+[");

         // GSM doesn't like parenthesis around singly-charged species
         result = Regex.Replace(result, @"[\(\)]", string.Empty);

         result += (isotopeNum > 0) ? string.Format("+{0}", isotopeNum) : string.Empty;

         return result;
      }

      /// <summary>
      /// Turns an s attribute back into a species formula with charge Z; it is the inverse of
      /// MPPIonSpecies. A trailing sign-and-digits isotope suffix is removed and a bracketed
      /// modifier is set aside for the end. "M*" becomes the bare parent "M+" or "M-" by the sign
      /// of Z. Otherwise Z is recomputed from the charge carriers when all are known, and the
      /// result is the species in parentheses followed by its charge.
      /// </summary>
      private static string ParseMPPIonSpecies(string gsIonSpecies, int Z)
      {
         // if the string is in the format GSM writes for display, fix it to a compatible one
         string result = Regex.Replace(gsIonSpecies, @"[+-]\d+$", string.Empty);

         string sIonPolarityString = string.Empty;
         Match match = Regex.Match(result, @"[+-]\d*(\[.+\])",  RegexOptions.None);

         // The bracket group is kept for the suffix, and the whole match, sign and count included,
         // is cut from the label.
         if (match != null && match.Length > 0)
         {
            sIonPolarityString = match.Groups[1].Value;
            result = result.Replace(match.Value, string.Empty);
         }

         // if it is just the parent ion
         if (result == "M*")
         {
            string parentIon = (Z < 0) ? "M-" : "M+";
            parentIon += sIonPolarityString;
            return parentIon;
         }

         int temp;
         // The carriers are whatever follows the leading multiplier and M, so "M+H" gives "+H" and
         // "2M+Na" gives "+Na".
         string sChargeCarriers = Regex.Replace(result, @"^\d*M", string.Empty);

         // When every carrier is known, their summed charge replaces the Z passed in. An unknown
         // carrier keeps the caller's Z, which comes from the peak charge and polarity.
         if (TryDetermineChargeState(sChargeCarriers, out temp))
            Z = temp;

         result = String.Format("({0})", result); // wrap the ions expression in parentheses to ensure only ionic species are parsed

         // A charge of +1 is written as "+" and -1 as "-"; larger magnitudes carry the number. So
         // Z=2 gives "(M+2Na)+2" and Z=-1 gives "(M-H)-".
         if (Z > 0)
            result += String.Format("+{0}", (Z > 1) ? Z.ToString() : "");
         else if (Z < 0)
            result += String.Format("{0}", (Z < -1) ? Z.ToString() : "-");

         result += String.Format("{0}", sIonPolarityString);

         string newChargeCarriers;
         // When TryParseChargeCarriers rewrites the carriers, for example +2NH4 into +NH4+NH4, the
         // rewritten string without its leading sign becomes the parsed species' modifier formula,
         // with count 1, and the result is its shorthand formula. Parse failures are rethrown
         // unchanged.
         if (TryParseChargeCarriers(sChargeCarriers, out newChargeCarriers) && newChargeCarriers != sChargeCarriers)
         {
            try
            {
               string substring = newChargeCarriers.Substring(1);
               ISpeciesDefinition sd = SpeciesDefinition.Parse(result);
               sd.ModifierFormula = substring;
               sd.ModifierCount = 1;
               result = sd.ShorthandSpeciesFormula;
            }
            catch (Exception)
            {
               throw;
            }
         }

         return result;
      }

      /// <summary>
      /// Rewrites a carrier string so that multiples of multi-element carriers are spelled out.
      /// Each carrier is a sign followed by letters, digits or '?', and a leading count applies to
      /// the rest. A carrier with one capital letter keeps its count (+2Na stays +2Na); one with
      /// two or more capitals is repeated (+2NH4 becomes +NH4+NH4). Returns false when a piece
      /// lacks a leading sign or a capital letter.
      /// </summary>
      private static bool TryParseChargeCarriers(string chargeCarriers, out string newString)
      {
         bool result = true;
         newString = string.Empty;

         var CCString = new StringBuilder();
         while (chargeCarriers.Length >= 2)
         {
            string sChargeCarrier = Regex.Match(chargeCarriers, @"^([\+\-][a-zA-Z0-9\?]+)").ToString();
            if (sChargeCarrier == string.Empty)
            {
               return false;
            }
            chargeCarriers = chargeCarriers.Substring(sChargeCarrier.Length);
            char CCPolarity = sChargeCarrier[0];
            sChargeCarrier = sChargeCarrier.Substring(1);

            int coefficient = 1;
            if (Regex.Match(sChargeCarrier, @"^\d+").Success)
            {
               coefficient = int.Parse(Regex.Match(sChargeCarrier, @"^\d+").Value);
               sChargeCarrier = Regex.Replace(sChargeCarrier, @"^\d+", string.Empty);
            }

            int upperCount = 0;
            for (int idx = 0; idx < sChargeCarrier.Length; idx++)
            {
               if (Char.IsUpper(sChargeCarrier, idx))
               {
                  upperCount++;
               }
            }
            if (upperCount <= 0)
            {
               return false;
            }
            if (upperCount == 1)
            {
               if (coefficient == 1)
               {
                  CCString.AppendFormat("{0}{1}", CCPolarity, sChargeCarrier);
               }
               else
               {
                  CCString.AppendFormat("{0}{1}{2}", CCPolarity, coefficient, sChargeCarrier);
               }
            }
            else
            {
               for (int q = 0; q < coefficient; q++)
               {
                  CCString.AppendFormat("{0}{1}", CCPolarity, sChargeCarrier);
               }
            }
         }
         newString = CCString.ToString();
         return result;
      }
      
      /// <summary>
      /// Sums the charge of each carrier in the string. A known cation counts with the sign as
      /// written (+2Na is +2), a known anion counts with the sign inverted (+Cl is -1), and H2O,
      /// H3PO4 and HCl count zero. Example: "+H-H2O" gives +1. Returns false on an unknown carrier,
      /// and throws ArgumentException when the text does not start with a sign followed by a
      /// carrier.
      /// </summary>
      private static bool TryDetermineChargeState(string chargeCarriers, out int Z)
      {
         Z = 0;
         while (chargeCarriers.Length >= 2)
         {
            var match = Regex.Match(chargeCarriers, @"^([\+\-][a-zA-Z0-9\?]+)");
            string sChargeCarrier = match.ToString();
            if (sChargeCarrier == string.Empty)
            {
               throw new ArgumentException(string.Format("Not a valid adduct/deduct string: {0}", chargeCarriers));
            }
            chargeCarriers = chargeCarriers.Substring(sChargeCarrier.Length);
            // add is true for a minus sign; the switch below sets the coefficient's sign from it.
            bool add = ((sChargeCarrier[0] == '+') ? false : true);
            sChargeCarrier = sChargeCarrier.Substring(1);
            int coefficient = 1;
            match = Regex.Match(sChargeCarrier, @"^\d+");
            if (match.Success)
            {
               coefficient = int.Parse(match.Value);
               sChargeCarrier = Regex.Replace(sChargeCarrier, @"^\d+", string.Empty);
            }
            switch (sChargeCarrier)
            {
               case "H":
               case "Na":
               case "K":
               case "NH4":
               case "H4N":
               case "N2H5":
               case "C2H5":
               case "C3H5":
               case "C4H9":
                  coefficient = (add) ? -coefficient : coefficient;
                  break;

               case "Cl":
               case "Br":
               case "CH3COO":
               case "C2H3O2":
               case "CF3COO":
               case "C2F3O2":
                  coefficient = (add) ? coefficient : -coefficient;
                  break;

               case "H2O":
               case "H3PO4":
               case "HCl":
                  break;

               default:
                  m_maxUnknownChargeCarrierWarnings--;
                  return false;
            }
            Z += coefficient;
         }
         return true;
      }

      /// <summary>
      /// Writes a peak list as MSPeaks, with one p element per peak: rt, x, y, v for MFE peaks, z,
      /// sat when set and true, and s for peaks with a target species. Consecutive peaks with the
      /// same species are numbered as isotopes 0, 1, 2 and so on, and MPPIonSpecies folds that
      /// number into s. A null or empty list writes nothing.
      /// </summary>
      public static void XmlExportMsPeakList(XmlWriter W, IMsPeakList pkList)
      {
         if (pkList == null || pkList.Count == 0)
         {
            return;
         }
         W.WriteStartElement("MSPeaks");

         string previousSpecies = string.Empty;
         int isoIdx = 0;
         foreach (IMsPeak pk in pkList)
         {
            IResultAttributes r_pk = pk as IResultAttributes;
            if (r_pk != null)
            {
               W.WriteStartElement("p");
               WriteResultAttrAsXmlAttr(r_pk, ResultAttribute.RetentionTime, W, "rt");
               WriteResultAttrAsXmlAttr(r_pk, ResultAttribute.CenterX, W, "x");
               WriteResultAttrAsXmlAttr(r_pk, ResultAttribute.Height, W, "y");
               if (pk is IMfeMsPeak)
               {
                  WriteResultAttrAsXmlAttr(r_pk, ResultAttribute.Volume, W, "v");
               }
               WriteResultAttrAsXmlAttr(r_pk, ResultAttribute.ChargeState, W, "z");
               if (pk.HasValue(ResultAttribute.SaturationWarning))
               {
                  if (pk.SaturationWarning)
                  {
                     WriteResultAttrAsXmlAttr(r_pk, ResultAttribute.SaturationWarning, W, "sat");
                  }
               }
               // Numbering depends on order: a species seen again after a different one restarts
               // at 0.
               if (pk.HasValue(ResultAttribute.TargetCpdIonSpecies))
               {
                  if (previousSpecies == pk.IonSpecies)
                  {
                     isoIdx++;
                  }
                  else
                  {
                     previousSpecies = pk.IonSpecies;
                     isoIdx = 0;
                  }
                      W.WriteAttributeString("s", MPPIonSpecies(previousSpecies, isoIdx));
               }

               W.WriteEndElement();
            }
         }
         W.WriteEndElement();
      }
      /// <summary>
      /// Variant that takes the mining algorithm. For MFE it skips peaks without an ion species. It
      /// also writes rx from the calculated m/z and isoY from intensity, and for the DAll
      /// algorithms the isotope numbering follows IsotopeCluster as well.
      /// </summary>
      public static void XmlExportMsPeakList(XmlWriter W, IMsPeakList pkList, CpdMiningAlgorithm miningAlgo)
      {
         if (pkList == null || pkList.Count == 0)
         {
            return;
         }
         W.WriteStartElement("MSPeaks");

         string previousSpecies = string.Empty;
         int previousIsoCluster = -1;
         int isoIdx = 0;
         foreach (IMsPeak pk in pkList)
         {
            IResultAttributes r_pk = pk as IResultAttributes;
            if (r_pk != null)
            {
               if (miningAlgo != CpdMiningAlgorithm.MFE || !string.IsNullOrEmpty(pk.IonSpecies))
               {
                  W.WriteStartElement("p");
                  WriteResultAttrAsXmlAttr(r_pk, ResultAttribute.RetentionTime, W, "rt");
                  WriteResultAttrAsXmlAttr(r_pk, ResultAttribute.CenterX, W, "x");

                  if(pk.HasValue(ResultAttribute.CalculatedMz))
                  {
                     // rx is formatted by PrecisionLibrary as a mass value.
                     W.WriteAttributeString("rx", PrecisionLibrary.Format(pk.CalculatedMz, DataValueType.Double, DataUnit.mass));
                  }
                  WriteResultAttrAsXmlAttr(r_pk, ResultAttribute.Height, W, "y");
                  WriteResultAttrAsXmlAttr(r_pk, ResultAttribute.Intensity, W, "isoY");
                  
                  if (pk is IMfeMsPeak)
                  {
                     WriteResultAttrAsXmlAttr(r_pk, ResultAttribute.Volume, W, "v");
                  }
                  WriteResultAttrAsXmlAttr(r_pk, ResultAttribute.ChargeState, W, "z");
                  if (pk.HasValue(ResultAttribute.SaturationWarning))
                  {
                     if (pk.SaturationWarning)
                     {
                        WriteResultAttrAsXmlAttr(r_pk, ResultAttribute.SaturationWarning, W, "sat");
                     }
                  }
                  if (pk.HasValue(ResultAttribute.TargetCpdIonSpecies))
                  {
                     if (previousSpecies == pk.IonSpecies)
                     {
                        // For DAllMFE and DAllIsoSpecMFE, consecutive peaks of one species count
                        // up only within one isotope cluster. A new cluster restarts at 0, and a
                        // peak with no cluster is numbered 0. Example: one species with clusters
                        // 1, 1, 2 gives isoIdx 0, 1, 0.
                        if (miningAlgo == CpdMiningAlgorithm.DAllMFE || miningAlgo == CpdMiningAlgorithm.DAllIsoSpecMFE)
                        {
                           if (pk.HasValue(ResultAttribute.IsotopeCluster))
                           {
                              if (pk.IsotopeCluster == previousIsoCluster)
                              {
                                 isoIdx++;
                              }
                              else
                              {
                                 previousIsoCluster = pk.IsotopeCluster;
                                 isoIdx = 0;
                              }
                           }
                           else
                           {
                              isoIdx = 0;
                           }
                        }
                        else
                        {
                           isoIdx++;
                        }
                     }
                     else
                     {
                        previousSpecies = pk.IonSpecies;
                        isoIdx = 0;
                        if (pk.HasValue(ResultAttribute.IsotopeCluster))
                        {
                           previousIsoCluster = pk.IsotopeCluster;
                        }
                     }
                     W.WriteAttributeString("s", MPPIonSpecies(previousSpecies, isoIdx));
                     if (pk is IIsotopologueMsPeak)
                     {
                        // isoNum repeats the isotope index as a plain number for isotopologue
                        // peaks.
                        W.WriteAttributeString("isoNum", isoIdx.ToString());
                     }
                  }

                  W.WriteEndElement();
               }
            }
         }
         W.WriteEndElement();
      }

      /// <summary>
      /// Writes each point as a d element, with x at the given decimals and y with two. s is a
      /// 1-based species index, written only when SpeciesIdxArray exists and holds a non-negative
      /// entry for that point.
      /// </summary>
      private void XmlExportShortSpecXyData(XmlWriter writer, int pointCount, int digits)
      {
         writer.WriteStartElement("Points");
         for (int q = 0; q < pointCount; q++)
         {
            writer.WriteStartElement("d");
            writer.WriteAttributeString("x", FormatDouble(m_factory.XArray[q], digits));
            writer.WriteAttributeString("y", string.Format(CultureInfo.InvariantCulture, "{0:F2}", m_factory.YArray[q]));
            int idx = -1;
            if (m_factory.SpeciesIdxArray != null)
            {
               idx = m_factory.SpeciesIdxArray[q] + 1;
            }
            if (idx > 0)
            {
               writer.WriteAttributeString("s", idx.ToString());
            }
            writer.WriteEndElement();
         }
         writer.WriteEndElement();
      }

      /// <summary>
      /// Writes XYData: the optional measured range, uncertainty, sampling type and units, then
      /// sampling period, delay and point count, then the arrays in the format ChooseXFormat picks.
      /// PrepareXDataForExport must run before ChooseXFormat, which reads the TOF times it
      /// computes. ChooseXFormat must run before SamplingPeriod is written, because it may change
      /// that period.
      /// </summary>
      private void XmlExportXyData(XmlWriter writer)
      {
         int digits = this.MzXDigits();
         writer.WriteStartElement("XYData");
         if (!Double.IsNaN(m_factory.MaxMeasuredX))
         {
            // XRange is written only when the measured range differs from the first or last X by
            // more than 1e-323, which is effectively any difference at all.
            if ((Math.Abs(m_factory.MinMeasuredX - m_factory.XArray[0]) > 1e-323) ||
               (Math.Abs(m_factory.MaxMeasuredX - m_factory.XArray[m_factory.XArray.Length - 1]) > 1e-323))
            {
               writer.WriteStartElement("XRange");
               writer.WriteAttributeString("min", FormatDouble(m_factory.MinMeasuredX, digits));
               writer.WriteAttributeString("max", FormatDouble(m_factory.MaxMeasuredX, digits));
               writer.WriteEndElement();
            }
         }
         if (m_factory.UncertaintyType > UncertaintyType.None)
         {
            writer.WriteStartElement("XUncertainty");
            writer.WriteAttributeString("type", m_factory.UncertaintyType.ToString());
            writer.WriteString(m_factory.XUncertainty.ToString(CultureInfo.InvariantCulture));
            writer.WriteEndElement();
         }
         writer.WriteElementString("XSamplingType", m_factory.XSamplingType.ToString());
         // Units are written only for scan and time axes; any other unit is left out.
         if ((m_factory.XUnits == DataUnit.scan) || (m_factory.XUnits == DataUnit.time))
         {
            writer.WriteElementString("XUnits", m_factory.XUnits.ToString());
         }

         this.PrepareXDataForExport();
         XmlXyArrayFormat format = this.ChooseXFormat();

         if (m_factory.XSamplingPeriod > 0)
         {
            writer.WriteElementString("SamplingPeriod", m_factory.XSamplingPeriod.ToString(CultureInfo.InvariantCulture));
         }
         if (m_factory.DelayTimeInMinutes > 0)
         {
            writer.WriteElementString("DelayTime", m_factory.DelayTimeInMinutes.ToString(CultureInfo.InvariantCulture));
         }

         int ptCount = m_factory.XArray.Length;
         writer.WriteElementString("Count", ptCount.ToString(CultureInfo.InvariantCulture));

         string timeTag = string.Empty;
         switch (format)
         {
            case XmlXyArrayFormat.RawPoints:
               this.XmlExportShortSpecXyData(writer, ptCount, digits);
               break;

            case XmlXyArrayFormat.Base64:
               Compression.StoreAsBase64String(writer, m_factory.XArray, "X");

               Compression.StoreAsBase64String(writer, m_factory.YArray, "Y");
               break;

            case XmlXyArrayFormat.ZipDelimString:
               Compression.StoreAsZipDelimString(writer, m_factory.XArray, "X", digits);

               Compression.StoreAsZipDelimString(writer, m_factory.YArray, "Y", 2);
               break;

            // FirstDelta stores only the first coordinate and the sampling period, because every
            // step between the first and last point is present. For TOF scans that coordinate is
            // the first flight time, tagged T, which import converts back through the calibration.
            case XmlXyArrayFormat.FirstDelta:
               double firstX = m_factory.XArray[0];
               timeTag = "X";
               if (m_factory.SpecType == SpecType.TOFMSScan)
               {
                  firstX = m_xyTArray[0];
                  timeTag = "T";
               }
               Compression.StoreAsFirstDelta(writer, firstX, m_factory.XSamplingPeriod, timeTag);
               Compression.StoreAsZipDelimString(writer, m_factory.YArray, "Y", 2);
               break;

            // OnOffSparse hands the full X array, or for TOF scans the time array tagged T, to
            // Compression with the sampling period; Y is written as a delimited string with two
            // decimals.
            case XmlXyArrayFormat.OnOffSparse:
               double[] xArray = m_factory.XArray;
               timeTag = "X";
               if (m_factory.SpecType == SpecType.TOFMSScan)
               {
                  xArray = m_xyTArray;
                  timeTag = "T";
               }
               Compression.StoreAsOnOffSparseData(writer, xArray, m_factory.XSamplingPeriod, timeTag);
               Compression.StoreAsZipDelimString(writer, m_factory.YArray, "Y", 2);
               break;
         }
         
         writer.WriteEndElement();
      }
      
      /// <summary>
      /// Decimal places for m/z values: 5 for TOF and targeted MS1 peak lists, 7 for their profile
      /// data, 2 for MS scans, and 1 for deconvoluted and every other type.
      /// </summary>
      private int MzXDigits()
      {
         int digits = 1;
         if (m_factory.SpecType == SpecType.Deconvoluted)
         {
            digits = 1;
         }
         else if ((m_factory.SpecType == SpecType.TOFMSScan) || (m_factory.SpecType == SpecType.TargetedMS1))
         {
            if (m_factory.MSStorageMode == MSStorageMode.MSPeakList)
            {
               digits = 5;
            }
            else
            {
               digits = 7;
            }
         }
         else if (m_factory.SpecType == SpecType.MSScan)
         {
            digits = 2;
         }
         return digits;
      }
      
      /// <summary>
      /// For calibrated TOF profile spectra, converts the m/z axis into flight times in m_xyTArray,
      /// which ChooseXFormat and the FirstDelta and OnOffSparse branches read. For MS scans from
      /// SQScan or TripleQuad devices, rounds a positive sampling period to three decimals.
      /// </summary>
      private void PrepareXDataForExport()
      {
         if (m_factory.SpecType == SpecType.TOFMSScan)
         {
            if (m_factory.TofCalibration != null)
            {
               if (m_factory.MSStorageMode == MSStorageMode.ProfileSpectrum)
               {
                  var converter = m_factory.TofCalibration as ITofTimeMassConverter;
                  m_xyTArray = converter.MassesToTimes(m_factory.XArray);
               }
            }
         }
         if (m_factory.SpecType == SpecType.MSScan)
         {
            if ((m_factory.DeviceType == DeviceType.SQScan) || (m_factory.DeviceType == DeviceType.TripleQuad))
            {
               if (m_factory.XSamplingPeriod > 0)
               {
                  m_factory.XSamplingPeriod = Math.Round(m_factory.XSamplingPeriod, 3);
               }
               m_xyFArray = new float[m_factory.XArray.Length];
               for (int q = 0; q < m_xyFArray.Length; q++)
               {
                  m_xyFArray[q] = (float)m_factory.XArray[q];
               }
            }
         }
      }

      /// <summary>
      /// Picks the array encoding. Targeted MS1 spectra and spectra of 30 points or fewer are
      /// written as raw points, and peak-list data as a delimited string. Calibrated TOF profiles,
      /// and SQScan or TripleQuad profiles whose spacing fits, are tested for a regular grid:
      /// FirstDelta when every step from first to last is present, OnOffSparse when some are
      /// missing. Everything else is a delimited string.
      /// </summary>
      private XmlXyArrayFormat ChooseXFormat()
      {
         if (((m_factory.SpecType == SpecType.TargetedMS1)) || (m_factory.XArray.Length <= 30))
         {
            return XmlXyArrayFormat.RawPoints;
         }
         if (m_factory.MSStorageMode == MSStorageMode.MSPeakList)
         {
            return XmlXyArrayFormat.ZipDelimString;
         }

         if ((m_factory.SpecType == SpecType.TOFMSScan) && (m_factory.TofCalibration != null) && (m_factory.MSStorageMode == MSStorageMode.ProfileSpectrum))
         {
            double deltaT = m_factory.XSamplingPeriod;
            int count = m_factory.XArray.Length;
            // Example: 1000 points whose first and last times convert to steps 5000 and 5999 span
            // 999 steps, equal to count-1, so the grid is complete and FirstDelta is chosen.
            int tMin = Compression.ConvertToStep(m_xyTArray[0], deltaT);
            int tMax = Compression.ConvertToStep(m_xyTArray[m_xyTArray.Length - 1], deltaT);
            if ((tMax - tMin) == (count-1))
            {
               return XmlXyArrayFormat.FirstDelta;
            }
            return XmlXyArrayFormat.OnOffSparse;
         }

         if ((m_factory.DeviceType == DeviceType.SQScan) || (m_factory.DeviceType == DeviceType.TripleQuad))
         {
            if (m_factory.MSStorageMode == MSStorageMode.ProfileSpectrum)
            {
               // More than 30 points exist here, so XArray[1] is valid; the smallest spacing is
               // the candidate period.
               double minDelta = m_factory.XArray[1] - m_factory.XArray[0];
               for (int q = 2; q < m_factory.XArray.Length; q++)
               {
                  double deltaX = m_factory.XArray[q] - m_factory.XArray[q - 1];
                  if (deltaX < minDelta)
                  {
                     minDelta = deltaX;
                  }
               }

               // The period is accepted only when it is a whole multiple of 0.05 to within 1e-5.
               // Example: a smallest spacing of 0.1 gives 2 units and a period of 0.1; a spacing
               // of 0.07 gives 1.4 and falls back to ZipDelimString.
               double rawPeriod = minDelta / 0.05;
               double roundedPeriod = Math.Round(rawPeriod, 0);
               double diff = Math.Abs(roundedPeriod - rawPeriod);
               if (diff < 0.00001)
               {
                  double mzx2 = roundedPeriod / 20.0;
                  // The accepted period replaces XSamplingPeriod on the factory, so it is the
                  // value later written in SamplingPeriod.
                  if (mzx2 != m_factory.XSamplingPeriod)
                  {
                     m_factory.XSamplingPeriod = mzx2;
                  }
                  int minStep = Compression.ConvertToStep(m_factory.XArray[0], mzx2);
                  int maxStep = Compression.ConvertToStep(m_factory.XArray[m_factory.XArray.Length - 1], mzx2);
                  int count = m_factory.XArray.Length;
                  if ((maxStep - minStep) == (count - 1))
                  {
                     return XmlXyArrayFormat.FirstDelta;
                  }
                  return XmlXyArrayFormat.OnOffSparse;
               }
               return XmlXyArrayFormat.ZipDelimString;
            }
         }
         return XmlXyArrayFormat.ZipDelimString;
      }

		/// <summary>
		/// Reads an XYData element into the factory. Count must come before Points, and the element
		/// may hold either Points or X/T/Y arrays, not both. An X array paired with Y sets the
		/// factory arrays; a T array paired with Y is kept in m_xyTArray for ReadFromXml(XmlNode)
		/// to convert. The lengths must match in either pairing.
		/// </summary>
		private void XmlImportXYData(XmlNode node)
		{
			if (node.Name != "XYData")
			{
				return;
			}

			int pointCount = -1;
			bool haveRawPointData = false;
			double[] dArray = null;
			double[] tArray = null;
			float[] fArray = null;
			foreach (XmlNode child in node.ChildNodes)
			{
				switch (child.Name)
				{
					case "Count":
						if (pointCount >= 0)
						{
							throw new Exception("Multiple Count elements");
						}
						pointCount = XmlConvert.ToInt32(child.InnerText);
						break;

					case "DelayTime":
						this.XmlImportXYData_DelayTime(child);
						break;

					case "Points":
						if (pointCount < 0)
						{
							throw new Exception("Points encountered before Count");
						}
						if (dArray != null || fArray != null)
						{
							throw new Exception("Encountered mixture of Base64 and unencoded data");
						}
						this.XmlImportXYData_Points(child, pointCount);
						haveRawPointData = true;
						break;

					case "SamplingPeriod":
						this.XmlImportXYData_SamplingPeriod(child);
						break;

					case "XRange":
						this.XmlImportXYData_XRange(child);
						break;

					case "XSamplingType":
						this.XmlImportXYData_XSamplingType(child);
						break;

					case "XUncertainty":
						this.XmlImportXYData_XUncertainty(child);
						break;

					case "XUnits":
						this.XmlImportXYData_XUnits(child);
						break;

					case "X":
                  if (haveRawPointData)
                  {
                     throw new Exception("Encountered mixture of Base64 and unencoded data");
                  }
						{
							// pointCount is still -1 here when no Count element came first; it is
							// passed to Compression.ReadArrayData as is.
							this.XmlImportXYData_Array(child, pointCount, out dArray);
						}
						break;

					case "T":
						if (haveRawPointData)
						{
							throw new Exception("Encountered mixture of Base64 and unencoded data");
						}
						{
							this.XmlImportXYData_Array(child, pointCount, out tArray);
						}
						break;

					case "Y":
						if (haveRawPointData)
						{
							throw new Exception("Encountered mixture of Base64 and unencoded data");
						}
						{
							this.XmlImportXYData_Array(child, pointCount, out fArray);
						}
						break;
				}
			}
         // Without a Y array, or without an X or T array to pair with it, no XY data is stored.
         if (fArray != null)
         {
            if (dArray != null)
            {
               if (dArray.Length != fArray.Length)
               {
                  throw new Exception("Unequal X and Y array lengths");
               }
               m_factory.XArray = dArray;
               m_factory.YArray = fArray;
            }
            else if (tArray != null)
            {
               if (tArray.Length != fArray.Length)
               {
                  throw new Exception("Unequal T and Y array lengths");
               }
               m_xyTArray = tArray;
               m_factory.YArray = fArray;
            }
         }
      }


      private void XmlImportXYData_DelayTime(XmlNode node)
      {
         if (node.InnerText != string.Empty)
         {
            m_factory.DelayTimeInMinutes = double.Parse(node.InnerText, CultureInfo.InvariantCulture);
         }
      }


		/// <summary>
		/// Reads d elements into parallel arrays of X, Y, volume, retention time, width and
		/// saturation. Count must be between 0 and the number of child nodes; zero stores empty X
		/// and Y. A d element missing x or y is skipped without taking a slot. So exactly Count
		/// complete points must be present: fewer leave NaN and throw below, and more run past the
		/// arrays.
		/// </summary>
		private void XmlImportXYData_Points(XmlNode node, int pointCount)
		{
			if ((pointCount < 0) || (pointCount > node.ChildNodes.Count))
			{
				throw new Exception("Count " + pointCount.ToString(CultureInfo.CurrentUICulture) + " does not match the number of points");
			}
			double[] dArray = new double[pointCount];
			float[] fArray = new float[pointCount];
         double[] areaArray = new double[pointCount];
         double[] rtArray = new double[pointCount];
         double[] rtwArray = new double[pointCount];
         bool[] saturationWarningArray = new bool[pointCount];

         int[] speciesIdxArray = null;
			if (pointCount == 0)
			{
				m_factory.XArray = dArray;
				m_factory.YArray = fArray;
				m_factory.SpeciesIdxArray = null;
				return;
			}

			// NaN marks unfilled slots so the check after the loop can find missing points;
			// saturation starts false.
			for (int q = 0; q < pointCount; q++)
			{
				dArray[q] = double.NaN;
				fArray[q] = float.NaN;
            areaArray[q] = double.NaN;
            rtArray[q] = double.NaN;
            rtwArray[q] = double.NaN;
            saturationWarningArray[q] = false;
			}
			int pt = 0;
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.Name != "d")
				{
					continue;
				}
				double x = double.NaN;
				double area = double.NaN;
				double rt = double.NaN;
				double rtw = double.NaN;
				int charge = 0;
            bool saturationWarning = false;
            float y = float.NaN;
				int speciesIndex = -1;
				string rmzxSpecies = string.Empty;
				string attribValue = string.Empty;
				foreach (XmlNode attrib in child.Attributes)
				{
					switch (attrib.Name)
					{
						case "x":
							attribValue = attrib.Value.Trim();
							if (attribValue != string.Empty)
							{
								x = XmlConvert.ToDouble(attribValue);
							}
							break;

						case "y":
							attribValue = attrib.Value.Trim();
							if (attribValue != string.Empty)
							{
								y = XmlConvert.ToSingle(attribValue);
							}
							break;

						case "s":
							attribValue = attrib.Value.Trim();
							if (attribValue != string.Empty)
							{
								if (charge == 0)
								{
									charge = 1;
								}
								rmzxSpecies = ParseMPPIonSpecies(attribValue, charge);
							}
							break;

						case "z":
							attribValue = attrib.Value.Trim();
							if (attribValue != string.Empty)
							{
								charge = Math.Abs(XmlConvert.ToInt32(attribValue));
							}
							break;

						case "v":
							attribValue = attrib.Value.Trim();
							if (attribValue != string.Empty)
							{
								area = XmlConvert.ToDouble(attribValue);
							}
							break;

						case "rt":
							attribValue = attrib.Value.Trim();
							if (attribValue != string.Empty)
							{
								rt = XmlConvert.ToDouble(attribValue);
							}
							break;

						case "rtw":
							attribValue = attrib.Value.Trim();
							if (attribValue != string.Empty)
							{
								rtw = XmlConvert.ToDouble(attribValue);
							}
							break;

                  case "sat":
                     attribValue = attrib.Value.Trim();
                     if (attribValue != string.Empty)
                     {
                        // XmlConvert.ToBoolean accepts only "true", "false", "1" and "0", so the
                        // text is lower-cased to also accept forms such as "True".
                        saturationWarning = XmlConvert.ToBoolean(attribValue.ToLower(System.Globalization.CultureInfo.InvariantCulture));
                     }
                     break;
					}
				}
				if (!(Double.IsNaN(x) || float.IsNaN(y)))
				{
					if (speciesIndex > 0)
					{
						if (speciesIdxArray == null)
						{
							speciesIdxArray = new int[pointCount];
						}
						speciesIdxArray[pt] = speciesIndex - 1;
					}
               areaArray[pt] = area;
               rtArray[pt] = rt;
               rtwArray[pt] = rtw;
               saturationWarningArray[pt] = saturationWarning;
					dArray[pt] = x;
					fArray[pt++] = y;
				}
			}
			for (int q = 0; q < pointCount; q++)
			{
				if (Double.IsNaN(dArray[q]) || Single.IsNaN(fArray[q]))
				{
					throw new Exception("Missing value for point " + q.ToString(CultureInfo.CurrentUICulture));
				}
			}
			m_factory.XArray = dArray;
			m_factory.YArray = fArray;
         m_factory.MfeVolumeArray = areaArray;
         m_factory.MfeSaturationArray = saturationWarningArray;
         m_factory.MfeRtArray = rtArray;
         m_factory.MfeRtWidthArray = rtwArray;

         m_factory.SpeciesIdxArray = speciesIdxArray;
		}

      /// <summary>
      /// Empty text leaves the sampling period unchanged.
      /// </summary>
      private void XmlImportXYData_SamplingPeriod(XmlNode node)
      {
         if (node.InnerText != string.Empty)
         {
            m_factory.XSamplingPeriod = double.Parse(node.InnerText, CultureInfo.InvariantCulture);
         }
      }

		/// <summary>
		/// Sets the measured X range only when both min and max parse; an empty min skips to the
		/// next attribute.
		/// </summary>
		private void XmlImportXYData_XRange(XmlNode node)
		{
			double minX = double.NaN;
			double maxX = double.NaN;
			foreach (XmlNode attrib in node.Attributes)
			{
				string attribValueStr;
				switch (attrib.Name)
				{
					case "min":
						attribValueStr = attrib.Value.Trim();
						if (attribValueStr == string.Empty)
						{
							continue;
						}
						minX = XmlConvert.ToDouble(attribValueStr);
						break;

					case "max":
						attribValueStr = attrib.Value.Trim();
						if (attribValueStr != string.Empty)
						{
							maxX = XmlConvert.ToDouble(attribValueStr);
						}
						break;
				}
			}
			if (!double.IsNaN(minX) && !double.IsNaN(maxX))
			{
				m_factory.MinMeasuredX = minX;
				m_factory.MaxMeasuredX = maxX;
			}
		}

		/// <summary>
		/// Empty text leaves the sampling type unchanged; the name must match an XSamplingType
		/// member exactly, including case, or Enum.Parse throws.
		/// </summary>
		private void XmlImportXYData_XSamplingType(XmlNode node)
		{
			string sType = node.InnerText;
			if (sType != string.Empty)
			{
				m_factory.XSamplingType = (XSamplingType)Enum.Parse(typeof(XSamplingType), sType);
			}
		}

		private void XmlImportXYData_XUnits(XmlNode node)
		{
			string sType = node.InnerText;
			if (sType != string.Empty)
			{
				m_factory.XUnits = (DataUnit)Enum.Parse(typeof(DataUnit), sType);
			}
		}

		/// <summary>
		/// Sets the uncertainty type and value together, and only when both a type attribute and
		/// numeric text are present.
		/// </summary>
		private void XmlImportXYData_XUncertainty(XmlNode node)
		{
			bool hasType = false;
			double uncertainty = double.NaN;
			string attribToken = node.InnerText.Trim();
			if (attribToken != string.Empty)
			{
				uncertainty = XmlConvert.ToDouble(attribToken);
			}

			UncertaintyType type = UncertaintyType.None;
			foreach (XmlNode attrib in node.Attributes)
			{
				if (attrib.Name != "type")
				{
					continue;
				}
				attribToken = attrib.Value.Trim();
				if (attribToken != string.Empty)
				{
					hasType = true;
					type = (UncertaintyType)Enum.Parse(typeof(UncertaintyType), attribToken);
				}
			}
			if (hasType && !double.IsNaN(uncertainty))
			{
				m_factory.UncertaintyType = type;
				m_factory.XUncertainty = uncertainty;
			}
		}

		/// <summary>
		/// Compression may return either precision; a float-only result is widened to double for X
		/// and T arrays.
		/// </summary>
		private void XmlImportXYData_Array(XmlNode node, int pointCount, out double[] dArray)
		{
			float[] fArray;
			Compression.ReadArrayData(node, pointCount, out dArray, out fArray);
         if ((fArray != null) && (dArray == null))
         {
            dArray = new double[fArray.Length];
            for (int q = 0; q < dArray.Length; q++)
            {
               dArray[q] = fArray[q];
            }
         }
      }


		/// <summary>
		/// Y arrays are stored as float, so a double-only result is narrowed and loses digits
		/// beyond float precision.
		/// </summary>
		private void XmlImportXYData_Array(XmlNode node, int pointCount, out float[] fArray)
		{
			double[] dArray;
			Compression.ReadArrayData(node, pointCount, out dArray, out fArray);
         if ((fArray == null) && (dArray != null))
         {
            fArray = new float[dArray.Length];
            for (int q = 0; q < fArray.Length; q++)
            {
               fArray[q] = (float)dArray[q];
            }
         }
		}
	}
}
