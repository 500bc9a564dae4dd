using System.Runtime.Serialization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Helpers for reading serialized objects.
    /// </summary>
    public static class SerializationUtilities
    {
        /// <summary>
        /// Reads the version a class wrote under "ClassName+m_version", or under "m_version" in
        /// older streams; prefix is the key prefix found. -1 when neither key is present.
        /// </summary>
        public static int ReadVersion(SerializationInfo info, string className, out string prefix)
        {
            string classPrefix = className + "+";
            int version = -1;
            prefix = string.Empty;
            foreach (SerializationEntry entry in info)
            {
                if (entry.Name == classPrefix + "m_version")
                {
                    prefix = classPrefix;
                    return info.GetInt32(entry.Name);
                }
                if (entry.Name == "m_version")
                {
                    version = info.GetInt32(entry.Name);
                }
            }
            return version;
        }
    }
}
