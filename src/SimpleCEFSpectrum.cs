/*
 * Holds device, spectrum and ionization types, a collision energy, an array of m/z values and an
 * array of spectral peaks as public settable properties, while also meeting the spectrum, units,
 * consistency and cloning interfaces that other code expects. Only the public properties hold data
 * that other code reads back. The explicit interface members either throw an Exception carrying a
 * resource message, or answer with fixed values such as null, zero, false, NaN or an empty string.
 * Read the data through the public properties, not through IXYData or IFXData, whose Count is zero
 * and whose Limits are null.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    using System;
    using Agilent.MassSpectrometry;

    public class SimpleCEFSpectrum : IFXData, IXYData, IConsistency, ICloneable, IConvertibleValueContainer, IUnitsConverter
    {
        private DeviceType m_DeviceType;
        private SpecType m_SpecType;
        private IonizationMode m_IonizationMode;
        /// <summary>
        /// Starts as NaN, so a collision energy that was never set can be told apart with
        /// double.IsNaN instead of reading as zero.
        /// </summary>
        private double m_CE = double.NaN;
        private double[] m_MzOfIntrest;
        private SpectralPeak[] m_MsPeakList;

        public SimpleCEFSpectrum()
        {
        }

        /// <summary>
        /// Set to 2 on construction unless a caller assigns another value. No member of this class
        /// reads it.
        /// </summary>
        public int MzStage { get; set; } = 2;

        public DeviceType DeviceType
        {
            get
            {
                return m_DeviceType;
            }
            set
            {
                m_DeviceType = value;
            }
        }

        public SpecType SpecType
        {
            get
            {
                return m_SpecType;
            }
            set
            {
                m_SpecType = value;
            }
        }

        public IonizationMode IonizationMode
        {
            get
            {
                return m_IonizationMode;
            }
            set
            {
                m_IonizationMode = value;
            }
        }

        public double CE
        {
            get
            {
                return m_CE;
            }
            set
            {
                m_CE = value;
            }
        }

        /// <summary>
        /// Both array properties store and return the array reference itself, so element changes a
        /// caller makes show up in this object and the reverse. Either can be null, which is their
        /// state after construction.
        /// </summary>
        public double[] MzOfIntrest
        {
            get
            {
                return m_MzOfIntrest;
            }
            set
            {
                m_MzOfIntrest = value;
            }
        }

        public SpectralPeak[] MsPeakList
        {
            get
            {
                return m_MsPeakList;
            }
            set
            {
                m_MsPeakList = value;
            }
        }

        #region ICloneable Members

        /// <summary>
        /// ICloneable.Clone throws, while IXYData.Clone and IFXData.Clone return null, so none of
        /// these yields a copy. To get one, build a new instance and copy the public properties
        /// across.
        /// </summary>
        object ICloneable.Clone()
        {
            throw new Exception(Resources.AcquisitionMetada_Method_Not_Impl);
        }

        #endregion

        #region IXYData Members

        IUnitsAndPrecision IXYData.YUnitsAndPrecision
        {
            get { return null; }
        }

        IUnitsAndPrecision IXYData.XUnitsAndPrecision
        {
            get { return null; }
        }

        /// <summary>
        /// This and the other auto-implemented interface properties keep whatever is assigned and
        /// return it, but no other member of this class reads them.
        /// </summary>
        IXYStore IXYData.XYStore { get; set; }

        void IXYData.WriteXML(System.Xml.XmlWriter writer)
        {
            throw new Exception(Resources.AcquisitionMetada_Method_Not_Impl);
        }

        void IXYData.WriteFile(string filePath, string delimitor, bool appendData)
        {
            throw new Exception(Resources.AcquisitionMetada_Method_Not_Impl);
        }

        void IXYData.InitializePlotPreferences(IPlotPreferences prefs)
        {
            throw new Exception(Resources.AcquisitionMetada_Method_Not_Impl);
        }

        void IXYData.ConvertToXUnit(IConvertibleValueContainer valueContainer)
        {
            throw new Exception(Resources.AcquisitionMetada_Method_Not_Impl);
        }

        string IXYData.Title
        {
            get { return string.Empty; }
        }

        IAcqMetaData IXYData.AcquisitionMetaData
        {
            get { return null; }
        }

        DrawingMode IXYData.DefaultDrawingMode { get; set; }

        bool IXYData.DefaultSuppressNegativeYValues { get; set; }

        IDataUnits IXYData.DataUnits { get; set; }
        string IXYData.Compoundlabel { get; set; }

        IPSetUnits IXYData.CreatePSetUnits()
        {
            return null;
        }

        IPSetPrecision IXYData.CreatePSetPrecision()
        {
            return null;
        }

        IXYLimits IXYData.Limits
        {
            get { return null; }
        }

        /// <summary>
        /// Reports zero points whatever MsPeakList holds, so a loop sized from IXYData.Count sees
        /// an empty series.
        /// </summary>
        int IXYData.Count
        {
            get { return 0; }
        }

        bool IConsistency.CheckingSuspended { get; set; }

        /// <summary>
        /// Always reports no change, and MakeConsistent throws, so consistency checks cannot rely
        /// on this object.
        /// </summary>
        bool IConsistency.HasChanged
        {
            get { return false; }
        }

        IXYData IXYData.Clone()
        {
            return null;
        }

        #endregion

        #region IFXData Members

        void IFXData.WriteXML(System.Xml.XmlWriter writer)
        {
            throw new Exception(Resources.AcquisitionMetada_Method_Not_Impl);
        }

        void IFXData.WriteFile(string filePath, string delimitor, bool appendData)
        {
            throw new Exception(Resources.AcquisitionMetada_Method_Not_Impl);
        }

        void IConsistency.MakeConsistent()
        {
            throw new Exception(Resources.AcquisitionMetada_Method_Not_Impl);
        }

        IFXStore IFXData.XYStore { get; set; }
        void IFXData.CopyNormalizationInfoFrom(INormalizationInfo info)
        {
            throw new Exception(Resources.AcquisitionMetada_Method_Not_Impl);
        }

        string IFXData.Title2
        {
            get { return string.Empty; }
        }

        double IFXData.SamplingPeriod { get; set; }

        bool IFXData.Manufactured
        {
            get { return false; }
        }

        INormalizationInfo IFXData.NormalizationInfo
        {
            get { return null; }
        }

        IFXLimits IFXData.Limits
        {
            get { return null; }
        }

        /// <summary>
        /// Returns NaN for any range, null included, without reading it.
        /// </summary>
        double IFXData.FindBaselineAdjustedYMax(IRange range)
        {
            return double.NaN;
        }

        IResultList IFXData.ResultList { get; set; }

        IXYProcessingHistory IFXData.XYProcessingHistory { get; set; }

        INoiseResult IFXData.NoiseResult { get; set; }

        IPeakList IFXData.PeakList { get; set; }

        double IFXData.DelayTime { get; set; }

        IDescription IFXData.Description
        {
            get { return null; }
        }

        void IFXData.RemoveCompoundInformation()
        {
            throw new Exception(Resources.AcquisitionMetada_Method_Not_Impl);
        }

        #endregion

        #region IUnitsConverter Members

        /// <summary>
        /// Used as an IUnitsConverter, the scalar overloads return NaN or zero instead of
        /// converting, and the array and range overloads throw. A caller that passes this object as
        /// the converter gets those values back in place of converted results.
        /// </summary>
        double IUnitsConverter.Interpolate(DataUnit oldUnit, DataUnit newUnit, double value)
        {
            return double.NaN;
        }

        void IUnitsConverter.Interpolate(DataUnit oldUnit, DataUnit newUnit, double[] values)
        {
            throw new Exception(Resources.AcquisitionMetada_Method_Not_Impl);
        }

        void IUnitsConverter.Interpolate(DataUnit oldUnit, DataUnit newUnit, IRange rangeValue)
        {
            throw new Exception(Resources.AcquisitionMetada_Method_Not_Impl);
        }

        double IUnitsConverter.Convert(DataUnit oldUnit, DataUnit newUnit, double value)
        {
            return double.NaN;
        }

        void IUnitsConverter.Convert(DataUnit oldUnit, DataUnit newUnit, double[] values)
        {
            throw new Exception(Resources.AcquisitionMetada_Method_Not_Impl);
        }

        int IUnitsConverter.Convert(DataUnit oldUnit, DataUnit newUnit, int value)
        {
            return 0;
        }

        void IUnitsConverter.Convert(DataUnit oldUnit, DataUnit newUnit, int[] values)
        {
            throw new Exception(Resources.AcquisitionMetada_Method_Not_Impl);
        }

        long IUnitsConverter.Convert(DataUnit oldUnit, DataUnit newUnit, long value)
        {
            return 0L;
        }

        void IUnitsConverter.Convert(DataUnit currentUnit, DataUnit newUnit, IRange theRange)
        {
            throw new Exception(Resources.AcquisitionMetada_Method_Not_Impl);
        }

        void IUnitsConverter.Convert(DataUnit currentUnit, DataUnit newUnit, RangeCollection theCollection)
        {
            throw new Exception(Resources.AcquisitionMetada_Method_Not_Impl);
        }

        void IUnitsConverter.Convert(DataUnit oldUnit, DataUnit newUnit, long[] values)
        {
            throw new Exception(Resources.AcquisitionMetada_Method_Not_Impl);
        }

        #endregion

        #region IFXData Members


        /// <summary>
        /// Sets xValue to NaN and returns false for every range, so check the return value before
        /// using xValue.
        /// </summary>
        bool IFXData.XOfMaximumInRange(IRange range, out double xValue)
        {
            xValue = double.NaN;
            return false;
        }

        /// <summary>
        /// Returns false and clears nothing, so ResultList, NoiseResult and PeakList keep what was
        /// assigned.
        /// </summary>
        bool IFXData.ClearResults()
        {
            return false;
        }

        bool IFXData.CheckDescriptionType(IDescription description)
        {
            return false;
        }

        #endregion

        #region ICloneable Members


        IFXData IFXData.Clone()
        {
            return null;
        }

        #endregion

        #region IConvertibleValueContainer Members

        /// <summary>
        /// Returns false without touching CE, MzOfIntrest or MsPeakList, so a units change leaves
        /// their values as they were. UpdatePrecision likewise reports no change.
        /// </summary>
        bool IConvertibleValueContainer.ConvertUnits(IPSetUnits units, IUnitsConverter converter)
        {
            return false;
        }

        bool IConvertibleValueContainer.UpdatePrecision()
        {
            return false;
        }

        #endregion
    }

}
