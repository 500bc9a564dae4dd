/*
 * Holds a single long parameter stored under KeyPeakID, created by the default constructor and
 * read and written through the PeakID property. Cloning goes through the copy constructor, and
 * Validate records the base result in IsValid under a lock.
 */
using System;


namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// PeakID settings.
    /// </summary>
    [Serializable]
    public class PSetPeakID : ParameterSet, IPSetPeakID
    {
        readonly int m_version;
        /// <summary>
        /// Key for PeakID
        /// </summary>
        public static readonly string KeyPeakID = "PeakID";

        public PSetPeakID()
        {
            LongParameter peakIDparm = new LongParameter(0, 0);
            // Stored under the key that PeakID uses for every read and write.
            this.SetParameter(PSetPeakID.KeyPeakID, peakIDparm);
        }

        /// <summary>
        /// Leaves copying of the peak ID parameter to the base class.
        /// </summary>
        public PSetPeakID(PSetPeakID source)
            : base(source)
        {
            // base class has all the work to do
        }

        protected override IParameter MakeClone()
        {
            return new PSetPeakID(this);
        }

        public override bool Validate()
        {
            lock (this)
            {
                // Adds no check of its own and records the base result in IsValid.
                bool valid = base.Validate();
                IsValid = valid;
                return valid;
            }
        }

        //
        // Interface implmentations
        //

        public IPSetPeakID Clone()
        {
            return this.MakeClone() as IPSetPeakID;
        }

        public bool Equals(IPSetPeakID other)
        {
            return base.Equals(other);
        }

        //
        // Member Accessors
        //

        public long PeakID
        {
            get
            {
                // The as-cast yields null if the entry is missing or not an ILongParameter, and
                // reading Value then throws NullReferenceException.
                ILongParameter paramPeakID = this[KeyPeakID] as ILongParameter;
                return paramPeakID.Value;
            }
            set
            {
                ILongParameter paramPeakID = this[KeyPeakID] as ILongParameter;
                paramPeakID.Value = value;
            }
        }
    } // end class PSetPeakID
}
