using System;


namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Holds strings that are generically defined by a set of keys (strings) and values (strings).
    /// </summary>
    [Serializable]
    public class PSetDynamicStrings : ParameterSet, IPSetDynamicStrings
    {
        /// <summary>
        /// m_version is never assigned in this class.
        /// </summary>
        readonly int m_version;
        public PSetDynamicStrings()
        {
            // all work is done by parameter set class.
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source">Source parameter set.</param>
        public PSetDynamicStrings(PSetDynamicStrings source)
            : base(source)
        {
            // base class has all the work to do.
        }


        //
        // IParameter Interface Class functions
        //

        /// <summary>
        /// Make a clone of this class.
        /// </summary>
        /// <returns>The clone.</returns>
        protected override IParameter MakeClone()
        {
            return new PSetDynamicStrings(this);
        }

        /// <summary>
        /// Determine whether value settings are valid.
        /// </summary>
        /// <returns>True is value setting are valid. False if not valid.</returns>
        public override bool Validate()
        {
            lock (this)
            {
                bool valid = base.Validate();
                IsValid = valid;
                return valid;
            }
        }

        /// <summary>
        /// Create a new string parameter for adding values to this collection.
        /// </summary>
        /// <param name="internalID">internalID</param>
        /// <returns>The parameter.</returns>
        protected override IParameter NewParameterForID(string internalID)
        {
            // Every key that is not known yet becomes a string parameter that is not reportable.
            // Its usage key is the requested id.
            IParameter internalParm = null;
            internalParm = new StringParameter();
            internalParm.UsageKey = internalID;
            // restrict to false for now.
            internalParm.IsReportable = false;
            return internalParm;
        }

        //
        // ICloneable Interface functions
        //
        public IPSetDynamicStrings Clone()
        {
            return this.MakeClone() as IPSetDynamicStrings;
        }

        //
        // IEquatable<T> functions
        //

        public bool Equals(IPSetDynamicStrings other)
        {
            // The cast picks the parameter-set overload of Equals, so the comparison covers all
            // the dynamic entries.
            return base.Equals((IParameterSet)other);
        }
    } // end class PSetDynamicstrings
}
