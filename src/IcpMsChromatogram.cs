namespace Agilent.MassSpectrometry.DataAnalysis
{
	using System;

	/// <summary>
	/// <para>
	/// Manages a chromatogram which is the distribution of intensities of component
	/// mass ions at different times.  A generic interface for dealing with 
	/// ICPMS parameters.
	/// </para>
	/// <para>
	/// IIcpMsChromatogram is a facade around ComponentDataPointList which supports
	/// storage of ICPMS data in format specific XY arrays.  The base XYData class
	/// keeps track of the signal as a memory array of XYDataPoint elements.  The 
	/// IIcpMsChromatogram class uses ComponentDataPointList (a subclass of 
	/// XYDataPointList) to overlay ICPMS specific handling while maintaining 
	/// the base class's data storage infrastructure.
	/// </para>
	/// <para>
	/// There are several minutiae that cause the destinction between a plain
	/// MSChromatogram and our ComponentDataPointList to matter in the context of 
	/// the CEF.  We want to preserve the (subtle) differences to permit us to 
	/// eventually support ICPMS specific features that differ from classic MS.
	/// </para>
	/// <para>
	/// This class is a companion to the XML serialized version IIcpMsChromatogram 
	/// in the ChemDataObjects directory.
	/// </para>
	/// </summary>
	public class IcpMsChromatogram : MSChromatogram
	{
		/// <summary>
		/// Private member for keeping track of the version of serialized data on disk 
		/// that is being deserialized.
		/// </summary>
		private readonly int m_version;

		/// <summary>
		/// Constructor.
		/// </summary>
		public IcpMsChromatogram()
		{
			Initialize();
		}
	
		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <exception cref="ArgumentNullException">Thrown when the source object for 
		/// the copy constructor is null.</exception>
		public IcpMsChromatogram(IcpMsChromatogram source) : base(source, false)
		{
			// The base constructor sees the source before this check, so a null source may throw
			// there first.
			if (source == null)
				throw new System.ArgumentNullException("The source object for the copy constructor is null.");
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <exception cref="ArgumentNullException">Thrown when the source object for 
		/// the copy constructor is null.</exception>
		protected IcpMsChromatogram(IcpMsChromatogram source, bool asReadOnly) : base(source, asReadOnly)
		{
			if (source == null)
				throw new System.ArgumentNullException("The source object for the copy constructor is null.");
		}

		/// <summary>
		/// Private helper method for initializing the class.
		/// </summary>
		private void Initialize()
		{
			IcpFxArrayStore store = new IcpFxArrayStore();
			// The store needs a back reference to its owning chromatogram.
			store.OuterObject = this;
			BaseXYStore = store;
			// Marks the chromatogram changed so views built on the previous store are refreshed.
			MarkAsChanged();
		}

		/// <summary>
		/// Implementation of the cloning template method for the XYDataBase class.
		/// </summary>
		protected override XYDataBase VMakeClone()
		{
			return new IcpMsChromatogram(this);
		}

		/// <summary>
		/// <para>
		/// Clone an object to produce an IIcpMsChromatogram that is independent of the original.
		/// </para>
		/// </summary>
		new public IcpMsChromatogram Clone()
		{
			// Hides the base Clone; calling Clone through a base-type reference does not reach
			// this method.
			return VMakeClone() as IcpMsChromatogram;
		}
	}
}
