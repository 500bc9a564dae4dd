using System;
using System.Globalization;


namespace Agilent.MassSpectrometry.DataAnalysis
{
    #region PSetTraditionalTofCalStep

    /// <summary>
    /// Parameter-set that collects the values that define a traditional "A-over-sqrt(TOF - t0)" calibration step
    /// </summary>
    /// <remarks>
    /// This parameter-set only understands the "two-variable" version of the traditional
    /// calibration step.
    /// </remarks>
    [Serializable()]
    public class PSetTraditionalTofCalStep : ParameterSet, IPSetTofCalStep
    {
        /// <summary>
        /// A delegate type that reports whenever one of the step's parameters has been
        /// directly modified.
        /// </summary>
        public delegate void StepChangedDelegate();

        /// <summary>
        /// Notifies anyone listening that one of the step's parameters has been
        /// directly modified.
        /// </summary>
        [System.Runtime.Serialization.OptionalField(VersionAdded = 2)]
        public StepChangedDelegate StepChanged;

        /// <summary>
        /// Private routine that performs the calling of the OnChanged StepChangedDelegates
        /// </summary>
        private void NotifyAsChanged()
        {
            // With no subscribers, the delegate field is null and the notification is skipped.
            if (this.StepChanged != null)
            {
                this.StepChanged();
            }
        }

        /// <summary>
        /// Runs before the fields are filled during deserialization; handlers are never restored
        /// from a stream, and data written before version 2 has no StepChanged field.
        /// </summary>
        [System.Runtime.Serialization.OnDeserializing]
        private void OnDeserializing(System.Runtime.Serialization.StreamingContext context)
        {
            StepChanged = null;
        }

        /// <summary>
        /// Unique key within the PSetTraditionalTofCalStep namespace of parameter keys for CalibrationTechnique
        /// </summary>
        public static readonly string KeyCalibrationTechnique = "CalibrationTechnique";

        /// <summary>
        /// Unique key within the PSetTraditionalTofCalStep namespace of parameter keys for CalibrationFormula
        /// </summary>
        public static readonly string KeyCalibrationFormula = "CalibrationFormula";

        /// <summary>
        /// Unique key within the PSetTraditionalTofCalStep namespace of parameter keys for ACoefficient
        /// </summary>
        public static readonly string KeyACoefficient = "ACoefficient";

        /// <summary>
        /// Unique key within the PSetTraditionalTofCalStep namespace of parameter keys for ToCoefficient
        /// </summary>
        public static readonly string KeyToCoefficient = "ToCoefficient";

        // The version of the runtime class in order of publishing
        private readonly int m_version = 2; // Add StepChanged delegate

        /// <summary>
        /// Computed once per type, so the display name follows the enum string at type load and not
        /// any later culture change.
        /// </summary>
        private static readonly string TofCalibrationTechnique_ExternalReference = BaseUtilities.GetEnumString(TofCalibrationTechnique.ExternalReference, false);
        private static readonly string TofCalibrationFormula_Traditional = BaseUtilities.GetEnumString(TofCalibrationFormula.Traditional, false);

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public PSetTraditionalTofCalStep() : base()
        {
            EnumParameter<TofCalibrationTechnique> tofCalTech = new EnumParameter<TofCalibrationTechnique>();
            SetParameter(KeyCalibrationTechnique, tofCalTech);
            tofCalTech = GetParameter(KeyCalibrationTechnique) as EnumParameter<TofCalibrationTechnique>;
            tofCalTech.DefaultValue = TofCalibrationTechnique.ExternalReference;
            tofCalTech.Value = TofCalibrationTechnique.ExternalReference;
            tofCalTech.DisplayName = TofCalibrationTechnique_ExternalReference;

            EnumParameter<TofCalibrationFormula> tofCalForm = new EnumParameter<TofCalibrationFormula>();
            SetParameter(KeyCalibrationFormula, tofCalForm);
            tofCalForm = GetParameter(KeyCalibrationFormula) as EnumParameter<TofCalibrationFormula>;
            tofCalForm.DefaultValue = TofCalibrationFormula.Traditional;
            tofCalForm.Value = TofCalibrationFormula.Traditional;
            tofCalForm.DisplayName = TofCalibrationFormula_Traditional;

            // Value and default are set after registration on the stored instance, so the default
            // equals the A value below.
            DoubleParameter tofCalC = new DoubleParameter(0, 0);
            SetParameter(KeyACoefficient, tofCalC);
            tofCalC = GetParameter(KeyACoefficient) as DoubleParameter;
            tofCalC.DisplayName = "A";
            // Default A coefficient; DefaultValue is copied from it on the next line so a reset
            // returns this number.
            tofCalC.Value = 0.0005771;
            tofCalC.DefaultValue = tofCalC.Value;

            DoubleParameter tofCalT = new DoubleParameter(0, 0);
            SetParameter(KeyToCoefficient, tofCalT);
            tofCalT = GetParameter(KeyToCoefficient) as DoubleParameter;
            tofCalT.DisplayName = "To";
            // Default To coefficient, copied into DefaultValue the same way.
            tofCalT.Value = 1201.8;
            tofCalT.DefaultValue = tofCalT.Value;
        }


        /// <summary>
        /// Copy constructor (deep clone)
        /// </summary>
        /// <param name="source">The source to be cloned</param>
        public PSetTraditionalTofCalStep(PSetTraditionalTofCalStep source) : base(source)
        {
        }

        /// <summary>
        /// Controlled method for modifying the A and To coefficients without the need
        /// to lock the coefficients.
        /// </summary>
        /// <param name="a">The new A coefficient.</param>
        /// <param name="to">The new To coefficient.</param>
        public void SetCoefficients(double a, double to)
        {
            // A is written and then To, and listeners are notified once, after both, so they never
            // see only one coefficient changed.
            IDoubleParameter pDouble = GetParameter(KeyACoefficient) as IDoubleParameter;
            pDouble.Value = a;

            pDouble = GetParameter(KeyToCoefficient) as IDoubleParameter;
            pDouble.Value = to;

            NotifyAsChanged();
        }


        /// <summary>
        /// Returns a deeper clone of this parameter set.
        /// </summary>
        /// <returns>The cloned set.</returns>
        /// <remarks>
        /// This method does not wrap a call to Validate().  Applications will
        /// need to call Validate() explicitly after making the clone.
        /// </remarks>
        protected override IParameter MakeClone()
        {
            return new PSetTraditionalTofCalStep(this);
        }

        #endregion // Constructors


        #region IPSetTofCalStep members

        /// <summary>
        /// Returns a deeper clone of this object.
        /// </summary>
        /// <returns>The cloned set.</returns>
        /// <remarks>
        /// This method does not wrap a call to Validate().  Applications will
        /// need to call Validate explicitly after making the clone.
        /// </remarks>
        public IPSetTofCalStep Clone()
        {
            return this.MakeClone() as IPSetTofCalStep;
        }

        /// <summary>
        /// Equality comparison test for parameter sets.
        /// </summary>
        /// <param name="other">The set to compare to this one.</param>
        /// <returns>True when the class and all parameters match.</returns>
        public bool Equals(IPSetTofCalStep other)
        {
            return base.Equals(other);
        }

        /// <summary>
        /// Gets or sets the CalibrationTechnique
        /// </summary>
        /// <remarks>Normally this is set to <see cref="TofCalibrationTechnique.ExternalReference"/>
        /// for calibration steps that are created from a stored calibration at the time of data acquisition</remarks>
        public TofCalibrationTechnique CalibrationTechnique
        {
            get
            {
                IEnumParameter<TofCalibrationTechnique> pTech = (IEnumParameter<TofCalibrationTechnique>)this[KeyCalibrationTechnique];
                return pTech.Value;
            }
            set
            {
                IEnumParameter<TofCalibrationTechnique> pTech = (IEnumParameter<TofCalibrationTechnique>)this[KeyCalibrationTechnique];
                pTech.Value = value;
                NotifyAsChanged();
            }
        }

        /// <summary>
        /// Gets or sets the CalibrationFormula
        /// </summary>
        /// <remarks>This will always be set to <see cref="TofCalibrationFormula.Traditional"/> for
        /// instantiations of this class.</remarks>
        public TofCalibrationFormula CalibrationFormula
        {
            get
            {
                IEnumParameter<TofCalibrationFormula> pForm = (IEnumParameter<TofCalibrationFormula>)this[KeyCalibrationFormula];
                return pForm.Value;
            }
            set
            {
                IEnumParameter<TofCalibrationFormula> pForm = (IEnumParameter<TofCalibrationFormula>)this[KeyCalibrationFormula];
                pForm.Value = value;
                NotifyAsChanged();
            }
        }

        /// <summary>
        /// Gets or sets the CoefficientUseFlags
        /// </summary>
        /// <remarks>
        /// <para>This always returns zero for the traditional calibration step.</para>
        /// <para>This is not supported as a writable value for this class of step.</para>
        /// </remarks>
        public long CoefficientUseFlags
        {
            get
            {
                // Always zero for this step; the setter below throws nothing and stores nothing.
                return 0;
            }
            set
            {
                // no-op
            }
        }

        /// <summary>
        /// Gets the number of coefficients in this step.
        /// </summary>
        public int CoefficientCount
        {
            get
            {
                // Fixed at two, matching the A and To coefficients indexed by GetCoefficient.
                return 2;
            }
        }

        /// <summary>
        /// Gets a step coefficient value
        /// </summary>
        /// <param name="valueIndex">The index of the value sought.</param>
        /// <returns>The requested coefficient.</returns>
        public double GetCoefficient(int valueIndex)
        {
            IDoubleParameter pDouble = null;
            // Index 0 is A and index 1 is To; any other index throws ArgumentOutOfRangeException.
            switch (valueIndex)
            {
                case 0:
                    pDouble = this[KeyACoefficient] as IDoubleParameter;
                    break;
                case 1:
                    pDouble = this[KeyToCoefficient] as IDoubleParameter;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("valueIndex");
            }

            if (pDouble != null)
            {
                return pDouble.Value;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Sets the coefficients in this calibration step.
        /// </summary>
        /// <param name="coefficients">An array of exactly two values that represent the A and To coefficients.</param>
        /// <exception cref="ArgumentException">When the <paramref name="coefficients"/> argument does not contain exactly two values.</exception>
        public void SetCoefficients(double[] coefficients)
        {
            // A null array throws NullReferenceException here; any length other than 2 throws
            // ArgumentException before either coefficient changes.
            if (coefficients.Length != 2)
            {
                throw new ArgumentException("The array of coefficients for a traditional calibration step must have exactly two values");
            }

            IDoubleParameter pDouble = GetParameter(KeyACoefficient) as IDoubleParameter;
            pDouble.Value = coefficients[0];

            pDouble = GetParameter(KeyToCoefficient) as IDoubleParameter;
            pDouble.Value = coefficients[1];

            NotifyAsChanged();
        }

        #endregion // IPSetTofCalStep members
    }

    #endregion // PSetTraditionalTofCalStep


    #region PSetPolynomialTofCalStep

    /// <summary>
    /// Parameter-set that collects the values that define a "C0 + C1*T^1 + C2*T^2 + ... Cn*T^n" calibration step
    /// </summary>
    [Serializable()]
    public class PSetPolynomialTofCalStep : ParameterSet, IPSetTofCalStep
    {
        /// <summary>
        /// A delegate type that reports whenever one of the step's parameters has been
        /// directly modified.
        /// </summary>
        public delegate void StepChangedDelegate();

        /// <summary>
        /// Notifies anyone listening that one of the step's parameters has been
        /// directly modified.
        /// </summary>
        [System.Runtime.Serialization.OptionalField(VersionAdded = 2)]
        public StepChangedDelegate StepChanged;

        /// <summary>
        /// Private routine that performs the calling of the OnChanged StepChangedDelegates
        /// </summary>
        private void NotifyAsChanged()
        {
            if (this.StepChanged != null)
            {
                this.StepChanged();
            }
        }

        [System.Runtime.Serialization.OnDeserializing]
        private void OnDeserializing(System.Runtime.Serialization.StreamingContext context)
        {
            StepChanged = null;
        }

        /// <summary>
        /// Unique key within the PSetPolynomialTofCalStep namespace of parameter keys for CalibrationTechnique
        /// </summary>
        public static readonly string KeyCalibrationTechnique = "CalibrationTechnique";

        /// <summary>
        /// Unique key within the PSetPolynomialTofCalStep namespace of parameter keys for CalibrationFormula
        /// </summary>
        public static readonly string KeyCalibrationFormula = "CalibrationFormula";

        /// <summary>
        /// Unique key within the PSetPolynomialTofCalStep namespace of parameter keys for CoefficientUseFlags
        /// </summary>
        public static readonly string KeyCoefficientUseFlags = "CoefficientUseFlags";

        /// <summary>
        /// The first three parameters are technique, formula and use flags; coefficients follow
        /// them, so coefficient i is stored under key i + 3.
        /// </summary>
        private const int NON_COEFFICIENT_PARAMETER_COUNT = 3;

        // The version of the runtime class in order of publishing
        private readonly int m_version = 2; // Adds StepChanged

        private static readonly string TofCalibrationTechnique_ExternalReference = BaseUtilities.GetEnumString(TofCalibrationTechnique.ExternalReference, false);
        private static readonly string TofCalibrationFormula_Polynomial = BaseUtilities.GetEnumString(TofCalibrationFormula.Polynomial, false);

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public PSetPolynomialTofCalStep() : base()
        {
            EnumParameter<TofCalibrationTechnique> tofCalTech = new EnumParameter<TofCalibrationTechnique>();
            SetParameter(KeyCalibrationTechnique, tofCalTech);
            tofCalTech = GetParameter(KeyCalibrationTechnique) as EnumParameter<TofCalibrationTechnique>;
            tofCalTech.DefaultValue = TofCalibrationTechnique.ExternalReference;
            tofCalTech.Value = TofCalibrationTechnique.ExternalReference;
            tofCalTech.DisplayName = TofCalibrationTechnique_ExternalReference;

            EnumParameter<TofCalibrationFormula> tofCalForm = new EnumParameter<TofCalibrationFormula>();
            SetParameter(KeyCalibrationFormula, tofCalForm);
            tofCalForm = GetParameter(KeyCalibrationFormula) as EnumParameter<TofCalibrationFormula>;
            tofCalForm.DefaultValue = TofCalibrationFormula.Polynomial;
            tofCalForm.Value = TofCalibrationFormula.Polynomial;
            tofCalForm.DisplayName = TofCalibrationFormula_Polynomial;

            LongParameter tofCalUse = new LongParameter(0, 0);
            // Both limits are 0 with default limit types; the value is written through the
            // CoefficientUseFlags property.
            LongParameterLimit longParamLimits = new LongParameterLimit(0, 0, default(LimitType), default(LimitType));
            tofCalUse.SetLimits(longParamLimits);
            tofCalUse.RecommendedFormat = "{0}";
            SetParameter(KeyCoefficientUseFlags, tofCalUse);
            tofCalUse = GetParameter(KeyCoefficientUseFlags) as LongParameter;
            tofCalUse.DisplayName = "Coefficient use flags";
        }

        /// <summary>
        /// Copy constructor (deep clone)
        /// </summary>
        /// <param name="source">The source to be cloned</param>
        public PSetPolynomialTofCalStep(PSetPolynomialTofCalStep source) : base(source)
        {
        }


        /// <summary>
        /// Returns a deeper clone of this parameter set.
        /// </summary>
        /// <returns>The cloned set.</returns>
        /// <remarks>
        /// This method does not wrap a call to Validate().  Applications will
        /// need to call Validate explicitly after making the clone.
        /// </remarks>
        protected override IParameter MakeClone()
        {
            return new PSetPolynomialTofCalStep(this);
        }

        /// <summary>
        /// Creates a new parameter from a string key
        /// </summary>
        /// <param name="internalID">> 0-based index</param>
        /// <returns>
        /// <para>If the <paramref name="internalID"/> can be parsed into a
        /// valid integer, that integer will be used as an index to look up the 
        /// parameter in the local collection.  If found, the corresponding parameter
        /// will be returned.</para>
        /// </returns>
        /// <remarks>
        /// <para>A new double parameter will be constructed when the integer
        /// cannot be found in the local parameter collection - this is probably
        /// because the key being looked up is just past the end of the list.</para>
        /// </remarks>
        protected override IParameter NewParameterForID(string internalID)
        {
            IParameter param = null;
            int arrayIndex;
            // We'll treat the key as the array index, since that's how we behaved before
            if (int.TryParse(internalID, out arrayIndex))
            {
                // A numeric key already present returns its existing parameter; an unknown numeric
                // key gets a new double parameter, and a non-numeric key returns null.
                if (ContainsKey(internalID))
                {
                    param = this[internalID];
                }
                else
                {
                    param = new DoubleParameter();
                }
            }

            return param;
        }

        #endregion // Constructors


        #region IPSetTofCalStep members

        /// <summary>
        /// Gets or sets the CalibrationTechnique
        /// </summary>
        /// <remarks>Normally this is set to <see cref="TofCalibrationTechnique.ExternalReference"/>
        /// for calibration steps that are created from a stored calibration at the time of data acquisition</remarks>
        public TofCalibrationTechnique CalibrationTechnique
        {
            get
            {
                IEnumParameter<TofCalibrationTechnique> pTech = (IEnumParameter<TofCalibrationTechnique>)this[KeyCalibrationTechnique];
                return pTech.Value;
            }
            set
            {
                IEnumParameter<TofCalibrationTechnique> pTech = (IEnumParameter<TofCalibrationTechnique>)this[KeyCalibrationTechnique];
                pTech.Value = value;
                NotifyAsChanged();
            }
        }

        /// <summary>
        /// Gets or sets the CalibrationFormula
        /// </summary>
        /// <remarks>This will always be set to <see cref="TofCalibrationFormula.Polynomial"/> for
        /// instantiations of this class.</remarks>
        public TofCalibrationFormula CalibrationFormula
        {
            get
            {
                IEnumParameter<TofCalibrationFormula> pForm = (IEnumParameter<TofCalibrationFormula>)this[KeyCalibrationFormula];
                return pForm.Value;
            }
            set
            {
                IEnumParameter<TofCalibrationFormula> pForm = (IEnumParameter<TofCalibrationFormula>)this[KeyCalibrationFormula];
                pForm.Value = value;
                NotifyAsChanged();
            }
        }

        /// <summary>
        /// Gets or sets the CoefficientUseFlags
        /// </summary>
        public long CoefficientUseFlags
        {
            get
            {
                ILongParameter flags = (ILongParameter)this[KeyCoefficientUseFlags];
                return flags.Value;
            }
            set
            {
                ILongParameter flags = (ILongParameter)this[KeyCoefficientUseFlags];
                flags.Value = value;
                NotifyAsChanged();
            }
        }

        /// <summary>
        /// Gets the number of coefficients in this step.
        /// </summary>
        public int CoefficientCount
        {
            get
            {
                // Example: with six parameters in the set, the count is 6 - 3 = 3 coefficients, C0
                // to C2.
                return Count - NON_COEFFICIENT_PARAMETER_COUNT;
            }
        }

        /// <summary>
        /// Gets a step coefficient value.
        /// </summary>
        /// <param name="valueIndex">The index of the value sought (zero-based).</param>
        /// <returns>The requested coefficient.</returns>
        /// <remarks>
        /// These are mapped zero-indexed to all of the entries in the parameter-set's
        /// collection from the fourth parameter.
        /// </remarks>
        public double GetCoefficient(int valueIndex)
        {
            // Example: index 0 maps to key "3"; a negative index or one past the last coefficient
            // throws.
            int keyIndex = valueIndex + NON_COEFFICIENT_PARAMETER_COUNT;
            if (keyIndex < 0 || keyIndex >= Count)
            {
                throw new ArgumentOutOfRangeException("valueIndex");
            }

            // The key is formatted with the current UI culture, the same culture SetCoefficients
            // uses when creating the keys.
            IDoubleParameter parameter = (IDoubleParameter)this[keyIndex.ToString(CultureInfo.CurrentUICulture)];
            return parameter.Value;
        }

        /// <summary>
        /// Sets the coefficients in this calibration step
        /// </summary>
        /// <param name="coefficients">An array of double values to use as the coefficients for this polynomial calibration</param>
        /// <remarks>
        /// Unlike previous behaviors with this class, this method no longer autodetects
        /// the coefficients that are being used.  The application is solely and
        /// completely responsible for figuring out which values need to be updated, and
        /// will need to update the CoefficientUseFlags property itself.
        /// </remarks>
        public void SetCoefficients(double[] coefficients)
        {
            // Locks the set so that no reader sees it between removing the old coefficients and
            // adding the new ones.
            lock (this)
            {
                // Remove the old coefficients after the first three parameters
                for (int i = Count - 1; i > 2; --i)
                {
                    RemoveParameter(i.ToString(CultureInfo.CurrentUICulture));
                }

                // Each coefficient gets the same limit object, with 0 and 0 as bounds and default
                // limit types.
                DoubleParameterLimit doubleParamLimits = new DoubleParameterLimit(0, 0, default(LimitType), default(LimitType));
                for (int i = 0; i < coefficients.Length; ++i)
                {
                    int parameterIndex = i + NON_COEFFICIENT_PARAMETER_COUNT;
                    DoubleParameter dbl = new DoubleParameter(coefficients[i], 0);
                    dbl.SetLimits(doubleParamLimits);
                    SetParameter(parameterIndex.ToString(CultureInfo.CurrentUICulture), dbl);
                    dbl = GetParameter(parameterIndex.ToString(CultureInfo.CurrentUICulture)) as DoubleParameter;
                    // The display name comes from the stored parameter's UsageKey, read after it
                    // has been registered.
                    dbl.DisplayName = "C" + dbl.UsageKey;
                }

                // Listeners are notified once, after all coefficients are replaced; the use flags
                // are left for the caller to update.
                NotifyAsChanged();
            }
        }
        /// <summary>
        /// Equality comparison test for parameter sets.
        /// </summary>
        /// <param name="other">The other parameter set to compare to this one.</param>
        /// <returns>True when the class and all parameters match.</returns>
        public bool Equals(IPSetTofCalStep other)
        {
            return base.Equals(other);
        }

        /// <summary>
        /// Returns a deeper clone of this object.
        /// </summary>
        /// <returns>The cloned set.</returns>
        /// <remarks>
        /// This method does not wrap a call to Validate().  Applications will
        /// need to call Validate explicitly after making the clone.
        /// </remarks>
        public IPSetTofCalStep Clone()
        {
            return this.MakeClone() as IPSetTofCalStep;
        }

        #endregion // IPSetTofCalStep members
    }
    #endregion // PSetPolynomialTofCalStep
}
