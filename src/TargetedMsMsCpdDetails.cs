using Agilent.MassSpectrometry.DataAnalysis;

// Targeted MS/MS (TMM) is the Algorithm Manager way of referring to
// what is also called MRM, or Multiple Reaction Monitoring.

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// Empty base type for targeted MS/MS compound details.
  /// </summary>
  public abstract class TargetedMsMsCpdDetails 
  {
    protected TargetedMsMsCpdDetails() {}
  }
}
