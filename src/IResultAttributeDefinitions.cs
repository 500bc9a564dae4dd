using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The result attributes an object supports, with their names, types and uses.
    /// </summary>
    public interface IResultAttributeDefinitions
    {
        /// <summary>
        /// Short name of the attribute.
        /// </summary>
        string AbbreviatedName(ResultAttribute attribute);

        /// <summary>
        /// The attribute with the short name given.
        /// </summary>
        ResultAttribute AttributeFromAbbreviatedName(string name);

        /// <summary>
        /// The attribute with the display name given.
        /// </summary>
        ResultAttribute AttributeFromDisplayName(string name);

        /// <summary>
        /// Category of the attribute.
        /// </summary>
        string Category(ResultAttribute attribute);

        /// <summary>
        /// Kind of value of the attribute.
        /// </summary>
        DataValueType DataValueType(ResultAttribute attribute);

        /// <summary>
        /// Description of the attribute.
        /// </summary>
        string Description(ResultAttribute attribute);

        /// <summary>
        /// Display name of the attribute.
        /// </summary>
        string DisplayName(ResultAttribute attribute, StringCasing casing);

        /// <summary>
        /// True when the attribute is supported.
        /// </summary>
        bool IsSupported(ResultAttribute attribute);

        /// <summary>
        /// The definitions of the objects one level down, or null.
        /// </summary>
        IResultAttributeDefinitions NextLevel { get; }

        /// <summary>
        /// Name of the assembly whose resources hold the attribute's text.
        /// </summary>
        string ResourceAssembly(ResultAttribute attribute, StringType stringType);

        /// <summary>
        /// True when the attribute can label an object in a plot.
        /// </summary>
        bool SuitableForObjectLabel(ResultAttribute attribute);

        /// <summary>
        /// True when the attribute can be shown in a results table.
        /// </summary>
        bool SuitableForTable(ResultAttribute attribute);

        /// <summary>
        /// The supported attributes.
        /// </summary>
        List<ResultAttribute> SupportedAttributes { get; }

        /// <summary>
        /// Type of the attribute's value.
        /// </summary>
        Type Type(ResultAttribute attribute);
    }
}
