using System;
using System.Runtime.Serialization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// Tandem scan record carrying a scan id, collision energy (ce) and retention time (rt),
  /// serialized under prefixed keys with a version number.
  /// </summary>
  [Serializable]
  public class MsMsScanInfo : IMsMsScanInfo, ISerializable
  {
    private long m_scanId;
    private double m_ce;
    private double m_rt;
    private static readonly string PREFIX = "MsMsScanInfo+";

    // m_version  was added in version 1
    private static readonly int m_version = 1;

    #region Constructor

    public MsMsScanInfo(long id, double ce, double rt)
    {
      m_scanId = id;
      m_ce = ce;
      m_rt = rt;
    }

    /// <summary>
    /// Implementation of ISerializable interface needed for Deep Copy using binary formatter
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    public MsMsScanInfo(SerializationInfo info, StreamingContext context)
    {
      // Only version 1 is accepted. Any other version, or a missing key, throws, so adding fields
      // requires a new version branch here.
      int version = info.GetInt32(PREFIX + "m_version");
      if (version == 1)
      {
        m_scanId = info.GetInt64(PREFIX + "m_scanId");
        m_ce = info.GetDouble(PREFIX + "m_ce");
        m_rt = info.GetDouble(PREFIX + "m_rt");
      }
      else
        throw new NotSupportedException("Invalid version " + version);
    }
    #endregion
    /// <summary>
    /// Implementation of ISerializable interface needed for Deep Copy using binary formatter
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
      // Keys must match the names read in the serialization constructor exactly, including PREFIX.
      info.AddValue(PREFIX + "m_version", m_version);
      info.AddValue(PREFIX + "m_scanId", m_scanId);
      info.AddValue(PREFIX + "m_ce", m_ce);
      info.AddValue(PREFIX + "m_rt", m_rt);
    }

    #region Properties

    #region IMsMsScanInfo Members

    long IMsMsScanInfo.ScanId
    {
      get { return m_scanId; }
    }

    double IMsMsScanInfo.CollisionEnergy
    {
      get { return m_ce; }
    }

    double IMsMsScanInfo.RetentionTime
    {
      get { return m_rt; }
    }

    #endregion
    #endregion
  }
}
