namespace Agilent.MassSpectrometry.DataAnalysis
{
  #region Namespace Using Directives


  using System;
  using System.Diagnostics.CodeAnalysis;

  using System.Xml.Serialization;

  using Agilent.MassSpectrometry;


  #endregion Namespace Using Directives

  /// <summary>
  /// Contains data from a ProtGrp mass spectrometry file.
  /// </summary>
  [Serializable]
  public class GroupMsSpectrum : MassSpectrum
  {
    /// <summary>
    /// Always 0 here; because the class is [Serializable], this private field is stored along with
    /// the spectrum data.
    /// </summary>
    private readonly int m_version = 0;

    /// <summary>
    /// Creates an empty spectrum.
    /// </summary>
    public GroupMsSpectrum() : base()
    {
    }

    /// <summary>
    /// Creates a spectrum object with a copy of the contents of the input spectrum
    /// </summary>
    /// <param name="source"></param>
    public GroupMsSpectrum(GroupMsSpectrum source) :
        base(source, false)
    {
    }

    /// <summary>
    /// Passing true wraps the source as a read-only view instead of copying it; the public copy
    /// constructor always passes false.
    /// </summary>
    protected GroupMsSpectrum(GroupMsSpectrum source, bool asReadOnlyWrapper) :
        base(source, asReadOnlyWrapper)
    {
    }
  }
}
