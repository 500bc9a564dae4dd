/*
 * Holds a mass and a retention time as two keyed double parameters. The constructor registers each
 * one with limits and a two-digit fixed display, and the Mass and RT properties read and write
 * them through the indexer. Cloning goes through MakeClone into the copy constructor, which relies
 * on the base to copy the parameters and then applies the reportable flags again.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Concrete implementation of the PSetMassRT paramter set.
    /// </summary>
    [Serializable]
    public class PSetMassRT : ParameterSet, IPSetMassRT
    {
        #region Fields

        private readonly int m_version;

        #endregion

        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public PSetMassRT ()
            : base()
        {
            // Both variables are reused for the two entries, and each parameter is read back after
            // SetParameter so that its limits and display name are applied to the stored instance.
            DoubleParameter dblParam;
            DoubleParameterLimit dblLimit;

            // Mass
            dblParam = new DoubleParameter( ( double )0, ( double )0, DataValueType.Unspecified, DataUnit.Unspecified, DisplayPrecisionType.FixedDigits, 2 );
            SetParameter( KeyMass, dblParam );
            dblParam = GetParameter( KeyMass ) as DoubleParameter;
            dblParam.ConversionSupport = ConversionSupport.None;
            // Mass must be above 0 and at most 9999: for example 0.5 and 9999 fall inside the
            // limit, while 0 and 9999.01 fall outside it.
            dblLimit = new DoubleParameterLimit( ( double )0, ( double )9999, LimitType.Exclusive, LimitType.Inclusive );
            dblParam.SetLimits( dblLimit );
            dblParam.DisplayName = Resources.PSetMassRT_Mass;

            // RT
            dblParam = new DoubleParameter( ( double )0, ( double )0, DataValueType.Unspecified, DataUnit.Unspecified, DisplayPrecisionType.FixedDigits, 2 );
            SetParameter( KeyRT, dblParam );
            dblParam = GetParameter( KeyRT ) as DoubleParameter;
            dblParam.ConversionSupport = ConversionSupport.None;
            // RT uses the same pattern with an inclusive upper bound of 999, so 999 falls inside
            // the limit and 1000 does not.
            dblLimit = new DoubleParameterLimit( ( double )0, ( double )999, LimitType.Exclusive, LimitType.Inclusive );
            dblParam.SetLimits( dblLimit );
            dblParam.DisplayName = Resources.PSetMassRT_RT;

            // Runs last because it indexes both keys, and these exist only after the two
            // SetParameter calls above.
            UpdateReportableFlags();
        }

        /// <summary>
        /// Constructory
        /// </summary>
        public PSetMassRT( PSetMassRT source )
            : base( source )
        {
            UpdateReportableFlags();
        }

        #endregion

        /// <summary>
        /// Mass
        /// </summary>
        public double Mass
        {
            get
            {
                IDoubleParameter p = this[KeyMass] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[KeyMass] as IDoubleParameter;
                p.Value = value;
            }
        }

        /// <summary>
        /// RT
        /// </summary>
        public double RT
        {
            get
            {
                IDoubleParameter p = this[KeyRT] as IDoubleParameter;
                return p.Value;
            }
            set
            {
                IDoubleParameter p = this[KeyRT] as IDoubleParameter;
                p.Value = value;
            }
        }

        #region Implement Interface(s) and ParameterSet Overrides

        /// <summary>
        /// Performs a deep copy of this instance.
        /// </summary>
        /// <returns>A clone of this instance.</returns>
        protected override IParameter MakeClone()
        {
            return new PSetMassRT( this );
        }

        /// <summary>
        /// Validates the parameters
        /// </summary>
        public override bool Validate()
        {
            lock ( this )
            {
                // Adds no checks of its own, and the lock keeps concurrent Validate calls on one
                // instance from interleaving their writes to IsValid.
                bool tIsValid = base.Validate();
                IsValid = tIsValid;
                return tIsValid;
            }
        }

        private void UpdateReportableFlags()
        {
            // Child Types
            this[KeyMass].IsReportable = true;
            this[KeyRT].IsReportable = true;
        }

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns>A new object of this type which has a deep equal to this instance</returns>
        public IPSetMassRT Clone()
        {
            return MakeClone() as IPSetMassRT;
        }

        /// <summary>
        /// Equals
        /// </summary>
        /// <param name="other"> The object to test for equality</param>
        /// <returns>True if the other object equals this.</returns>
        public bool Equals( IPSetMassRT other )
        {
            // Delegates to the IParameterSet comparison, and a null argument is passed on as null.
            return Equals( other as IParameterSet );
        }

        #endregion
        #region Fields
        /// <summary>Mass</summary>
        public static readonly string KeyMass = "Mass";
        /// <summary>RT</summary>
        public static readonly string KeyRT = "RT";
        #endregion
    }
}
