using System;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Description of a data object.
    /// </summary>
    public interface IDescription : IConsistency, IReadOnly, ICloneable, IConvertibleValueContainer
    {
        /// <summary>
        /// Gets or sets the compound mining algorithm.
        /// </summary>
        CpdMiningAlgorithm CpdMiningAlgorithm { get; set; }

        /// <summary>
        /// Gets or sets the data source.
        /// </summary>
        IDataSource DataSource { get; set; }

        /// <summary>
        /// Gets the delay time.
        /// </summary>
        double DelayTime { get; }

        /// <summary>
        /// Writes the description as XML.
        /// </summary>
        void WriteXml(XmlWriter writer);

        /// <summary>
        /// Returns a copy.
        /// </summary>
        IDescription Clone();
    }
}
