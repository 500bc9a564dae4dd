using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Static encoder and decoder between numeric arrays and XML elements whose "format" attribute
    /// holds the integer value of an XmlXyArrayFormat bit mask.
    /// </summary>
    public static class Compression
    {
        /// <summary>
        /// Method to convert an XmlNode into a collection of (XIC) data values.
        /// </summary>
        /// <param name="node">Xml node containing the compressed data points</param>
        /// <param name="pointCount">Expected number of points in the collection that results</param>
        /// <param name="dArray">Pointer to Returned data collection, or null.</param>
        /// <param name="fArray">Pointer to returned data collection, or null.</param>
        /// <remarks>
        /// This function decodes data values expressed in different formats for storage.  In all cases
        /// the expectation is that one of the provided output pointers will contain a valid pointer
        /// to an array of data points.  The caller may query the XML for its format, or simply test
        /// the returned output pointers for valid data.  Bit mask options relevant to XML string/node
        /// content are specified by XmlXyArrayFormat.
        /// 
        /// The formats are:
        /// Base64 binary strings compressed with System.IO.GZipStream.  The strings contain concatenated
        /// or "flattened" data bytes in the case of binary-formatted data.  The data byte length
        /// are known at both ends of the transaction for each supported data type.
        /// 
        /// Compression of character strings containing text representations of the floating point
        /// data.  The strings must have been created by calling this library's ArrayToString() method,
        /// or another providing equivalent behaviors.  This method of compression is highly effective
        /// in cases where long runs of zero or near-zero intensity values occur, or where the intensities
        /// recede from a peak apex in orderly arithmetic progressions.
        /// </remarks>

        public static void ReadArrayData(XmlNode node, int pointCount,
            out double[] dArray, out float[] fArray)
        {
            // Both outputs start null, so a format with neither Float8 nor Float4 set returns with
            // both still null.
            dArray = null;
            fArray = null;

            // This xElem element contains string data we need to decode...
            string valueString = string.Empty;

            // Defaults used when conditional string data not present....
            int decompressedSize = -1;        // default is no array size value within XML
            // NaN marks "init" or "step" as absent; a FirstDelta or OnOffSparse decode without
            // them produces NaN values instead of failing.
            double first = double.NaN;
            double delta = double.NaN;
            XmlXyArrayFormat format = XmlXyArrayFormat.Unassigned;

            // Get string attribute values...
            string str;
            // Attributes other than format, size, init and step are ignored, and an attribute that
            // is present but blank keeps its default.
            foreach (XmlNode xAttr in node.Attributes)
            {
                string attrName = xAttr.Name;
                switch (attrName)
                {
                    case "format":
                        str = xAttr.Value.Trim();
                        if (str != string.Empty)
                        {
                            // XmlConvert parses culture-invariantly, matching the InvariantCulture
                            // text the Store methods write.
                            int i32 = XmlConvert.ToInt32(str);
                            format = (XmlXyArrayFormat)i32;
                        }
                        break;
                    case "size":
                        str = xAttr.Value.Trim();
                        if (str != string.Empty)
                            decompressedSize = XmlConvert.ToInt32(str);
                        break;
                    case "init":
                        str = xAttr.Value.Trim();
                        if (str != string.Empty)
                            first = XmlConvert.ToDouble(str);
                        break;
                    case "step":
                        str = xAttr.Value.Trim();
                        if (str != string.Empty)
                            delta = XmlConvert.ToDouble(str);
                        break;
                }
            }

            // Source data string for decoding...
            valueString = node.InnerText;

            // The format enum tells us array type, encoding strategies, and bit width...
            bool isDouble = true;
            // Float8 is tested first, so a mask with both width bits set decodes as double.
            if ((format & XmlXyArrayFormat.Float8) > 0)
                isDouble = true;
            else if ((format & XmlXyArrayFormat.Float4) > 0)
                isDouble = false;
            else
                return;
            // Get the array of data values created according to its encoding...
            if ((format & XmlXyArrayFormat.Base64) > 0)
            {
                // The encoding bits are tested in a fixed order (Base64, FirstDelta, OnOffSparse,
                // ZipDelimString), so only the first bit found set is honoured.
                if (isDouble)
                    Base64ToArray(valueString, pointCount, out dArray);
                else
                    Base64ToArray(valueString, pointCount, out fArray);
            }
            else if ((format & XmlXyArrayFormat.FirstDelta) > 0)
            {
                if (isDouble)
                    FirstDeltaToArray(first, delta, pointCount, out dArray);
                else
                    FirstDeltaToArray(first, delta, pointCount, out fArray);
            }
            else if ((format & XmlXyArrayFormat.OnOffSparse) > 0)
            {
                if (isDouble)
                    OnOffSparseToArray(valueString, first, delta, decompressedSize, pointCount, out dArray);
                else
                    OnOffSparseToArray(valueString, first, delta, decompressedSize, pointCount, out fArray);
            }
            else if ((format & XmlXyArrayFormat.ZipDelimString) > 0)
            {
                if (isDouble)
                    ZipDelimStringToArray(valueString, pointCount, decompressedSize, out dArray);
                else
                    ZipDelimStringToArray(valueString, pointCount, decompressedSize, out fArray);
            }
        }

        /// <summary>
        /// Run lengths alternate between present and absent counts, starting with present. Each
        /// present point is first + delta * step, and an absent run only advances step. For
        /// example, runs 3,2,2,0 with first 10 and delta 1 give 10,11,12,15,16.
        /// </summary>
        static void OnOffSparseToArray(string b64String, double first, double delta,
            int decompressedSize, int pointCount, out double[] dArray)
        {
            dArray = null;
            // This calls DecompressByteArray, which throws when "size" was absent and
            // decompressedSize is still -1.
            int[] rlArray = Compression.DecodeToRunLengthArray(b64String, decompressedSize, pointCount);

            // This list goes in steps...
            List<double> list = new List<double>();

            // Expand array of run lengths using values
            // supplied by this method's arguments...
            bool on = false;

            int step = 0;
            for (int i = 0; i < rlArray.Length; i++)
            {
                int rlValue = rlArray[i];
                if (on)
                {
                    step += rlValue;
                    on = false;
                }
                else
                {
                    for (int j = 0; j < rlValue; j++)
                    {
                        // A positive pointCount caps the output, and exceeding it throws; a
                        // shorter result is returned without complaint.
                        if (pointCount > 0 && list.Count >= pointCount)
                        {
                            string msg = "Array does not contain expected number of values (" + pointCount.ToString(CultureInfo.CurrentUICulture) + ")";
                            throw new Exception(msg);
                        }
                        double nextValue = first + delta * step++;
                        list.Add(nextValue);
                    }
                    on = true;
                }
            }

            dArray = list.ToArray();
        }

        /// <summary>
        /// Float twin of the double overload; each value is computed in double and then narrowed.
        /// </summary>
        static void OnOffSparseToArray(string b64String, double first, double delta,
            int decompressedSize, int pointCount, out float[] fArray)
        {
            fArray = null;
            int[] rlArray = Compression.DecodeToRunLengthArray(b64String,
                decompressedSize, pointCount);

            // This list goes in steps...
            List<float> list = new List<float>();

            // Expand array of run lengths using
            // values supplied by this method's arguments...
            bool on = false;
            int step = 0;
            for (int i = 0; i < rlArray.Length; i++)
            {
                int rlValue = rlArray[i];
                if (on)
                {
                    step += rlValue;
                    on = false;
                }
                else
                {
                    for (int j = 0; j < rlValue; j++)
                    {
                        if (pointCount > 0 && list.Count >= pointCount)
                        {
                            string msg = "Array does not contain expected number of values (" + pointCount.ToString(CultureInfo.CurrentUICulture) + ")";
                            throw new Exception(msg);
                        }
                        float nextValue = (float)(first + delta * step++);
                        list.Add(nextValue);
                    }
                    on = true;
                }
            }
            fArray = list.ToArray();
        }

        /// <summary>
        /// Decoding reverses StoreAsOnOffSparseData: base64, then gzip, then bytes up to the first
        /// zero pad, then ';'-separated integers.
        /// </summary>
        static int[] DecodeToRunLengthArray(string b64String, int decompressedSize, int pointCount)
        {
            // Convert the Base64 string to a byte array
            byte[] cba = Convert.FromBase64String(b64String);

            // Decompress the byte array data of OnOffSparseData
            byte[] ba = DecompressByteArray(cba, decompressedSize);

            // Convert the byte array into a string
            string runString = ArrayToString(ba);

            // Parse the string back into an int array
            int[] rlArray = StringToIntArray(runString);
            return rlArray;
        }

        /// <summary>
        /// Builds pointCount evenly spaced values; a pointCount of zero gives an empty array, and a
        /// negative one throws on allocation.
        /// </summary>
        static void FirstDeltaToArray(double first, double delta,
            int pointCount, out double[] dArray)
        {
            dArray = new double[pointCount];
            for (int i = 0; i < pointCount; i++)
                dArray[i] = first + i * delta;
        }

        static void FirstDeltaToArray(double first, double delta,
            int pointCount, out float[] fArray)
        {
            fArray = new float[pointCount];
            for (int i = 0; i < pointCount; i++)
                fArray[i] = (float)(first + i * delta);
        }

        /// <summary>
        /// Method to formulate a XML element with attributes for the specified
        /// floating point data array.  The attributes encapsulated are the array
        /// size, data type, and encoding strategy (binary, string, or other).
        /// </summary>
        /// <param name="writer">XML wirter supplied by the caler</param>
        /// <param name="dArray">Binary double data array</param>
        /// <param name="label">Element label</param>
        public static void StoreAsBase64String(XmlWriter writer, double[] dArray, string label)
        {
            // Fairly generically describe the array being written...
            XmlXyArrayFormat format = XmlXyArrayFormat.Float8 | XmlXyArrayFormat.Base64;

            // Convert the Vectorf data into a byte array...
            byte[] ba = ConvertToByteArray(dArray);
            string b64String = Convert.ToBase64String(ba);

            // Construct element with attributes to describe its content.
            writer.WriteStartElement(label);
            // The format is written as an invariant integer so that ReadArrayData's
            // XmlConvert.ToInt32 can read it back.
            writer.WriteAttributeString("format", ((int)format).ToString(CultureInfo.InvariantCulture));
            writer.WriteString(b64String);
            writer.WriteEndElement();
        }

        public static void StoreAsBase64String(XmlWriter writer, float[] fArray, string label)
        {
            // Fairly generically describe the array being written...
            XmlXyArrayFormat format = XmlXyArrayFormat.Float4 | XmlXyArrayFormat.Base64;

            // Convert the Vectorf data into a byte array...
            byte[] ba = ConvertToByteArray(fArray);
            string b64String = Convert.ToBase64String(ba);

            // Construct element with attributes to describe its content.
            writer.WriteStartElement(label);
            writer.WriteAttributeString("format", ((int)format).ToString(CultureInfo.InvariantCulture));
            writer.WriteString(b64String);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads 8-byte little-or-host-endian doubles via BitConverter. Trailing bytes that don't
        /// fill a whole value are dropped by the integer division.
        /// </summary>
        static void Base64ToArray(string valueString, int pointCount, out double[] dArray)
        {
            // From a base64 encoded string, get the raw Vectorf data...
            byte[] ba = Convert.FromBase64String(valueString);
            int len = ba.Length / 8;

            // Basic sanity checking on the returned array length...
            if (pointCount > 0 && len != pointCount)
            {
                string msg = "Array does not contain expected number of values (" + pointCount.ToString(CultureInfo.CurrentUICulture) + ")";
                throw new Exception(msg);
            }

            // Allocate the Vectorf and copy the decoded data.
            dArray = new double[len];
            for (int i = 0; i < dArray.Length; i++)
                dArray[i] = BitConverter.ToDouble(ba, i * 8);
        }

        static void Base64ToArray(string valueString, int pointCount, out float[] fArray)
        {
            // From a base64 encoded string, get the raw Vectorf data...
            byte[] ba = Convert.FromBase64String(valueString);
            // Each float occupies 4 bytes, so 12 decoded bytes give 3 values.
            int len = ba.Length / 4;

            // Basic sanity checking on the returned array length...
            if (pointCount > 0 && len != pointCount)
            {
                string msg = "Array does not contain expected number of values (" + pointCount.ToString(CultureInfo.CurrentUICulture) + ")";
                throw new Exception(msg);
            }

            // Allocate the Vectorf and copy the decoded data.
            fArray = new float[len];
            for (int i = 0; i < fArray.Length; i++)
                fArray[i] = BitConverter.ToSingle(ba, i * 4);
        }

        /// <summary>
        /// Method to store an array of float data in the form of a delimited
        /// string, then compress it and write it as Base64 text.
        /// </summary>
        /// <param name="writer">xml containing object to be built</param>
        /// <param name="fArray">array to be encoded</param>
        /// <param name="label">label for the encoding element</param>
        /// <param name="digits">number of significant digits required</param>
        
        // Instead of encoding the long string of float data, which is typically full of zeroes following
        // a large peak, we compress it using the ZIP compression algorithm. We do this by creating a
        // stream to store the compressed data, and a GZipStream object to do the compression.
        public static void StoreAsZipDelimString(XmlWriter writer, float[] fArray, string label, int digits)
        {
            // Convert the Vectorf data into a delimited text string...
            XmlXyArrayFormat format = XmlXyArrayFormat.Float4 | XmlXyArrayFormat.ZipDelimString;
            // ArrayToString reads fArray[0], so an empty array throws here.
            string delimStr = ArrayToString(fArray, digits);

            // Convert the string to a byte array
            byte[] ba = StringToByteArray(delimStr);

            // Compress the byte array
            byte[] cba = CompressByteArray(ba);
            string b64String = Convert.ToBase64String(cba);

            // Construct element with attributes to describe its content.
            writer.WriteStartElement(label);
            writer.WriteAttributeString("format", ((int)format).ToString(CultureInfo.InvariantCulture));
            // "size" is the padded byte length before compression, which the reader needs to bound
            // its decompression.
            writer.WriteAttributeString("size", ba.Length.ToString(CultureInfo.InvariantCulture));
            writer.WriteString(b64String);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Method to store an array of double data in the form of a delimited
        /// string, then compress it and write it as Base64 text.
        /// </summary>
        /// <param name="writer">xml containing object to be built</param>
        /// <param name="dArray">array to be encoded</param>
        /// <param name="label">label for the encoding element</param>
        /// <param name="digits">number of significant digits required</param>

        // Instead of encoding the long string of double data, which is typically full of zeroes following
        // a large peak, we compress it using the Flate compression algorithm. We do this by creating a
        // stream to store the compressed data, and a GZipStream object to do the compression.
        public static void StoreAsZipDelimString(XmlWriter writer, double[] dArray, string label, int digits)
        {
            // Convert the Vectorf data into a delimited text string...
            XmlXyArrayFormat format = XmlXyArrayFormat.Float8 | XmlXyArrayFormat.ZipDelimString;
            string delimStr = ArrayToString(dArray, digits);

            // Convert the string to a byte array
            byte[] ba = StringToByteArray(delimStr);

            // Compress the byte array
            byte[] cba = CompressByteArray(ba);
            string b64String = Convert.ToBase64String(cba);

            // Construct element with attributes to describe its content.
            writer.WriteStartElement(label);
            writer.WriteAttributeString("format", ((int)format).ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("size", ba.Length.ToString(CultureInfo.InvariantCulture));
            writer.WriteString(b64String);
            writer.WriteEndElement();
        }


        static void ZipDelimStringToArray(string valueString, int pointCount,
            int decompressedSize, out float[] fArray)
        {
            // An empty body or a missing "size" yields an empty array rather than an error.
            if (valueString != string.Empty && decompressedSize >= 0)
            {
                // Convert the Base64 string to a byte array
                byte[] cba = Convert.FromBase64String(valueString);

                // Decompress the byte array
                byte[] ba = DecompressByteArray(cba, decompressedSize);

                // Convert the byte array into a string
                string delimString = ArrayToString(ba);

                // Parse the string back into a float array
                fArray = StringToFloatArray(delimString);

                // Basic sanity checking on the returned array length...
                if (pointCount > 0)
                {
                    if (fArray.Length != pointCount)
                    {
                        string msg = "Array does not contain expected number of values (" + pointCount.ToString(CultureInfo.CurrentUICulture) + ")";
                        throw new Exception(msg);
                    }
                }
            }
            else
                fArray = new float[0];
        }

        static void ZipDelimStringToArray(string valueString, int pointCount,
            int decompressedSize, out double[] dArray)
        {
            if (valueString != string.Empty && decompressedSize >= 0)
            {
                // Convert the Base64 string to a byte array
                byte[] cba = Convert.FromBase64String(valueString);

                // Decompress the byte array
                byte[] ba = DecompressByteArray(cba, decompressedSize);

                // Convert the byte array into a string
                string delimString = ArrayToString(ba);

                // Parse the string back into a double array
                dArray = StringToDoubleArray(delimString);

                // Basic sanity checking on the returned array length...
                if (pointCount > 0)
                {
                    if (dArray.Length != pointCount)
                    {
                        string msg = "Array does not contain expected number of values (" + pointCount.ToString(CultureInfo.CurrentUICulture) + ")";
                        throw new Exception(msg);
                    }
                }
            }
            else
                dArray = new double[0];
        }

        public static void StoreAsFirstDelta(XmlWriter writer, double first, double stepSize, string elemName)
        {
            // Fairly generically describe the array being written...
            XmlXyArrayFormat format = XmlXyArrayFormat.Float8 | XmlXyArrayFormat.FirstDelta;

            // Construct element with attributes to describe its content.
            writer.WriteStartElement(elemName);
            writer.WriteAttributeString("format", ((int)format).ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("init", first.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("step", stepSize.ToString(CultureInfo.InvariantCulture));
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes present and absent run lengths of dArray mapped to step indices. The values are
        /// expected to ascend on the stepSize grid, and dArray must be non-empty because steps[0]
        /// is read.
        /// </summary>
        public static void StoreAsOnOffSparseData(XmlWriter writer, double[] dArray,
            double stepSize, string elemName)
        {
            // Convert the data specified here to a sequence of alternating run lengths:
            // a run of consecutive steps present, followed by the count of steps missing.
            // This set of run lengths is then output in a compressed binary format
            // whose uncompressed size the XML attribute "size" specifies below.

            int[] steps = new int[dArray.Length];
            for (int i = 0; i < dArray.Length; i++)
                steps[i] = ConvertToStep(dArray[i], stepSize);

            List<int> runList = new List<int>();

            // Start with a run value of 1
            int run = 1;
            int step = steps[0];
            // The extra pass with i == Length flushes the final run, followed by a 0 gap, so the
            // run list always has even length and ends in 0.
            for (int i = 1; i <= steps.Length; i++)
            {
                if (i == steps.Length)
                {
                    runList.Add(run);
                    runList.Add(0);
                    break;
                }

                if (steps[i] == step + 1)
                {
                    run++;
                    step++;
                }
                else
                {
                    runList.Add(run);
                    // The gap is the count of skipped steps: steps 5 and then 8 give a gap of 2.
                    // Non-ascending steps yield a zero or negative gap.
                    runList.Add(steps[i] - step - 1);

                    // Start a new run
                    step = steps[i];
                    run = 1;
                }
            }

            // for some set of data charcterized by large areas of zero intensity, this
            // logic ought to wind up with something like
            // 86,4,114,1,10,1,42,4,63,1
            int[] runArray = new int[runList.Count * 4];
            runList.CopyTo(runArray);

            // Convert the run-length array to a string...
            string rlString = ArrayToString(runArray);

            // Convert the string to a byte array...
            byte[] arrayTo = StringToByteArray(rlString);

            // Compress the byte array...
            byte[] arrayFrom = CompressByteArray(arrayTo);
            string b64String = Convert.ToBase64String(arrayFrom);
            XmlXyArrayFormat format = XmlXyArrayFormat.Float8 | XmlXyArrayFormat.OnOffSparse;

            // Construct element with attributes to describe its content.
            writer.WriteStartElement(elemName);
            writer.WriteAttributeString("format", ((int)format).ToString(CultureInfo.InvariantCulture));
            // "init" is the raw first value, not its rounded step, so decoded points are offset
            // from it by whole multiples of stepSize.
            writer.WriteAttributeString("init", dArray[0].ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("step", stepSize.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("size", arrayTo.Length.ToString(CultureInfo.InvariantCulture));
            writer.WriteString(b64String);
            writer.WriteEndElement();
        }



        #region Support methods

        /// <summary>
        /// Stops at the first zero byte, which drops the zero padding. Each byte maps to the char
        /// with the same code.
        /// </summary>
        static string ArrayToString(byte[] ba)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < ba.Length; i++)
            {
                if (ba[i] == 0)
                    break;
                sb.Append(Convert.ToChar(ba[i]));
            }
            return sb.ToString();
        }

        static string ArrayToString(int[] ia)
        {
            // Interface for eventual storing of range data; returns a string which contains
            // zero or more delimited fixed-point (whole number) values.
            StringBuilder sb = new StringBuilder();
            // This reads ia[0], so an empty array throws.
            sb.Append(ia[0].ToString(CultureInfo.CurrentUICulture));
            for (int i = 1; i < ia.Length; i++)
                sb.Append(FormatAndTrimZeroes(";{0}", (float)ia[i]));
            return sb.ToString();
        }

        static string ArrayToString(float[] fa, int digits)
        {
            // For example, digits 3 gives the format "{0:F3}", so each value is written with three
            // decimals before trailing zeros are trimmed.
            string fmt = "{0:F" + digits.ToString(CultureInfo.CurrentUICulture) + "}";
            string delim = ";" + fmt;
            StringBuilder sb = new StringBuilder();
            sb.Append(FormatAndTrimZeroes(fmt, fa[0]));
            for (int i = 1; i < fa.Length; i++)
                sb.Append(FormatAndTrimZeroes(delim, fa[i]));
            return sb.ToString();
        }

        static string ArrayToString(double[] da, int digits)
        {
            string fmt = "{0:F" + digits.ToString(CultureInfo.CurrentUICulture) + "}";
            string delim = ";" + fmt;
            StringBuilder sb = new StringBuilder();
            sb.Append(FormatAndTrimZeroes(fmt, da[0]));
            for (int i = 1; i < da.Length; i++)
                sb.Append(FormatAndTrimZeroes(delim, da[i]));
            return sb.ToString();
        }

        /// <summary>
        /// Function to convert a string to a byte array.  Inserts zeroes in the byte
        /// array as padding at the end.  The padding length required presumes that you
        /// do not know in advance how many bytes the string will contain, and so counts
        /// them here.
        /// </summary>
        /// <param name="str">String to be converted</param>
        /// <returns>Zero-padded byte array</returns>

        static byte[] StringToByteArray(string str)
        {
            // Assumes one byte per char: StringToByteArray uses Convert.ToByte, which throws for a
            // char above 255.
            int byteCount = str.Length;

            // The byte count is padded up to a multiple of this size...
            const int tcSize = 8;

            // Pads the length up to a multiple of 8, so a string of 13 chars gives 16 bytes with 3
            // zero bytes. When the length is already a multiple, no padding is added and there is
            // no zero terminator.
            int padCount = byteCount / tcSize;

            int remainder;
            Math.DivRem(byteCount, tcSize, out remainder);
            if (remainder != 0)
            {
                padCount = tcSize - remainder;
                byteCount += padCount;

            }
            byte[] charArray = new Byte[byteCount];

            // Convert char elements to bytes
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                charArray[i] = Convert.ToByte(c);
            }
            for (int i = str.Length; i < byteCount; i++)
                charArray[i] = 0;
            return charArray;
        }

        /// <summary>
        /// Splits on ';'. An empty token, whether leading or doubled, throws; a trailing ';' leaves
        /// an empty final token, which fails conversion.
        /// </summary>
        static int[] StringToIntArray(string str)
        {
            List<int> list = new List<int>();
            char delim = ';';
            int last = str.Length - 1;
            int ndx = -1;
            int idx = str.IndexOf(delim);
            // The upper bound is always true for an IndexOf result; the loop ends when no
            // delimiter remains.
            while (idx >= 0 && idx <= last)
            {
                if (idx == ndx + 1)
                    throw new Exception("Empty element in delimited string");
                // grab next non-delim chars...
                string elem = str.Substring(ndx + 1, idx - ndx - 1);

                // ...convert it from fmt CU to int
                int val = Convert.ToInt32(elem, CultureInfo.CurrentUICulture);

                // ...and append it to list
                list.Add(val);

                // ...and repeat until entire string is consumed
                ndx = idx;

                // ...note the next delimiter position
                // ...begin next token search after last one
                idx = str.IndexOf(delim, ndx + 1);
            }

            // At this point, we think we either have consumed all the
            // tokens, or none of the tokens contain delimiters...
            if (idx < 0)
            {
                string elem = str.Substring(ndx + 1);
                int val = Convert.ToInt32(elem, CultureInfo.CurrentUICulture);
                list.Add(val);
            }
            int[] ia = new int[list.Count];
            list.CopyTo(ia);
            return ia;
        }

        /// <summary>
        /// Same tokenizing as StringToIntArray. Parsing uses the current UI culture, so reading
        /// must run under the same culture that wrote the text.
        /// </summary>
        static float[] StringToFloatArray(string str)
        {
            List<float> list = new List<float>();
            char delim = ';';
            int last = str.Length - 1;
            int ndx = -1;
            int idx = str.IndexOf(delim);
            while (idx >= 0 && idx <= last)
            {
                if (idx == ndx + 1)
                    throw new Exception("Empty element in delimited string");
                // grab next non-delim chars...
                string elem = str.Substring(ndx + 1, idx - ndx - 1);

                // ...convert it from fmt CU to float
                float val = Convert.ToSingle(elem, CultureInfo.CurrentUICulture);

                // ...and append it to list
                list.Add(val);

                // ...and repeat until entire string is consumed
                ndx = idx;

                // ...note the next delimiter position
                // ...begin next token search after last one
                idx = str.IndexOf(delim, ndx + 1);
            }

            // At this point, we think we either have consumed all the
            // tokens, or none of the tokens contain delimiters...
            if (idx < 0)
            {
                string elem = str.Substring(ndx + 1);
                float val = Convert.ToSingle(elem, CultureInfo.CurrentUICulture);
                list.Add(val);
            }
            float[] fa = new float[list.Count];
            list.CopyTo(fa);
            return fa;
        }

        /// <summary>
        /// Function to convert a delimited string to a Vectorf.
        /// </summary>
        /// <param name="str">Input delimited string</param>
        /// <returns>Double array (of converted values)</returns>

        static double[] StringToDoubleArray(string str)
        {
            List<double> list = new List<double>();
            char delim = ';';
            int last = str.Length - 1;
            int ndx = -1;
            int idx = str.IndexOf(delim);
            while (idx >= 0 && idx <= last)
            {
                if (idx == ndx + 1)
                    throw new Exception("Empty element in delimited string");

                // Grab next non-delim chars...
                string elem = str.Substring(ndx + 1, idx - ndx - 1);

                // Convert it from fmt to double...
                double val = Convert.ToDouble(elem, CultureInfo.CurrentUICulture);

                // Append it to list and repeat until entire string is consumed
                list.Add(val);

                // Note the next delimiter position so we begin next token search after last one
                ndx = idx;

                // Note NPOS/-1 if string not found
                idx = str.IndexOf(delim, ndx + 1);
            }

            // At this point, we think we either have consumed all the tokens
            // or none of the tokens contain delimiters...
            if (idx < 0)
            {
                string elem = str.Substring(ndx + 1);
                double val = Convert.ToDouble(elem, CultureInfo.CurrentUICulture);
                list.Add(val);
            }
            double[] da = new double[list.Count];
            list.CopyTo(da);
            return da;
        }

        /// <summary>
        /// Method to format a floating point value for storage by removing
        /// trailing zeros from its decimal fraction..
        /// </summary>
        /// <param name="fmt">composite format string for value</param>
        /// <param name="dv">value to be converted to a string</param>
        /// <returns>String, not necessarily containing a decimal</returns>

        static string FormatAndTrimZeroes(string fmt, double dv)
        {
            char[] zeroArray = new char[] { '0' };

            // Use currentUIFormat to put decimal marks, if needed...
            string str = string.Format(CultureInfo.CurrentUICulture, fmt, dv);

            // Trim fractional zeroes in the CU elements...
            int dot = str.IndexOf('.');
            if (dot >= 0)
            {
                // Trim all zeroes from end of CU double...
                str = str.TrimEnd(zeroArray);
                if (dot == str.Length - 1)
                {
                    // The CU decimal was the last non-zero character
                    // so the fractional instance is done an can be
                    // removed as well...
                    str = str.Substring(0, str.Length - 1);
                }
            }
            return str;
        }

        static string FormatAndTrimZeroes(string fmt, float fv)
        {
            char[] zeroArray = new char[] { '0' };

            // Use currentUIFormat to put decimal marks, if needed...
            string str = string.Format(CultureInfo.CurrentUICulture, fmt, (double)fv);

            // Trim fractional zeroes in the CU elements...
            int dot = str.IndexOf('.');
            if (dot >= 0)
            {
                // Trim all zeroes from end of CU float...
                str = str.TrimEnd(zeroArray);
                if (dot == str.Length - 1)
                {
                    // The CU decimal was the last non-zero character
                    // so the fractional instance is done an can be
                    // removed as well...
                    str = str.Substring(0, str.Length - 1);
                }
            }
            return str;
        }

        /// <summary>
        /// Method to apply compression function to a byte array, after copy it into a memory
        /// stream and a gzip stream.  The gzip stream is used to compress into a memory stream.
        /// When the compression is goes, the length of the new array is known, and a new array
        /// of this length is returned by the function.  Each end of the XML stream knows the
        /// length of the byte array it receives, so the compressed array can be expanded
        /// using its own length.
        /// </summary>
        /// <param name="ba">Byte array to be compressed.</param>
        /// <returns>Compressed byte array.</returns>

        static byte[] CompressByteArray(byte[] ba)
        {
            // Copy the bytes to a memory stream
            // Create a stream for the compressed data
            MemoryStream msOut = new MemoryStream();
            // leaveOpen is true so that msOut stays readable after the gzip stream is closed.
            System.IO.Compression.GZipStream gZipStream = new System.IO.Compression.GZipStream(msOut, System.IO.Compression.CompressionMode.Compress, true);
            gZipStream.Write(ba, 0, ba.Length);

            // Writes out 8 bytes
            gZipStream.Close();

            // Write bytes from the memory stream to the byte array
            long len = msOut.Length;
            msOut.Position = 0;
            byte[] compressedArray = new byte[len];
            int ct = msOut.Read(compressedArray, 0, (int)len);
            msOut.Close();

            return compressedArray;
        }

        /// <summary>
        /// Reads at most expectedSize bytes, and fewer if the stream ends early. A negative size
        /// throws.
        /// </summary>
        static byte[] DecompressByteArray(byte[] ba, int expectedSize)
        {
            if (expectedSize < 0)
                throw new ArgumentOutOfRangeException("expectedSize");

            // Copy the bytes to a memory stream
            MemoryStream msIn = new MemoryStream();
            msIn.Write(ba, 0, ba.Length);
            msIn.Position = 0;
            System.IO.Compression.GZipStream gZipStream = new System.IO.Compression.GZipStream(msIn, System.IO.Compression.CompressionMode.Decompress, true);
            MemoryStream msOut = new MemoryStream();
            byte[] buffer = new byte[4096];
            int remaining = expectedSize;
            while (remaining > 0)
            {
                int ct = gZipStream.Read(buffer, 0, Math.Min(buffer.Length, remaining));
                if (ct <= 0)
                    break;
                msOut.Write(buffer, 0, ct);
                remaining -= ct;
            }
            msIn.Close();

            byte[] decodedArray = msOut.ToArray();
            msOut.Close();

            return decodedArray;
        }

        /// <summary>
        /// Native-endian 4-byte layout, matching BitConverter.ToSingle in Base64ToArray.
        /// </summary>
        static byte[] ConvertToByteArray(float[] fa)
        {
            const int floatSize = 4;
            int byteCount = floatSize * fa.Length;
            byte[] buffer = new byte[byteCount];
            for (int i = 0; i < fa.Length; i++)
            {
                byte[] bytes = BitConverter.GetBytes(fa[i]);
                bytes.CopyTo(buffer, i * floatSize);
            }
            return buffer;
        }

        static byte[] ConvertToByteArray(double[] fa)
        {
            const int elemSize = sizeof(double);
            int byteCount = elemSize * fa.Length;
            byte[] buffer = new byte[byteCount];
            for (int i = 0; i < fa.Length; i++)
            {
                byte[] bytes = BitConverter.GetBytes(fa[i]);
                bytes.CopyTo(buffer, i * elemSize);
            }
            return buffer;
        }
        #endregion

        /// <summary>
        /// Maps a value to the nearest step index. Math.Round uses banker's rounding, so 2.5 gives
        /// 2. A value outside the int range or a zero stepSize makes the cast unspecified.
        /// </summary>
        public static int ConvertToStep(double t, double stepSize)
        {
            double dStep = t / stepSize;
            double dRoundStep = Math.Round(dStep, 0);
            int iStep = (int)dRoundStep;
            return iStep;
        }


        #region Unit Testing

        static void TestDoubleRoundTrip(string b64String, int decompressedBytes, double[] array,
            int sigFigs)
        {
            int inSize = array.Length;

            // Convert the Base64 string to a byte array
            byte[] cba = Convert.FromBase64String(b64String);

            // Decompress the byte array
            byte[] ba = DecompressByteArray(cba, decompressedBytes);

            // Convert the byte array into a string
            string delimString = ArrayToString(ba);

            // Parse the string back into a double array
            double[] decoded = StringToDoubleArray(delimString);

            double expectedMaxVariance = 0.5d * Math.Pow(10, -sigFigs);
            for (int i = 0; i < array.Length; i++)
            {
                double var = array[i] - decoded[i];
                double maxVar = Math.Abs(var);
            }
        }

        static void TestFloatRoundTrip(string b64String, int decompressedBytes, float[] array,
            int sigFigs)
        {
            int inSize = array.Length;

            // Convert the Base64 string to a byte array
            byte[] cba = Convert.FromBase64String(b64String);

            // Decompress the byte array
            byte[] ba = DecompressByteArray(cba, decompressedBytes);

            // Convert the byte array into a string
            string delimString = ArrayToString(ba);

            // Parse the string back into a float array
            float[] decoded = StringToFloatArray(delimString);

            float expectedMaxVariance = (float)Math.Pow(10, -sigFigs);
            for (int i = 0; i < array.Length; i++)
            {
                double var = array[i] - decoded[i];
                if (Math.Abs(var) > expectedMaxVariance)
                    break;
            }
        }
        #endregion
    }
}
