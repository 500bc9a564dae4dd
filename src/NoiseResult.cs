using System;
using System.Globalization;
using System.Text;
using System.Xml;


namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Results for noise calculation.
    /// </summary>
    [Serializable]
    public class NoiseResult : INoiseResult
    {
        int m_version = 0;  // The class layout version.

        NoiseType m_noiseType;
        double m_noiseMultiplier;
        ResultAttribute m_signalType;
        RangeCollection m_noiseRegions;
        double m_noiseValue;


        #region Methods

        /// <summary>
        /// Default constructor for results for noise calculation.
        /// </summary>
        public NoiseResult()
        {
            m_noiseType = NoiseType.Undefined;
            m_noiseMultiplier = 1.0;
            m_signalType = (ResultAttribute.CompoundCharacteristic | ResultAttribute.CustomCharacteristic | ResultAttribute.FormulaCharacteristic | ResultAttribute.DefaultCharacteristic | ResultAttribute.MobilityCharacteristic);
            m_noiseRegions = new RangeCollection();
            m_noiseRegions.DataUnit = DataUnit.Time;
            m_noiseRegions.DataValueType = DataValueType.Float;
            m_noiseValue = 0.0;
        }

        /// <summary>
        /// Constructor to initialize a new instance of NoiseResult class using another NoiseResult object.
        /// </summary>
        public NoiseResult(NoiseResult source)
        {
            if (source == null)
            {
                // The message text lands in the parameter-name slot of ArgumentNullException, so
                // it shows as ParamName rather than as the exception message.
                throw new System.ArgumentNullException("The source object for the copy constructor is null.");
            }
            
            this.m_noiseType = source.m_noiseType;
            this.m_noiseMultiplier = source.m_noiseMultiplier;
            this.m_signalType = source.m_signalType;

            // A source whose regions were set to null copies as null here, and every later member
            // that reads m_noiseRegions then throws.
            if (source.m_noiseRegions != null)
            {
                // Cloned so that editing one copy's regions leaves the other copy's ranges
                // untouched.
                this.m_noiseRegions = source.m_noiseRegions.Clone();
            }
            
            this.m_noiseValue = source.m_noiseValue;
        }

        #region IObjectCopy Members

        ///<Summary>
        ///Get a new instance of NoiseResult which contains exact the same value for all the public properties.
        ///</Summary>
        public INoiseResult Clone()
        {
            return this.MakeClone();
        }

        #endregion

        #region ICloneable Members

        ///<Summary>
        ///Get a new instance of NoiseResult which contains exact the same value for all the public properties.
        ///</Summary>
        object ICloneable.Clone()
        {
            return this.MakeClone();
        }

        /// <summary>
        /// Creates a new instance of NoiseResult which contains exact the same value
        /// as the current one for all the public properties.
        /// </summary>
        /// <returns>A new instance of NoiseResult , which contains exact the same value
        /// as the current one for all the public properties.</returns>
        private NoiseResult MakeClone()
        {
            // Clone works through the copy constructor, so a new field must be copied there or
            // clones silently fall back to the type default.
            NoiseResult retInstance = new NoiseResult(this);
            return retInstance;
        }

        #endregion

        #region IResult implementation

        /// <summary>
        /// If the IDResult is created for this compound, then update the compound attributes.
        /// </summary>
        /// <param name="cpd"/>
        void IResult.SynchronizeCompoundResultAttributes(ICompound cpd)
        {
        }

        void IResult.ClearCompoundResultAttributes(ICompound cpd)
        {
        }

        bool IResult.ContainIDResult()
        {
            return false;
        }

        #endregion


        #region IAdjustDelayTime implementation

        void IAdjustDelayTime.AdjustDelayTime(double oldDelay, double newDelay)
        {
            // The delay shift is applied in the regions' current unit and changes the stored
            // ranges in place.
            DelayCalculator.Adjust(oldDelay, newDelay, m_noiseRegions.DataUnit, m_noiseRegions);
        }

        #endregion
        
        #region IConvertibleValueContainer implementation

		/// <summary>
		/// Convert the ChromXValue Range in this NoiseResult instance.
		/// </summary>
		/// <param name="units"></param>
		/// <param name="converter"></param>
		/// <returns></returns>
		bool IConvertibleValueContainer.ConvertUnits(IPSetUnits units, IUnitsConverter converter)
        {
			// Nothing is converted when the units already match, and the false return reports that
			// nothing changed.
			if (m_noiseRegions.DataUnit != units.ChromXValueUnitType)
			{
				converter.Convert(m_noiseRegions.DataUnit, units.ChromXValueUnitType, m_noiseRegions);
                return true;
			}

            return false;
        }

        bool IConvertibleValueContainer.UpdatePrecision()
        {
            // Precision is looked up for the regions' current unit, so after ConvertUnits the
            // digits follow the new unit.
            IPrecisionInfo thisInfo = PrecisionLibrary.GetPrecision(DataValueType.Float, m_noiseRegions.DataUnit);

            // True only when the digit count actually changed, matching the changed-or-not result
            // of ConvertUnits.
            if (m_noiseRegions.PrecisionDigits != thisInfo.Digits)
            {
                m_noiseRegions.PrecisionDigits = thisInfo.Digits;
                return true;
            }
            return false;
        }

        #endregion

        #endregion // End of Methods

        #region Member variables
        /// <summary>
        /// Gets or sets the ratio of the signal to noise.
        /// </summary>
        public double NoiseMultiplier
        {
            get => m_noiseMultiplier;
            set => m_noiseMultiplier = value;
        }

        /// <summary>
        /// Gets or sets the ranges for noise calculation.
        /// </summary>
        public RangeCollection NoiseRegions
        {
            // The getter returns a copy, so edits to the returned collection are not stored unless
            // assigned back through the setter.
            get => m_noiseRegions.Clone();
            // The setter keeps the caller's instance rather than a copy, and a null value makes
            // the unit, precision and delay methods throw.
            set => m_noiseRegions = value;
        }

        /// <summary>
        /// Gets or sets the method used to calculate noise value.
        /// </summary>
        public NoiseType NoiseType
        {
            get => m_noiseType;
            set => m_noiseType = value;
        }

        /// <summary>
        /// Gets or sets the noise level of the signal.
        /// </summary>
        public double NoiseValue
        {
            get => m_noiseValue;
            set => m_noiseValue = value;
        }

        /// <summary>
        /// Gets or sets the signal definition.
        /// </summary>
        public ResultAttribute SignalType
        {
            get => m_signalType;
            set => m_signalType = value;
        }
        #endregion // End of Member variables

        #region Report

        /// <summary>
        /// Creates an XML representation of the S/N results.
        /// </summary>
        /// <param name="xmlWriter">An XmlTextWriter to write the report to.</param>
        public void WriteXML(XmlWriter xmlWriter)
        {
            if (xmlWriter == null)
            {
                throw new System.ArgumentNullException("The input xmlWriter is null.");
            }

            // Element names here form the report layout read from the XML, so renaming one changes
            // the report format.
            xmlWriter.WriteStartElement("SignalToNoiseResults");

            // Noise Type
            xmlWriter.WriteElementString("NoiseType", this.NoiseType.ToString());

            // Signal Definition.
            xmlWriter.WriteElementString("SignalDefinition", this.SignalType.ToString());

            // NoiseMultiplier
            xmlWriter.WriteElementString("NoiseMultiplier", this.NoiseMultiplier.ToString(System.Globalization.CultureInfo.InvariantCulture));

            // NoiseValue
            xmlWriter.WriteElementString("NoiseValue", this.NoiseValue.ToString(System.Globalization.CultureInfo.InvariantCulture));

            // Noise Regions
            if ((this.NoiseRegions != null) && (!this.NoiseRegions.IsEmpty()))
            {
                // Each NoiseRegions read makes a fresh clone, so the null and empty checks and
                // this loop each copy the whole collection.
                foreach (IRange nrange in this.NoiseRegions)
                {
                    xmlWriter.WriteStartElement("NoiseRegion");
                    // Invariant culture keeps the decimal point fixed, so 0.5 is written as "0.5"
                    // and never "0,5" on any locale.
                    xmlWriter.WriteElementString("Start", nrange.Start.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    xmlWriter.WriteElementString("End", nrange.End.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    xmlWriter.WriteEndElement();
                }
            }

            xmlWriter.WriteEndElement(); // </SignalToNoiseResults>
        }
        #endregion // Report

        public override string ToString()
        {
            // Uses the UI culture because this text is for display, unlike the XML report, which
            // is culture-neutral.
            return string.Format(CultureInfo.CurrentUICulture, Resources.NoiseResult_StringFormat_0_1, BaseUtilities.GetEnumString(m_noiseType, true), m_noiseValue);
        }
    }

}
