using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// An element of a collection parameter: validated and written to XML one by one.
    /// </summary>
    public interface ICollectionElement
    {
        /// <summary>
        /// True when the element holds a valid value.
        /// </summary>
        bool IsCollectionElementValid();

        /// <summary>
        /// Reads the element from XML.
        /// </summary>
        void ReadXml(XmlReader reader);

        /// <summary>
        /// Writes the element to XML.
        /// </summary>
        void WriteXml(XmlWriter writer);
    }
}
