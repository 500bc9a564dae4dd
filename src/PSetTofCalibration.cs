/*
 * Holds a TOF calibration as a parameter set: one ion polarity parameter plus calibration steps
 * stored under the keys 0, 1, 2 and onward in append order. Times and masses are converted through
 * a cached WtcCalibration built from those steps. InitializeCalibrator builds the cache lazily.
 * The cache is dropped (set to null) when a step is appended, the polarity is set, a registered
 * step reports a change, or the object is deserialized. Calibrate and Recalibrate fit on the
 * cached object, then GetInnerStepParameters writes the fitted coefficients back into the step
 * parameters so both sides agree.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Agilent.MassSpectrometry;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Parameter set holding an analyzer (TOF) calibration as an ordered collection of
    /// calibration steps plus the ion polarity. Time/mass conversions are delegated to an
    /// inner calibration object that is rebuilt whenever the steps change.
    /// </summary>
    [Serializable]
    public class PSetTofCalibration : ParameterSet, IPSetTofCalibration, ITofCalibrator
    {
        #region Fields
        private readonly double m_version;

        /// <summary>
        /// Number of parameters in the set that are not calibration steps (the ion polarity).
        /// </summary>
        private const int NON_STEP_PARAMETER_COUNT = 1;

        /// <summary>
        /// Cache built from the step parameters and excluded from serialization; null means it must
        /// be rebuilt before use.
        /// </summary>
        [NonSerialized]
        private WtcCalibration m_wtcCalibration;

        /// <summary>
        /// Key of the ion polarity parameter.
        /// </summary>
        public static readonly string KeyIonPolarity = "IonPolarity";
        #endregion

        #region Constructors
        /// <summary>
        /// constructor
        /// </summary>
        public PSetTofCalibration()
        {
            // Polarity is registered first and is the only non-step parameter, which is what
            // NON_STEP_PARAMETER_COUNT assumes when step keys are derived from Count.
            IEnumParameter<IonPolarity> ionPolarity = new EnumParameter<IonPolarity>(IonPolarity.Mixed, IonPolarity.Mixed);
            SetParameter(KeyIonPolarity, ionPolarity);
            ionPolarity = GetParameter(KeyIonPolarity) as IEnumParameter<IonPolarity>;
            ionPolarity.DisplayName = "Ion Polarity";
        }

        /// <summary>
        /// copy constructor
        /// </summary>
        /// <param name="source">other instance to copy.</param>
        public PSetTofCalibration(PSetTofCalibration source)
        {
            // The inner calibration reference is shared with the source, not copied. Calibrate
            // copies it before fitting, Recalibrate builds a new one, and InnerCalibration hands
            // out copies, so the shared object is not modified there. Step callbacks are then
            // pointed at this instance.
            CopyFrom(source);
            m_wtcCalibration = source.m_wtcCalibration;
            RegisterForStepChanges();
        }

        /// <summary>
        /// Builds the parameter set from an existing inner calibration.
        /// </summary>
        /// <param name="source">the calibration whose steps are copied.</param>
        [CLSCompliant(false)]
        public PSetTofCalibration(WtcCalibration source)
        {
            IEnumParameter<IonPolarity> ionPolarity = new EnumParameter<IonPolarity>(IonPolarity.Mixed, IonPolarity.Mixed);
            SetParameter(KeyIonPolarity, ionPolarity);
            ionPolarity = GetParameter(KeyIonPolarity) as IEnumParameter<IonPolarity>;
            ionPolarity.DisplayName = "Ion Polarity";

            // Steps of any type other than traditional or polynomial are skipped. Each AppendStep
            // clears the cache and re-registers callbacks, so the loop re-hooks all existing steps
            // once per append.
            for (int stepIndex = 0; stepIndex < source.StepCount(); stepIndex++)
            {
                ITofCalStep innerStep = source.GetStep(stepIndex);
                if (innerStep is WtcCalStepTraditional)
                {
                    IPSetTofCalStep step = new PSetTraditionalTofCalStep();
                    SetPsetStepFromWtcStep(innerStep, step);
                    ((IPSetTofCalibration)this).AppendStep(step);
                }
                else if (innerStep is WtcCalStepPolynomial)
                {
                    IPSetTofCalStep step = new PSetPolynomialTofCalStep();
                    SetPsetStepFromWtcStep(innerStep, step);
                    ((IPSetTofCalibration)this).AppendStep(step);
                }
            }
            // Once the steps exist, the cache becomes a copy of the source. GetInnerStepParameters
            // then copies its coefficients back into the step parameters by index.
            m_wtcCalibration = new WtcCalibration(source);
            GetInnerStepParameters();
            RegisterForStepChanges();
        }
        #endregion

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            // The field is NonSerialized; clearing it here makes a deserialized instance rebuild
            // its calibration from the deserialized steps on first use.
            m_wtcCalibration = null;
        }

        /// <summary>
        /// Invalidates the inner calibration when one of the steps changes.
        /// </summary>
        protected void OnStepChanged()
        {
            // Only drops the cache. The next conversion, InnerCalibration read or Calibrate
            // rebuilds it from the current step parameters.
            m_wtcCalibration = null;
        }

        /// <summary>
        /// Gets an independent copy of the inner calibration.
        /// </summary>
        [CLSCompliant(false)]
        public WtcCalibration InnerCalibration
        {
            get
            {
                if (m_wtcCalibration == null)
                {
                    InitializeCalibrator();
                }
                // Returns a copy, so callers cannot change the cached object this set uses for
                // conversions.
                return new WtcCalibration(m_wtcCalibration);
            }
        }

        ///<summary>
        /// gets an independent copy of the parameter set.
        ///</summary>
        ///<returns> an independent copy</returns>
        protected override IParameter MakeClone()
        {
            return new PSetTofCalibration(this);
        }

        #region IPSetTofCalibration Members
        int IPSetTofCalibration.StepCount
        {
            // Example: polarity plus three steps gives Count 4 and StepCount 3; polarity alone
            // gives 0.
            get { return Count - NON_STEP_PARAMETER_COUNT; }
        }

        void IPSetTofCalibration.AppendStep(IPSetTofCalStep step)
        {
            lock (this)
            {
                // The new key is the current step count as text, so with steps 0 and 1 present the
                // next step is stored under 2. Keys are formatted with CurrentUICulture here and
                // wherever steps are read, so all those places must keep the same formatting.
                int stepIndex = Count - NON_STEP_PARAMETER_COUNT;
                SetParameter(stepIndex.ToString(CultureInfo.CurrentUICulture), step);
                m_wtcCalibration = null;
                RegisterForStepChanges();
            }
        }

        IPSetTofCalibration IPSetTofCalibration.Clone()
        {
            return new PSetTofCalibration(this);
        }

        bool IPSetTofCalibration.Equals(IPSetTofCalibration other)
        {
            return base.Equals((IParameterSet)other);
        }

        IonPolarity IPSetTofCalibration.IonPolarity
        {
            get
            {
                IEnumParameter<IonPolarity> ionPolarity = this[KeyIonPolarity] as IEnumParameter<IonPolarity>;
                return ionPolarity.Value;
            }
            set
            {
                IEnumParameter<IonPolarity> ionPolarity = this[KeyIonPolarity] as IEnumParameter<IonPolarity>;
                ionPolarity.Value = value;
                // Clearing the cache keeps later conversions from using an object built before the
                // polarity change.
                m_wtcCalibration = null;
            }
        }
        #endregion

        #region ITofCalibrator Members
        void ITofCalibrator.Calibrate(double[] times, double[] masses)
        {
            InitializeCalibrator();
            // The built calibration is copied before fitting, so an object shared with another
            // instance through the copy constructor is not changed by this fit.
            m_wtcCalibration = new WtcCalibration(m_wtcCalibration);
            m_wtcCalibration.Calibrate(times, masses);
            GetInnerStepParameters();
        }

        void ITofCalibrator.Recalibrate(double[] times, double[] masses)
        {
            // Unlike Calibrate, the cache is always discarded first, so recalibration starts from
            // an object freshly built from the current step parameters.
            m_wtcCalibration = null;
            InitializeCalibrator();
            m_wtcCalibration.Recalibrate(times, masses);
            GetInnerStepParameters();
        }
        #endregion

        #region ITofTimeMassConverter Members
        /// <summary>
        /// Builds the calibration if needed and forwards the argument unchanged to the inner
        /// object.
        /// </summary>
        double ITofTimeMassConverter.MassToTime(double time)
        {
            InitializeCalibrator();
            return m_wtcCalibration.MassToTime(time);
        }

        double[] ITofTimeMassConverter.MassesToTimes(double[] masses)
        {
            // Null input gives null, and an empty array gives a new empty array, both without
            // building the calibration. Otherwise the output array is allocated here with the
            // input's length and filled by the inner object.
            if (masses == null)
            {
                return null;
            }
            if (masses.Length == 0)
            {
                return new double[0];
            }
            InitializeCalibrator();
            double[] times = new double[masses.Length];
            m_wtcCalibration.MassesToTimes(masses, times);
            return times;
        }

        double ITofTimeMassConverter.TimeToMass(double mass)
        {
            InitializeCalibrator();
            return m_wtcCalibration.TimeToMass(mass);
        }

        /// <summary>
        /// Same null and empty handling as MassesToTimes, in the other direction.
        /// </summary>
        double[] ITofTimeMassConverter.TimesToMasses(double[] times)
        {
            if (times == null)
            {
                return null;
            }
            if (times.Length == 0)
            {
                return new double[0];
            }
            InitializeCalibrator();
            double[] masses = new double[times.Length];
            m_wtcCalibration.TimesToMasses(times, masses);
            return masses;
        }
        #endregion

        #region Private Methods
        private void RegisterForStepChanges()
        {
            for (int stepIndex = 0; stepIndex < ((IPSetTofCalibration)this).StepCount; stepIndex++)
            {
                IPSetTofCalStep step = this[stepIndex.ToString(CultureInfo.CurrentUICulture)] as IPSetTofCalStep;
                // The handler is assigned, not added, so each step keeps only the callback of the
                // set that registered it last. Each step's concrete type is assumed to match its
                // CalibrationFormula; steps with any other formula get no callback.
                switch (step.CalibrationFormula)
                {
                    case TofCalibrationFormula.TOF:
                        PSetTraditionalTofCalStep traditionalStep = step as PSetTraditionalTofCalStep;
                        traditionalStep.StepChanged = new PSetTraditionalTofCalStep.StepChangedDelegate(OnStepChanged);
                        break;
                    case TofCalibrationFormula.Polynomial:
                        PSetPolynomialTofCalStep polynomialStep = step as PSetPolynomialTofCalStep;
                        polynomialStep.StepChanged = new PSetPolynomialTofCalStep.StepChangedDelegate(OnStepChanged);
                        break;
                }
            }
        }

        private void InitializeCalibrator()
        {
            // Builds only when the cache is null, so repeated conversions reuse the same object
            // until something invalidates it.
            if (m_wtcCalibration == null)
            {
                m_wtcCalibration = new WtcCalibration();
                for (int stepIndex = 0; stepIndex < ((IPSetTofCalibration)this).StepCount; stepIndex++)
                {
                    IPSetTofCalStep step = this[stepIndex.ToString(CultureInfo.CurrentUICulture)] as IPSetTofCalStep;
                    if (step is PSetTraditionalTofCalStep)
                    {
                        PSetTraditionalTofCalStep traditionalStep = step as PSetTraditionalTofCalStep;
                        WtcCalStepTraditional innerStep = new WtcCalStepTraditional();
                        // Traditional steps keep A at coefficient 0 and To at coefficient 1, the
                        // same layout SetPsetStepFromWtcStep writes back.
                        innerStep.A = traditionalStep.GetCoefficient(0);
                        innerStep.To = traditionalStep.GetCoefficient(1);
                        m_wtcCalibration.AppendStep(innerStep);
                    }
                    else if (step is PSetPolynomialTofCalStep)
                    {
                        WtcCalStepPolynomial innerStep = new WtcCalStepPolynomial();
                        innerStep.PowerFlags = step.CoefficientUseFlags;
                        int coefficientCount = step.CoefficientCount;
                        // Polynomial layout: coefficient 0 is TMin, 1 is TMax, and the rest are
                        // the polynomial terms. Example: six coefficients give TMin, TMax and a
                        // four-element Coefficients array taken from indices 2 to 5. With two or
                        // fewer coefficients, Coefficients is left unset.
                        if (coefficientCount >= 1)
                        {
                            innerStep.TMin = step.GetCoefficient(0);
                        }
                        if (coefficientCount >= 2)
                        {
                            innerStep.TMax = step.GetCoefficient(1);
                        }
                        if (coefficientCount > 2)
                        {
                            double[] coefficients = new double[coefficientCount - 2];
                            for (int i = 0; i < coefficients.Length; i++)
                            {
                                coefficients[i] = step.GetCoefficient(i + 2);
                            }
                            innerStep.Coefficients = coefficients;
                        }
                        m_wtcCalibration.AppendStep(innerStep);
                    }
                }

                IAppFeatureConfig featureConfig = AppFeatureConfig.Configuration;
                bool useMassCalRules = featureConfig.IsApplicable(AppFeatureConfig.Key_LcMsMassCalRules);
                // When the LcMsMassCalRules feature is not applicable, the full-recalibration
                // limits of each newly built calibration are set to zero.
                if (!useMassCalRules)
                {
                    m_wtcCalibration.SetFullRecalibrationLimits(0d, 0d);
                }
            }
        }

        private void SetPsetStepFromWtcStep(ITofCalStep innerStep, IPSetTofCalStep psetStep)
        {
            // Copies coefficients from an inner step into a parameter step of the matching type
            // and throws ArgumentException when the types differ. An inner step of any other type
            // leaves the parameter step unchanged.
            if (innerStep is WtcCalStepTraditional)
            {
                if (psetStep is PSetTraditionalTofCalStep)
                {
                    WtcCalStepTraditional traditionalStep = innerStep as WtcCalStepTraditional;
                    double[] coefficients = new double[2];
                    coefficients[0] = traditionalStep.A;
                    coefficients[1] = traditionalStep.To;
                    psetStep.SetCoefficients(coefficients);
                    return;
                }
                throw new ArgumentException("SetPsetStepFromWtcStep: ITofCalStep and IPSetTofCalStep are of mismatched types.");
            }
            if (innerStep is WtcCalStepPolynomial)
            {
                if (psetStep is PSetPolynomialTofCalStep)
                {
                    WtcCalStepPolynomial polynomialStep = innerStep as WtcCalStepPolynomial;
                    double[] innerCoefficients = polynomialStep.Coefficients;
                    // Example: an inner step with three coefficients gives a five-element array
                    // [TMin, TMax, c0, c1, c2].
                    double[] coefficients = new double[innerCoefficients.Length + 2];
                    coefficients[0] = polynomialStep.TMin;
                    coefficients[1] = polynomialStep.TMax;
                    for (int i = 0; i < innerCoefficients.Length; i++)
                    {
                        coefficients[i + 2] = innerCoefficients[i];
                    }
                    psetStep.SetCoefficients(coefficients);
                    ((PSetPolynomialTofCalStep)psetStep).CoefficientUseFlags = polynomialStep.PowerFlags;
                    return;
                }
                throw new ArgumentException("SetPsetStepFromWtcStep: ITofCalStep and IPSetTofCalStep are of mismatched types.");
            }
        }

        private void GetInnerStepParameters()
        {
            // Steps are matched by index, so the inner calibration must hold at least StepCount
            // steps in the same order as the parameter keys.
            WtcCalibration calibration = m_wtcCalibration;
            int stepCount = ((IPSetTofCalibration)this).StepCount;
            for (int stepIndex = 0; stepIndex < stepCount; stepIndex++)
            {
                IPSetTofCalStep step = GetParameter(stepIndex.ToString(CultureInfo.CurrentUICulture)) as IPSetTofCalStep;
                ITofCalStep innerStep = calibration.GetStep(stepIndex);
                SetPsetStepFromWtcStep(innerStep, step);
            }
            // The cache is restored from the local at the end. If writing coefficients fires a
            // step's StepChanged callback, OnStepChanged will have cleared the field, and this
            // puts the just-fitted calibration back.
            m_wtcCalibration = calibration;
        }
        #endregion
    }
}
