namespace Agilent.MassSpectrometry.DataAnalysis
{
	using System;

	/// <summary>
	/// <para>
	/// Manages a spectrum which is the distribution of intensities of the 
	/// component mass ions at a given period in time.  An expanded interface
	/// supporting inductively coupled plasma mass spectrometry (ICPMS) data.
	/// </para>
	/// <para>
	/// IcpMassSpectrum is a facade around ComponentDataPointList which supports
	/// storage of ICPMS data in format specific XY arrays.  The base XYData class
	/// keeps track of the signal as a memory array of XYDataPoint elements.  The 
	/// IcpMassSpectrum class uses ComponentDataPointList (a subclass of 
	/// XYDataPointList) to overlay ICPMS specific handling while maintaining 
	/// the base class's data storage infrastructure.
	/// </para>
	/// <para>
	/// There are several minutiae that cause the destinction between a plain
	/// MassSpectrum and our ComponentDataPointList to matter in the context of 
	/// the CEF.  We want to preserve the (subtle) differences to permit us to 
	/// eventually support ICPMS specific features that differ from classic MS.
	/// </para>
	/// <para>
	/// This class is a companion to the XML serialized version IIcpMassSpectrum 
	/// in the ChemDataObjects directory.
	/// </para>
	/// </summary>
	public class IcpMassSpectrum : MassSpectrum, IIcpMassSpectrum
	{
		/// <summary>
		/// Private member for keeping track of the version of serialized data on disk 
		/// that is being deserialized.
		/// </summary>
		private readonly int m_version;

		/// <summary>
		/// Constructor.
		/// </summary>
		public IcpMassSpectrum()
		{
			// Only the parameterless constructor installs the ICP-specific store; the copy
			// constructors rely on the base copy.
			Initialize();
		}
	
		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <exception cref="ArgumentNullException">Thrown when the source object for 
		/// the copy constructor is null.</exception>
		public IcpMassSpectrum(IcpMassSpectrum source) : base(source, false)
		{
			// Checked after the base constructor has already run with the source, so a null source
			// may fail inside the base first.
			if (source == null)
				throw new System.ArgumentNullException("The source object for the copy constructor is null.");
		}

		protected IcpMassSpectrum(IcpMassSpectrum source, bool asReadOnly) : base(source, asReadOnly)
		{
			if (source == null)
				throw new System.ArgumentNullException("The source object for the copy constructor is null.");
		}

		/// <summary>
		/// Helper function for initializing the spectrum.
		/// </summary>
		private void Initialize()
		{
			IcpFxArrayStore store = new IcpFxArrayStore();
			// The store needs a back reference to its owning spectrum.
			store.OuterObject = this;
			BaseXYStore = store;
			// Marks the spectrum changed so cached state from the previous store is not reused.
			MarkAsChanged();
		}

		/// <summary>
		/// <b>ClearResults</b> removes all <b>IResult</b> objects except peaks on 
		/// which attributes have been calculated.  In other words <i>Detected Peaks</i>
		/// remain in the spectrum, but any associcated <i>Isotope Clusters</i> are removed.
		/// </summary>
		/// <returns>True if the spectrum of result is changed by the operation.</returns>
		public override bool ClearResults()
		{
			bool changed = false;
			IResultList resultList = this.ResultList;
			if((resultList != null) && (resultList.Count > 0))
			{
				// start with the last element and iterate backwards to
				// preserve index integrity.  we cannot use peakList.AddRange
				// because it creates a copy, not an alias.
				for (int index = resultList.Count - 1; index >= 0; index--)
				{
					IPeakList peakList = resultList[index] as IPeakList;
					if (peakList != null)
					{
						// found a peak with attributes
						peakList.ClearValues(ResultAttribute.IntResultName);
					}
					else
					{
						resultList.RemoveAt(index);
						changed = true;
					}
				}
			}
			return changed;
		}

		/// <summary>
		/// Implementation of the cloning template method for the XYDataBase class.
		/// </summary>
		protected override XYDataBase VMakeClone()
		{
			return new IcpMassSpectrum(this);
		}

		/// <summary>
		/// <para>
		/// Clone an object to produce an IMassSpectrum that is independent of the original.
		/// </para>
		/// <para>
		/// The return type is CLSCompliant(false) because we are using the C# compiler's 
		/// <see cref="System.ICloneable"/> support which is not compliant.
		/// </para>
		/// </summary>
		[System.CLSCompliant(false)]
		public IIcpMassSpectrum Clone()
		{
			return VMakeClone() as IIcpMassSpectrum;
		}
	}
}
