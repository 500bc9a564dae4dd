using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// Empty base type with no members. Concrete compound details derive from it.
  /// </summary>
  public abstract class AutoMsMsCpdDetails 
  { 
    protected AutoMsMsCpdDetails() {}
  }
}

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// This is an abstract class .
  /// </summary>
  public abstract class FindCpdsByFormulaCpdDetails  { protected FindCpdsByFormulaCpdDetails() {} }
}
