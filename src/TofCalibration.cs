using System;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// Contains time-to-mass calibration calculations.
  /// </summary>
  public class TofCalibration : ITofCalibration
  {
    /// <summary>Maximum number of polynomial terms.</summary>
    public static readonly int MaximumPolynomialTerms = 16;

    //time-to-mass conversion variables with arrays.
    private IPSetTofCalStep m_lastPolyCalStep;
    private double m_lastPolyT1;
    private double m_lastPolyT2;
    private bool m_polynomialIsLimited;
    double[] m_lastExpandedPolyCoefficients;
    private int m_numberOfArrayConversionCalls;
    private bool m_yValueArrayIsInitialized;
    double[] m_precalculatedPolynomial;

    //mass-to-time conversion variables with arrays.
    private IPSetTofCalStep m_MassLastPolyCalStep;
    private double m_MassLastPolyT1;
    private double m_MassLastPolyT2;
    private bool m_MassPolynomialIsLimited;
    double[] m_MassLastExpandedPolyCoefficients;
    private int m_MassNumberOfArrayConversionCalls;
    private bool m_MassYValueArrayIsInitialized;
    double[] m_MassPrecalculatedPolynomial;

    /// <summary>
    /// Constructor which initializes member variables to non-valid conversion state.
    /// </summary>
    public TofCalibration()
    {
      //time-to-mass conversion variables with arrays.
      m_polynomialIsLimited = false;
      m_numberOfArrayConversionCalls = 0;
      m_yValueArrayIsInitialized = false;
      m_precalculatedPolynomial = null;

      //mass-to-time conversion variables with arrays.
      m_MassPolynomialIsLimited = false;
      m_MassNumberOfArrayConversionCalls = 0;
      m_MassYValueArrayIsInitialized = false;
      m_MassPrecalculatedPolynomial = null;
    }

    /// <summary>
    /// Converts an array of time values into mass values using the supplied calibration.
    /// </summary>
    /// <param name="calibration">IPSetTofCalibration encapsulating calibration steps and coefficients.</param>
    /// <param name="times">Array of time values</param>
    /// <returns>The array of values for mass corresponding to the input time values</returns>
    /// <exception cref="System.ArgumentNullException">Thrown if times is null.</exception>
    /// <exception cref="System.ArgumentException">
    /// Thrown if times has no elements to be calculated.
    /// </exception>
    [CLSCompliant(false)]
    public double[] TimeToMass(IPSetTofCalibration calibration,
      double[] times)
    {
      // Conversions share cached polynomial state on this instance, so every entry point locks on
      // it.
      lock (this)
      {
        if (times == null)
        {
          throw new System.ArgumentNullException("times");
        }
        if (times.Length == 0)
        {
          throw new System.ArgumentException("Cannot process an empty array",
      "times");
        }
        return TimesToMasses(calibration, times);
      }
    }

    /// <summary>
    /// Converts a time value into a mass value using the supplied calibration.
    /// </summary>
    /// <param name="calibration">IPSetTofCalibration encapsulating calibration steps and coefficients.</param>
    /// <param name="time">Time value</param>
    /// <returns>The mass corresponding to the input time value</returns>
    [CLSCompliant(false)]
    public double TimeToMass(IPSetTofCalibration calibration, double time)
    {
      lock (this)
      {
        double[] times = new double[1];
        double[] masses = null;

        times[0] = time;

        masses = TimesToMasses(calibration, times);

        return masses[0];
      }
    }

    /// <summary>
    /// Converts a single mass value into a time value using the supplied calibration.
    /// </summary>
    /// <param name="calibration">IPSetTofCalibration encapsulating calibration steps and coefficients.</param>
    /// <param name="mass">Mass value</param>
    /// <returns>The time corresponding to the input mass value</returns>
    [CLSCompliant(false)]
    public double MassToTime(IPSetTofCalibration calibration, double mass)
    {
      lock (this)
      {
        double[] masses = new double[1];
        double[] times = null;

        masses[0] = mass;

        times = MassesToTimes(calibration, masses);

        return times[0];
      }
    }

    /// <summary>
    /// Converts an array of mass values into time values using the supplied calibration.
    /// </summary>
    /// <param name="calibration">IPSetTofCalibration encapsulating calibration steps and coefficients.</param>
    /// <param name="masses">Mass values</param>
    /// <returns>The array of time values corresponding to the input mass values</returns>
    /// <exception cref="System.ArgumentNullException">Thrown if masses is null.</exception>
    /// <exception cref="System.ArgumentException">
    /// Thrown if masses has no elements to be calculated.
    /// </exception>
    [CLSCompliant(false)]
    public double[] MassToTime(IPSetTofCalibration calibration,
      double[] masses)
    {
      lock (this)
      {
        if (masses == null)
        {
          throw new System.ArgumentNullException("masses");
        }
        if (masses.Length == 0)
        {
          throw new System.ArgumentException("Cannot process an empty array",
      "masses");
        }
        return MassesToTimes(calibration, masses);
      }
    }

    /// <summary>
    /// Converts an array of time values into the equivalent mass values
    /// using the supplied IPSetTofCalibration
    /// </summary>
    /// <param name="calibration">Encapsulation of calibration steps and coefficients.</param>
    /// <param name="times">Times to convert</param>
    /// <returns>An array of double precision values in units of daltons (N-2 kg/mol)</returns>
    private double[] TimesToMasses(IPSetTofCalibration calibration, double[] times)
    {
      lock (this)
      {
        long stepCount = calibration.StepCount;
        if (stepCount < 1)
        {
          throw new System.ArgumentOutOfRangeException("calibration", Resources.Calibration_Must_Have_One_Step);
        }
        if (stepCount > 2)
        {
          throw new System.NotSupportedException(Resources.TimeToMass_Calculation_WithMoreThanTwoSteps_NotSupported);
        }

        IPSetTofCalStep step1 = calibration["0"]
                                as IPSetTofCalStep;
        // Only step "0" is checked for two coefficients; a square-law step in position "1" is used
        // without that check.
        TofCalibrationFormula equation = step1.CalibrationFormula;
        double[] masses = null;

        // beginning of first calibration step handling
        switch (equation)
        {
          case TofCalibrationFormula.Traditional:
            if (step1.CoefficientCount != 2)
            {
              throw new System.ArgumentException(Resources.CalibrationParameters_Must_Have_Two_Coefficient);
            }
            else
            {
              masses = TimesToMassesTraditional(step1, times);
            }
            break;

          case TofCalibrationFormula.Polynomial:
            masses = TimesToMassesPolynomial(step1, times);
            break;
          case TofCalibrationFormula.FourTerm:
            throw new System.NotSupportedException(Resources.Four_Term_Calibration_Equation_Not_Supported);
        }

        // The second step's mass is subtracted from the first step's mass, element by element, for
        // the same times.
        if (stepCount >= 2)
        {
          // multi-step calibration, need to subtract the mass
          // produced by the additional steps.

          IPSetTofCalStep step2 = calibration["1"]
                               as IPSetTofCalStep;
          TofCalibrationFormula equation2 = step2.CalibrationFormula;
          double[] masses2 = null;

          // beginning of second calibration step handling
          switch (equation2)
          {
            case TofCalibrationFormula.Traditional:
              masses2 = TimesToMassesTraditional(step2, times);
              break;

            case TofCalibrationFormula.Polynomial:
              masses2 = TimesToMassesPolynomial(step2, times);
              break;
            case TofCalibrationFormula.FourTerm:
              throw new System.NotSupportedException(Resources.Four_Term_Calibration_Equation_Not_Supported);
          }

          for (int x = 0; x < masses.Length; ++x)
          {
            masses[x] -= masses2[x];
          }
        }

        return masses;
      }
    }

    /// <summary>
    /// Converts an array of masses into the equivalent time values
    /// using the supplied IPSetTofCalibration
    /// </summary>
    /// <param name="calibration">Encapsulation of calibration steps and coefficients.</param>
    /// <param name="masses">Masses to convert</param>
    /// <returns>An array of double precision values in units of time</returns>
    private double[] MassesToTimes(IPSetTofCalibration calibration, double[] masses)
    {
      lock (this)
      {
        long stepCount = calibration.StepCount;
        if (stepCount < 1)
        {
          throw new System.ArgumentOutOfRangeException("calibration", Resources.Calibration_Must_Have_One_Step);
        }
        if (stepCount > 2)
        {
          throw new System.NotSupportedException(Resources.MassToTime_Calculations_Not_Supported);
        }

        IPSetTofCalStep step1 = calibration["0"]
                                as IPSetTofCalStep;
        TofCalibrationFormula equation = step1.CalibrationFormula;
        double[] times = new double[masses.Length];

        // beginning of first calibration step handling
        switch (equation)
        {
          case TofCalibrationFormula.Traditional:
            if (step1.CoefficientCount != 2)
            {
              throw new System.ArgumentException(Resources.CalibrationParameters_Must_Have_Two_Coefficient);
            }
            else
            {
              MassesToTimesTraditional(step1, masses, ref times);
            }
            break;

          case TofCalibrationFormula.Polynomial:
            // Mass-to-time supports a polynomial only as a second step that corrects a square-law
            // first step.
            throw new System.NotSupportedException(Resources.Pure_Polynomial_Calibration_Not_Supported);

          case TofCalibrationFormula.FourTerm:
            throw new System.NotSupportedException(Resources.Four_Term_Calibration_Equation_Not_Supported);
        }
        if (stepCount >= 2)
        {
          // multi-step calibration, need to apply
          // the additional steps.

          IPSetTofCalStep step2 = calibration["1"]
                               as IPSetTofCalStep;
          TofCalibrationFormula equation2 = step2.CalibrationFormula;

          // beginning of second calibration step handling
          switch (equation2)
          {
            case TofCalibrationFormula.Traditional:
              MassesToTimesTraditional(step2, masses, ref times);
              break;

            case TofCalibrationFormula.Polynomial:
              // Step two is a polynomial correction to step one; the times already filled in by
              // the step one square-law pass serve as starting estimates for the iteration.
              MassesToTimesPolynomial(step1, step2, masses, ref times);
              break;

            case TofCalibrationFormula.FourTerm:
              throw new System.NotSupportedException(Resources.Four_Term_Calibration_Equation_Not_Supported);
          }
        }
        return times;
      }
    }

    /// <summary>
    /// This traditional calibration routine takes an array of time value and converts to an array of mass values.
    /// </summary>
    /// <param name="times">array of time values</param>
    /// <param name="calibration">calibration step that contains two coefficients.</param>
    /// <returns>array of mass values</returns>
    private double[] TimesToMassesTraditional(IPSetTofCalStep calibration,
      double[] times)
    {
      double coefficient1 = calibration.GetCoefficient(0);
      double coefficient2 = calibration.GetCoefficient(1);
      double sqrRoot = 0.0;
      double[] results = new double[times.Length];

      // calculation taken from:
      // Mass = [coef1 * (time - coef2)]^2
      for (int x = 0; x < times.Length; ++x)
      {
        // Mass = (coef1 * (time - coef2))^2; for coef1 = 0.5 and coef2 = 10, a time of 30 gives
        // (0.5 * 20)^2 = 100.
        sqrRoot = coefficient1 * (times[x] - coefficient2);
        results[x] = sqrRoot * sqrRoot;
      }

      return results;
    }

    /// <summary>
    /// This polynomial calibration routine takes an array of time value and converts to an array of mass values.
    /// </summary>
    /// <param name="times">array of time values</param>
    /// <param name="calibration">calibration step that contains the polynomial coefficients.</param>
    /// <returns>array of mass values</returns>
    private double[] TimesToMassesPolynomial(
      IPSetTofCalStep calibration, double[] times)
    {
      // The last element is taken as the largest time, so the input is expected in ascending
      // order; the lookup table and the early breaks below depend on that.
      UpdatePolynomialArray(calibration, times[times.Length - 1], times.Length);

      double[] results = new double[times.Length];
      if (m_yValueArrayIsInitialized == true)
      {
        for (int i = 0; i < times.Length; ++i)
        {
          double t = times[i];
          if (t <= m_lastPolyT2)
          {
            // Table index is the time rounded to the nearest integer, so t = 10.4 reads entry 10
            // and t = 10.6 reads entry 11; the table holds one value per whole time unit from zero
            // up to m_lastPolyT2.
            results[i] = m_precalculatedPolynomial[System.Convert.ToInt32(t)];
          }
          else
          {
            // Inputs are assumed to rise, so once one time passes m_lastPolyT2 every later element
            // is handled in one go and the outer loop ends.
            if (m_polynomialIsLimited == true)
            {
              // A limited polynomial is held flat beyond its upper bound: every remaining time
              // gets the value at m_lastPolyT2.
              double y = m_precalculatedPolynomial[System.Convert.ToInt32(m_lastPolyT2)];
              for (int j = i; j < times.Length; ++j)
              {
                results[j] = y;
              }
              break;
            }
            else
            {
              for (int j = i; j < times.Length; ++j)
              {
                results[j] = PolynomialYAtX(times[j], m_lastExpandedPolyCoefficients);
              }
              break;
            }
          }
        }
      }
      else
      {
        for (int i = 0; i < times.Length; ++i)
        {
          double t = times[i];
          // With bounds set, times below m_lastPolyT1 are evaluated at m_lastPolyT1, and times
          // above m_lastPolyT2 get the value at m_lastPolyT2 for the rest of the array.
          if (m_polynomialIsLimited == true)
          {
            if (t < m_lastPolyT1)
            {
              t = m_lastPolyT1;
            }
            else if (t > m_lastPolyT2)
            {
              double y = PolynomialYAtX(System.Convert.ToInt32(m_lastPolyT2), m_lastExpandedPolyCoefficients);
              for (int j = i; j < times.Length; ++j)
              {
                results[j] = y;
              }
              break;
            }
          }
          results[i] = PolynomialYAtX(t, m_lastExpandedPolyCoefficients);
        }
      }

      return results;
    }

    /// <summary>
    /// Find the polynomial y at x.
    /// </summary>
    /// <param name="x">x-axis value at which to calculate.</param>
    /// <param name="lastExpandedPolyCoefficients">Complete array of multipliers.</param>
    /// <returns>Value at x.</returns>
    private double PolynomialYAtX(double x, double[] lastExpandedPolyCoefficients)
    {
      double y = 0;
      // Horner evaluation over all MaximumPolynomialTerms slots; unused powers are zero, so they
      // add nothing. Index i is the coefficient of x^i.
      for (int i = MaximumPolynomialTerms - 1; i >= 0; --i)
      {
        y = y * x + lastExpandedPolyCoefficients[i];
      }
      return y;
    }

    /// <summary>
    /// This traditional calibration routine takes an array of mass values and converts to
    /// an array of time values.
    /// </summary>
    /// <param name="masses">array of mass values</param>
    /// <param name="calibration">calibration step that contains two coefficients.</param>
    /// <param name="times">array of time values</param>
    private void MassesToTimesTraditional(IPSetTofCalStep calibration,
      double[] masses, ref double[] times)
    {
      double coefficient1 = calibration.GetCoefficient(0);
      double coefficient2 = calibration.GetCoefficient(1);

      double mass = 0.0;

      // calculation taken from:
      // Time = (sqrt(Mass) / Coef1) + Coef2
      for (int index = 0; index < masses.Length; ++index)
      {
        mass = masses[index];
        // Negative masses are treated as zero because the square root needs a non-negative value.
        if (mass < 0.0)
        {
          mass = 0.0;
        }
        // Inverse of the square law: for coef1 = 0.5, coef2 = 10 and mass 100, time = 10 + 10 /
        // 0.5 = 30.
        times[index] = coefficient2 + System.Math.Sqrt(mass) / coefficient1;
        // Time values that are not finite are replaced by zero.
        if (times[index] < double.MinValue || times[index] > double.MaxValue)
        {
          times[index] = 0.0;
        }
      }
    }

    /// <summary>
    /// This polynomial calibration routine takes an array of mass values and converts to
    /// an array of time values.
    /// </summary>
    /// <param name="masses">array of mass values</param>
    /// <param name="calibration0">calibration step that contains two coefficients.</param>
    /// <param name="calibration1">calibration step that contains the polynomial coefficients.</param>
    /// <param name="times">array of time values</param>
    private void MassesToTimesPolynomial(
      IPSetTofCalStep calibration0, IPSetTofCalStep calibration1,
      double[] masses, ref double[] times)
    {
      UpdateMassPolynomialArray(calibration1,
        masses[masses.Length - 1], masses.Length);


      for (int i = 0; i < masses.Length; ++i)
      {
        times[i] = MassToTimePolynomial(calibration0, times[i], masses[i]);
      }
    }

    private double MassToTimePolynomial(IPSetTofCalStep calibration,
      double initialTimeEstimate, double mass)
    {

      double time = initialTimeEstimate;
      double estimatedError = 1.0;
      long iterations = 0;
      double prevTime = 0.0;
      double tCorr = 0.0;
      double tAdjusted = 0.0;
      double pMass = 0.0;

      // Fixed-point iteration: the correction is evaluated at the current time, added to the mass,
      // and inverted through the square law, until two estimates differ by no more than 1e-7 or
      // 100 passes have run.
      while (Math.Abs(estimatedError) > 0.0000001 && iterations < 100)
      {
        prevTime = time;
        tCorr = 0.0;
        tAdjusted = time;
        if (m_MassLastPolyT1 > 0.0 && m_MassLastPolyT2 > m_MassLastPolyT1)
        {
          if (tAdjusted < m_MassLastPolyT1)
          {
            tAdjusted = m_MassLastPolyT1;
          }
          else if (tAdjusted > m_MassLastPolyT2)
          {
            tAdjusted = m_MassLastPolyT2;
          }
        }

        for (long i = MaximumPolynomialTerms - 1; i >= 0; --i)
        {
          tCorr = tCorr * tAdjusted + m_MassLastExpandedPolyCoefficients[i];
        }
        // Corrections beyond plus or minus 100 are treated as out of range and dropped, which also
        // stops the loop below.
        if (tCorr > 100.0 || tCorr < -100.0)
        {
          tCorr = 0.0;
        }

        pMass = mass + tCorr;
        if (pMass < 0.0)
        {
          pMass = 0.0;
        }

        double coefficient1 = calibration.GetCoefficient(0);
        double coefficient2 = calibration.GetCoefficient(1);

        time = coefficient2 + System.Math.Sqrt(pMass) / coefficient1;
        if (time < double.MinValue || time > double.MaxValue)
        {
          time = 0.0;
        }

        // A zero correction or zero mass leaves nothing to refine, so the current time is
        // returned.
        if (tCorr == 0.0 || pMass == 0.0)
        {
          break;
        }

        estimatedError = Math.Abs(time - prevTime);
        ++iterations;
      }
      return time;
    }

    /// <summary>
    /// Create the highly optimized array of precalculated mass values
    /// associated with each time value in MidacTime. Check that all is
    /// ready to go - the calibration coefficients are known, and the
    /// repeated calibration data is available.
    /// </summary>
    private void UpdatePolynomialArray(IPSetTofCalStep calibration,
      double maxTime, int numberOfTimes)
    {
      ExtractPolynomialParameters(calibration);

      if (m_yValueArrayIsInitialized == true)
      {
        return;
      }

      // The table is built only on the second or later call with at least 1000 times for the same
      // calibration step; a single or short conversion costs less without it. The counter is
      // bumped only when the length test passes.
      if (numberOfTimes < 1000 || ++m_numberOfArrayConversionCalls < 2)
      {
        return;
      }

      // Highly repetitive conversions can be accelerated.
      // Precalculate the time axis y-coordinates using the polynomial fit
      // if you know T0 and T1

      // You must know the start and end coordinates, or infer them

      if (m_lastPolyT1 == 0 && m_lastPolyT2 <= m_lastPolyT1)
      {
        m_lastPolyT1 = 0;
        m_lastPolyT2 = maxTime;
      }

      // Size is the rounded upper bound plus one so that index ToInt32(m_lastPolyT2) is valid; for
      // m_lastPolyT2 = 2000.3 that gives 2001 entries, 0 to 2000.
      int lastT2 = System.Convert.ToInt32(m_lastPolyT2) + 1;
      if (m_precalculatedPolynomial == null || m_precalculatedPolynomial.Length < lastT2)
      {
        m_precalculatedPolynomial = new double[lastT2];
      }

      double x = m_lastPolyT1;
      int x1 = System.Convert.ToInt32(x);
      double Y1 = PolynomialYAtX(x, m_lastExpandedPolyCoefficients);
      // Entries below the lower bound hold the value at the lower bound, matching the clamping in
      // the uncached path.
      for (int i = 0; i <= x1; ++i)
      {
        m_precalculatedPolynomial[i] = Y1;
      }
      while (x1 < lastT2)
      {
        m_precalculatedPolynomial[x1] = PolynomialYAtX(x1, m_lastExpandedPolyCoefficients);
        x1++;
      }

      m_yValueArrayIsInitialized = true;
    }

    private void ExtractPolynomialParameters(IPSetTofCalStep calibration)
    {
      // A copy of the step is kept so a later call with changed coefficients is detected; a change
      // resets the call counter and marks the table as stale.
      if (m_lastPolyCalStep == null || !m_lastPolyCalStep.Equals(calibration))
      {
        // Copy the calibration
        if (m_lastPolyCalStep == null)
        {
          m_lastPolyCalStep = calibration.Clone();
        }
        else
        {
          m_lastPolyCalStep.CopyFrom(calibration);
        }
        m_numberOfArrayConversionCalls = 0;
        m_yValueArrayIsInitialized = false;

        // The first two coefficients are the time bounds, so at least one polynomial coefficient
        // must follow them.
        if (calibration.CoefficientCount <= 2)
        {
          throw new ArgumentException(
            Resources.CalibrationEquation_Exception_1);
        }

        // FirstStep 0 in the Coefficients is << tmin >>
        // SecondStep 1 in the Coefficients is << tmax >>
        // Re-extract the polynomial parameters and build the array of multipliers

        m_lastPolyT1 = calibration.GetCoefficient(0);
        m_lastPolyT2 = calibration.GetCoefficient(1);
        // Clamping applies only when the lower bound is positive and the upper bound lies above
        // it; a zero lower bound means no limits.
        m_polynomialIsLimited = m_lastPolyT1 > 0 && m_lastPolyT2 > m_lastPolyT1;

        // Packed polynomial coefficients start at index 2, and no more than MaximumPolynomialTerms
        // are used.
        int lastCoefficient = (int)calibration.CoefficientCount - 2;
        if (lastCoefficient > MaximumPolynomialTerms)
        {
          lastCoefficient = MaximumPolynomialTerms;
        }
        double[] coefficients = new double[lastCoefficient];
        for (int i = 0; i < lastCoefficient; ++i)
        {
          coefficients[i] = calibration.GetCoefficient(i + 2);
        }

        // The programmed calibration probably did not include all the polynomial terms. The
        // coefficients will be packed. However it's much better to use an array in which
        // the coefficients are in their correct locations for multiplying the Y-axis. The
        // misssing coefficients will be zero.
        long bitFlags = calibration.CoefficientUseFlags;
        m_lastExpandedPolyCoefficients = new double[MaximumPolynomialTerms];
        long bit = 1;
        long j = 0;
        // Bit i of CoefficientUseFlags marks whether the power x^i has a coefficient; packed
        // values are placed in order on the set bits. Flags 0b101 with coefficients {a, b} give a
        // + b*x^2, and powers without a flag stay zero.
        for (int i = 0; i < MaximumPolynomialTerms && j < lastCoefficient; ++i)
        {
          if ((bitFlags & bit) > 0)
          {
            m_lastExpandedPolyCoefficients[i] = coefficients[j];
            ++j;
          }
          bit <<= 1;
        }
      }
    }



    /// <summary>
    /// Create the highly optimized array of pre-calculated mass values
    /// associated with each time value in MidacTime. Check that all is
    /// ready to go - the calibration coefficients are known, and the
    /// repeated calibration data is available.
    /// </summary>
    private void UpdateMassPolynomialArray(IPSetTofCalStep calibration,
      double maxMass, int numberOfTimes)
    {
      ExtractMassPolynomialParameters(calibration);

      if (m_MassYValueArrayIsInitialized == true)
      {
        return;
      }

      if (numberOfTimes < 1000 || ++m_MassNumberOfArrayConversionCalls < 2)
      {
        return;
      }

      // Highly repetitive conversions can be accelerated.
      // Precalculate the time axis y-coordinates using the polynomial fit
      // if you know T0 and T1

      // You must know the start and end coordinates, or infer them

      if (m_MassLastPolyT1 == 0 && m_MassLastPolyT2 <= m_MassLastPolyT1)
      {
        m_MassLastPolyT1 = 0;
        m_MassLastPolyT2 = maxMass;
      }

      int lastT2 = System.Convert.ToInt32(m_MassLastPolyT2) + 1;
      if (m_MassPrecalculatedPolynomial == null || m_MassPrecalculatedPolynomial.Length < lastT2)
      {
        m_MassPrecalculatedPolynomial = new double[lastT2];
      }

      double x = m_MassLastPolyT1;
      int x1 = System.Convert.ToInt32(x);
      double Y1 = PolynomialYAtX(x, m_MassLastExpandedPolyCoefficients);
      for (int i = 0; i <= x1; ++i)
      {
        m_MassPrecalculatedPolynomial[i] = Y1;
      }
      while (x1 < lastT2)
      {
        m_MassPrecalculatedPolynomial[x1] = PolynomialYAtX(x1, m_MassLastExpandedPolyCoefficients);
        x1++;
      }

      m_MassYValueArrayIsInitialized = true;
    }

    private void ExtractMassPolynomialParameters(IPSetTofCalStep calibration)
    {
      // A changed step resets the counter and the table, as in the time-to-mass path.
      if (m_MassLastPolyCalStep == null || !m_MassLastPolyCalStep.Equals(calibration))
      {
        // Copy the calibration
        if (m_MassLastPolyCalStep == null)
        {
          m_MassLastPolyCalStep = calibration.Clone();
        }
        else
        {
          m_MassLastPolyCalStep.CopyFrom(calibration);
        }
        m_MassNumberOfArrayConversionCalls = 0;
        m_MassYValueArrayIsInitialized = false;

        if (calibration.CoefficientCount <= 2)
        {
          throw new ArgumentException(
            Resources.CalibrationEquation_Exception);
        }

        // TLow in the Coefficients is << sqrt(tmin) >>
        // THigh in the Coefficients is << sqrt(tmax) >>
        // Re-extract the polynomial parameters and build the array of multipliers

        m_MassLastPolyT1 = calibration.GetCoefficient(0);
        m_MassLastPolyT2 = calibration.GetCoefficient(1);
        m_MassPolynomialIsLimited = m_MassLastPolyT1 > 0 && m_MassLastPolyT2 > m_MassLastPolyT1;

        int lastCoefficient = (int)calibration.CoefficientCount - 2;
        if (lastCoefficient > MaximumPolynomialTerms)
        {
          lastCoefficient = MaximumPolynomialTerms;
        }
        double[] coefficients = new double[lastCoefficient];
        for (int i = 0; i < lastCoefficient; ++i)
        {
          coefficients[i] = calibration.GetCoefficient(i + 2);
        }

        // The programmed calibration probably did not include all the polynomial terms. The
        // coefficients will be packed. However it's much better to use an array in which
        // the coefficients are in their correct locations for multiplying the Y-axis. The
        // misssing coefficients will be zero.
        long bitFlags = calibration.CoefficientUseFlags;
        m_MassLastExpandedPolyCoefficients = new double[MaximumPolynomialTerms];
        long bit = 1;
        long j = 0;
        for (int i = 0; i < MaximumPolynomialTerms && j < lastCoefficient; ++i)
        {
          if ((bitFlags & bit) > 0)
          {
            m_MassLastExpandedPolyCoefficients[i] = coefficients[j];
            ++j;
          }
          bit <<= 1;
        }
      }
    }
  }
}
