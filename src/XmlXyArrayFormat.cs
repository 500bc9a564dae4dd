namespace Agilent.MassSpectrometry.DataAnalysis
{
    //defines what format the serialize methods should use
    [System.FlagsAttribute()]
    internal enum XmlXyArrayFormat
    {
        /// <summary>
        /// Values are bit flags, so a format combines one value width with encodings, for example
        /// Float8 | Base64 gives 0x210.
        /// </summary>
        Unassigned = 0,
        //use a converter object to write XY arrays (like PSets) as 16-bit integer values rather than 64bit
        //doubles or 32 bit floats
        Int2 = 0x01,
        /// <summary>
        /// Int2, Int4 and Int8 occupy the low bits and Float4, Float8 the next ones; the encodings
        /// start at 0x100, leaving room between the two groups.
        /// </summary>
        Int4 = 0x02,
        Int8 = 0x04,

        //use specified 32 bit floats
        Float4 = 0x08,

        //use specified 64 bit doubles
        Float8 = 0x10,

        //arrays should be encoded as tensor ids.
        RawPoints = 0x100,

        //encode the entire string as a UTF-8 base64 string
        Base64 = 0x200,

        //encode data in a zip delimited string
        ZipDelimString = 0x400,

        //use a custom algorithm where the first value is saved as a value and
        //all other values are the delta from the previous value (first + (delta_1 +....+delta_n)
        //this is frequently used for saving timed events.  
        FirstDelta = 0x800,

        //uses a custom algorithm where values are offset with respect to UVSpectra's wavelength range
        //values include: off (empty bytes), on (outputs 4 bytes as either a 32-bit int or a 32-bit float.  
        //see ValueFormat for the differences.
        OnOffSparse = 0x1000
    }
}
