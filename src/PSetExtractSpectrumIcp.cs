/*
 * Extends the extract-spectrum settings with one enum parameter that selects the kind of Y data
 * value, kept in the inherited parameter table under KeyYDataValueType. The default constructor
 * creates that parameter, sets its list of choices, makes Intensity both value and default, gives
 * it a resource display name and marks it reportable. The copy constructor does no work of its own
 * and relies on the base class. YDataValueType reads and writes the stored parameter by key, and
 * cloning and validation follow the base pattern.
 */
using System;


namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Extract spectrum settings.
    /// </summary>
    [Serializable]
    public class PSetExtractSpectrumIcp : PSetExtractSpectrum, IPSetExtractSpectrumIcp
    {
        readonly int m_version;
        //
        // Keys
        //

        /// <summary>
        /// Key for Y data value type
        /// </summary>
        public static readonly string KeyYDataValueType = "YDataValueType";


        /// <summary>
        /// The Y data parameter is added after the base constructor has built the inherited
        /// spectrum settings.
        /// </summary>
        public PSetExtractSpectrumIcp()
        {
            // the value and default Value of y data type must be Intensity to get non-integer data values.
            EnumParameter<DataValueType> dataParm = new EnumParameter<DataValueType>();
            SetParameter(PSetExtractSpectrumIcp.KeyYDataValueType, dataParm);
            // Looked up again by key so that the configuration below applies to the instance the
            // table holds.
            dataParm = this.GetParameter(PSetExtractSpectrumIcp.KeyYDataValueType) as EnumParameter<DataValueType>;
            // The choices are in place before Value and DefaultValue are assigned; Intensity, used
            // for both, is the first entry.
            dataParm.ValueChoices =
                new DataValueType[]
                    {
                        DataValueType.Intensity,
                        DataValueType.Mass,
                        DataValueType.Arrival,
                        DataValueType.TOF,
                        DataValueType.Time,
                        DataValueType.CCSa,
                        DataValueType.CCSb,
                        DataValueType.CCSc,
                        DataValueType.CCSd,
                        DataValueType.CCSe,
                        DataValueType.CCSf,
                        DataValueType.CCSg,
                        DataValueType.CCSh,
                        DataValueType.Ta,
                        DataValueType.Tb,
                        DataValueType.Tc,
                        DataValueType.Td,
                        DataValueType.Te,
                        DataValueType.Tf,
                        DataValueType.Tg,
                        DataValueType.Th,
                        DataValueType.Pressure,
                        DataValueType.Temperature,
                        DataValueType.Voltage,
                        DataValueType.Voltage2,
                        DataValueType.Current,
                        DataValueType.Length,
                        DataValueType.MassPoints,
                        DataValueType.TripleQ1,
                        DataValueType.TripleQ3,
                        DataValueType.TripleQScanTime,
                        DataValueType.TripleQInterScanTime,
                        DataValueType.IonCurrentControlTargetsAcquired,
                        DataValueType.IonCurrentControlTotalIonCurrent,
                        DataValueType.IonCurrentControlInjectionTime,
                        DataValueType.Flow,
                        DataValueType.Frequency,
                        DataValueType.Power,
                        DataValueType.Resistance,
                        DataValueType.None
                    };
            dataParm.Value = DataValueType.Intensity;
            dataParm.DefaultValue = DataValueType.Intensity;
            // The display name is taken from resources, apart from the key used for lookup.
            dataParm.DisplayName = Resources.PSetExtractSpectrumIcp_YDataValueType;

            // Must follow SetParameter, since the flag is set on the entry found by key.
            this.UpdateReportableFlags();
        }

        /// <summary>
        /// No reportable-flag update runs here; the copy has whatever flag the base copy gives it.
        /// </summary>
        public PSetExtractSpectrumIcp(PSetExtractSpectrumIcp source)
            : base(source)
        {
            // base class has all the work to do
        }


        //
        // Retrivial and setting functions for parameters
        //

        public DataValueType YDataValueType
        {
            get
            {
                // A missing entry or one of another type makes the cast null, and reading Value
                // then throws NullReferenceException.
                IEnumParameter<DataValueType> dataParm = this[KeyYDataValueType] as IEnumParameter<DataValueType>;
                return dataParm.Value;
            }
            set
            {
                // Changes the parameter already stored under the key rather than replacing it.
                IEnumParameter<DataValueType> dataParm = this[KeyYDataValueType] as IEnumParameter<DataValueType>;
                dataParm.Value = value;
            }
        }


        //
        // Interface functions for base class
        //

        protected override IParameter MakeClone()
        {
            // The copy constructor keeps the clone's type PSetExtractSpectrumIcp.
            return new PSetExtractSpectrumIcp(this);
        }

        /// <summary>
        /// The lock covers both the base check and the IsValid update, so they are recorded
        /// together.
        /// </summary>
        public override bool Validate()
        {
            lock (this)
            {
                bool valid = base.Validate();
                IsValid = valid;
                return valid;
            }
        }

        private void UpdateReportableFlags()
        {
            // Marks the Y data value type as a reported setting.
            this[KeyYDataValueType].IsReportable = true;
        }

        public IPSetExtractSpectrumIcp Clone()
        {
            // MakeClone always builds this type, so the as-cast yields a non-null result.
            return this.MakeClone() as IPSetExtractSpectrumIcp;
        }

        public bool Equals(IPSetExtractSpectrumIcp other)
        {
            // Returns the base-class comparison with no extra checks.
            return base.Equals(other);
        }
    } // end class
}
