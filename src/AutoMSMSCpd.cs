using Agilent.MassSpectrometry.DataAnalysis;
using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// What the auto MS/MS finder knows of one compound: its precursors, its MS and MS/MS scans and
  /// the settings to extract its chromatograms and spectra again.
  /// </summary>
  [Serializable]
  public class AutoMsMsCpdDetails : ICpdDetails
  { 
    public AutoMsMsCpdDetails() {}

    public Type AlgorithmType { get { return typeof(FindCpdsAutoMsMs); } }
    public IonPolarity Polarity;
    public List<double> PrecursorMzList = new List<double>();
    public List<AutoMsMsScanInfo> MsScanList = new List<AutoMsMsScanInfo>();
    public List<AutoMsMsScanInfo> MsMsScanList = new List<AutoMsMsScanInfo>();
    public double MinMsMsRT;
    public double MaxMsMsRT;
    public double EicWidth;
    public double EicExpansion;
    public double AbundanceThreshold;
    public DesiredMSStorageType DesiredMSStorageType;
  }
}

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// Marks a compound as found by formula; that finder keeps no further details.
  /// </summary>
  [Serializable]
  public class FindCpdsByFormulaCpdDetails : ICpdDetails
  {
    public FindCpdsByFormulaCpdDetails() {}

    public Type AlgorithmType { get { return typeof(FindCpdsByFormula); } }
  }
}
