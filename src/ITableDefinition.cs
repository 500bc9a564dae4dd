using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A table of result rows, possibly nested.
    /// </summary>
    public interface ITableDefinition
    {
        /// <summary>
        /// Gets the column definitions.
        /// </summary>
        IResultAttributeDefinitions ColumnDefinitions { get; }

        /// <summary>
        /// Gets the key attribute.
        /// </summary>
        ResultAttribute KeyAttribute { get; }

        /// <summary>
        /// Gets the next level.
        /// </summary>
        ITableDefinition NextLevel { get; }

        /// <summary>
        /// Gets the row values.
        /// </summary>
        List<IResultAttributes> RowValues { get; }

        /// <summary>
        /// Gets the table name.
        /// </summary>
        string TableName { get; }
    }
}
