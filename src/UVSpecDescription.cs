#region Using directives

using System;

#endregion

namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// Description that is the common to UV spectra.
	/// </summary>
	[Serializable]
	public class UVSpecDescription : SpecDescription, IUVSpecDescription
	{
		#region Private members

		/// <summary>
		/// Version of this class.
		/// </summary>
		readonly int m_version;

		#endregion

		#region Constructors

		/// <summary>
		/// Construct a new UV spec event description.
		/// </summary>
		public UVSpecDescription()
		{
			// A new description starts marked as changed, so it must be made consistent before its
			// properties are relied on.
			MarkAsChanged();
		}

		/// <summary>
		/// Create a UVSpecDescription by copying an existing one.
		/// </summary>
		/// <param name="source">Source UV spec description.</param>
		public UVSpecDescription(IUVSpecDescription source) :  base(source)
		{
            if (source == null)
            {
                throw new ArgumentNullException("The source object for the copy constructor is null.");

            }
            // Call the copying method
            CopyFrom(source);

			// Mark this as having been changed since the copying don't count
			MarkAsChanged();

		}


		/// <summary>
		/// Copy from an existing object to the current object.
		/// </summary>
		/// <param name="source">Source object to be copied.</param>
		private void CopyFrom(IDescription source)
		{
		}

		#endregion


		#region Public Methods

        /// <summary>
        /// Clone the object.
        /// </summary>
        /// <returns>A new object that is a copy of this object.</returns>
        public new IUVSpecDescription Clone()
        {
            return MakeClone() as IUVSpecDescription;
        }

        //*********************************
        // MakeClone
        //*********************************
        protected override DataDescription MakeClone()
        {
            lock (m_myLock)
            {
                UVSpecDescription newObj;

                // The copy constructor marks the clone as changed, just as construction does.
                newObj = new UVSpecDescription(this);
                return newObj;
            }
        }

        #endregion
    }
}
