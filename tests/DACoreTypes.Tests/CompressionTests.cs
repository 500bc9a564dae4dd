/*
 * Round-trips numeric arrays through each Compression storage format. Write runs a store call
 * against an XmlWriter over a string and reloads the result as an XmlDocument, so ReadArrayData
 * parses a real element. Doubles and floats come back through separate out parameters.
 */
using System;
using System.IO;
using System.Xml;
using Agilent.MassSpectrometry.DataAnalysis;
using Xunit;

namespace DACoreTypes.Tests
{
    public class CompressionTests
    {
        static XmlNode Write(Action<XmlWriter> store)
        {
            StringWriter sw = new StringWriter();
            using (XmlWriter w = XmlWriter.Create(sw))
                store(w);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(sw.ToString());
            return doc.DocumentElement;
        }

        [Fact]
        public void EveryFormatReadsBackItsArray()
        {
            double[] d = { 0.0, 1.5, 0.0, 0.0, 250.25, 3.125 };
            float[] f = { 0f, 2.5f, 0f, 7.75f };
            double[] dOut; float[] fOut;

            Compression.ReadArrayData(Write(w => Compression.StoreAsBase64String(w, d, "y")), d.Length, out dOut, out fOut);
            Assert.Equal(d, dOut);
            Compression.ReadArrayData(Write(w => Compression.StoreAsBase64String(w, f, "y")), f.Length, out dOut, out fOut);
            Assert.Equal(f, fOut);
            Compression.ReadArrayData(Write(w => Compression.StoreAsZipDelimString(w, d, "y", 4)), d.Length, out dOut, out fOut);
            Assert.Equal(d, dOut);
            Compression.ReadArrayData(Write(w => Compression.StoreAsZipDelimString(w, f, "y", 3)), f.Length, out dOut, out fOut);
            Assert.Equal(f, fOut);
            // Only a start of 2.0 and a step of 0.5 are stored; with a count of 4 the reader
            // regenerates 2.0, 2.5, 3.0 and 3.5. The sparse form below gets runs of unit-spaced
            // values with gaps.
            Compression.ReadArrayData(Write(w => Compression.StoreAsFirstDelta(w, 2.0, 0.5, "x")), 4, out dOut, out fOut);
            Assert.Equal(new[] { 2.0, 2.5, 3.0, 3.5 }, dOut);
            double[] sparse = { 200.0, 201.0, 202.0, 205.0, 206.0, 210.0 };
            Compression.ReadArrayData(Write(w => Compression.StoreAsOnOffSparseData(w, sparse, 1.0, "x")), sparse.Length, out dOut, out fOut);
            Assert.Equal(sparse, dOut);
        }
    }
}
