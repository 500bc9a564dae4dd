using System;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Where a data object comes from.
    /// </summary>
    public interface IDataSource : ICloneable
    {
        /// <summary>
        /// Gets or sets the data source type.
        /// </summary>
        DataSourceType DataSourceType { get; set; }

        /// <summary>
        /// Gets the source name.
        /// </summary>
        string SourceName { get; }

        /// <summary>
        /// Gets or sets the source path.
        /// </summary>
        string SourcePath { get; set; }

        /// <summary>
        /// Gets the source title.
        /// </summary>
        string SourceTitle { get; }

        /// <summary>
        /// Writes the source as XML.
        /// </summary>
        void WriteXml(XmlWriter writer);
    }
}
