/*
 * Holds the settings for a manual integration as a parameter set: a flag for testing bad baselines
 * and four numbers named as the X and Y of two baseline points. The constructor registers all five
 * parameters with their defaults. The explicit IPSetManualIntegration properties read and write
 * them through the set's indexer by key, so the values live only in the parameters. MakeClone
 * builds a new set from this one through the copy constructor.
 */
using System;
using System.Xml.Serialization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    [Serializable]
    public class PSetManualIntegration : ParameterSet, IPSetManualIntegration
    {
        public static readonly string KeyTestForBadBaselines = "TestForBadBaselines";
        public static readonly string KeyBaseline1X = "Baseline1X";
        public static readonly string KeyBaseline1Y = "Baseline1Y";
        public static readonly string KeyBaseline2X = "Baseline2X";
        public static readonly string KeyBaseline2Y = "Baseline2Y";

        private readonly int m_version = 0;

        public PSetManualIntegration()
        {
            // The flag is created with false, stored, read back, and then has both Value and
            // DefaultValue set to false on the stored instance.
            IParameter<bool> parameterTestForBadBaselines = new BoolParameter(false);
            SetParameter(KeyTestForBadBaselines, parameterTestForBadBaselines);
            parameterTestForBadBaselines = GetParameter(KeyTestForBadBaselines) as BoolParameter;
            parameterTestForBadBaselines.Value = false;
            parameterTestForBadBaselines.DefaultValue = false;

            // Each of the four coordinates starts at 0 and is shown fixed-width with 3 digits,
            // with the unit set to DataUnit.Minutes.
            IDoubleParameter parameterBaseline1X = new DoubleParameter(0, 0, DataValueType.Double, DataUnit.Minutes, DisplayPrecisionType.FixedWidth, 3);
            SetParameter(KeyBaseline1X, parameterBaseline1X);

            IDoubleParameter parameterBaseline1Y = new DoubleParameter(0, 0, DataValueType.Double, DataUnit.Minutes, DisplayPrecisionType.FixedWidth, 3);
            SetParameter(KeyBaseline1Y, parameterBaseline1Y);

            IDoubleParameter parameterBaseline2X = new DoubleParameter(0, 0, DataValueType.Double, DataUnit.Minutes, DisplayPrecisionType.FixedWidth, 3);
            SetParameter(KeyBaseline2X, parameterBaseline2X);

            IDoubleParameter parameterBaseline2Y = new DoubleParameter(0, 0, DataValueType.Double, DataUnit.Minutes, DisplayPrecisionType.FixedWidth, 3);
            SetParameter(KeyBaseline2Y, parameterBaseline2Y);
        }

        /// <summary>
        /// Copy constructor used by MakeClone; everything is carried over by the base constructor.
        /// </summary>
        public PSetManualIntegration(PSetManualIntegration source) : base(source) { }

        #region IPSetManualIntegration implementation
        /// <summary>
        /// Explicit interface implementations, reachable only through an IPSetManualIntegration
        /// reference. Each getter casts the parameter's Value to double. Each setter writes
        /// straight to the parameter, and this class adds no range check.
        /// </summary>
        double IPSetManualIntegration.Baseline1X
        {
            get
            {
                IDoubleParameter parameterBaseline1X = this[KeyBaseline1X] as IDoubleParameter;
                return (double) parameterBaseline1X.Value;
            }
            set
            {
                IDoubleParameter parameterBaseline1X = this[KeyBaseline1X] as IDoubleParameter;
                parameterBaseline1X.Value = value;
            }
        }

        double IPSetManualIntegration.Baseline1Y
        {
            get
            {
                IDoubleParameter parameterBaseline1Y = this[KeyBaseline1Y] as IDoubleParameter;
                return (double) parameterBaseline1Y.Value;
            }
            set
            {
                IDoubleParameter parameterBaseline1Y = this[KeyBaseline1Y] as IDoubleParameter;
                parameterBaseline1Y.Value = value;
            }
        }

        double IPSetManualIntegration.Baseline2X
        {
            get
            {
                IDoubleParameter parameterBaseline2X = this[KeyBaseline2X] as IDoubleParameter;
                return (double) parameterBaseline2X.Value;
            }
            set
            {
                IDoubleParameter parameterBaseline2X = this[KeyBaseline2X] as IDoubleParameter;
                parameterBaseline2X.Value = value;
            }
        }

        double IPSetManualIntegration.Baseline2Y
        {
            get
            {
                IDoubleParameter parameterBaseline2Y = this[KeyBaseline2Y] as IDoubleParameter;
                return (double) parameterBaseline2Y.Value;
            }
            set
            {
                IDoubleParameter parameterBaseline2Y = this[KeyBaseline2Y] as IDoubleParameter;
                parameterBaseline2Y.Value = value;
            }
        }

        /// <summary>
        /// Same pattern for the bad-baseline flag, looked up as IBoolParameter and cast to bool on
        /// read.
        /// </summary>
        bool IPSetManualIntegration.TestForBadBaselines
        {
            get
            {
                IBoolParameter parameterTestForBadBaselines = this[KeyTestForBadBaselines] as IBoolParameter;
                return (bool) parameterTestForBadBaselines.Value;
            }
            set
            {
                IBoolParameter parameterTestForBadBaselines = this[KeyTestForBadBaselines] as IBoolParameter;
                parameterTestForBadBaselines.Value = value;
            }
        }
        #endregion

        protected override IParameter MakeClone()
        {
            return new PSetManualIntegration(this);
        }     
    }
}
