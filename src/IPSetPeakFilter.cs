namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// IPSetPeakFilter encapsulates the common parameters for several peak filter
    /// algorithms.  It gives the caller access to the parameters currently in the
    /// parameter set.
    /// </summary>
    public interface IPSetPeakFilter : IParameterSet
    {
        /// <summary>
        /// Gets or sets the peak filter type for this parameter set.
        /// </summary>
        /// <remarks>
        /// The peak filter type determines the type of filter applied to the peaks within
        /// the algorithm(s) which consume this parameter set.  For a more complete
        /// discussion of filtering see the description of this class.
        /// </remarks>
        PeakFilterType PeakFilter { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of peaks to report in an integrated result.
        /// </summary>
        /// <remarks>
        /// The algorithms which consume this parameter set need access to this value to
        /// ensure that no more than the specified number of peaks are reported in any given
        /// integrated result.
        /// </remarks>
        long MaximumPeakCount{get;set;}

        /// <summary>
        /// Gets or sets the value for the baseline.
        /// </summary>
        /// <remarks>
        /// Algorithms and user interfaces need access to this parameter value in order to
        /// specify or use a baseline or display value for peaks. 
        /// </remarks>
        double DisplayThreshold{get;set;}

        /// <summary>
        /// Gets or sets the value for the signal to noise threshold.
        /// </summary>
        double SignalToNoiseThreshold {get;set;}

        /// <summary>
        /// Gets or sets the absolute area threshold.
        /// </summary>
        /// <remarks>
        /// Algorithms and user interfaces need access to this parameter value in order to
        /// specify or use an absolute area value for peaks. 
        /// </remarks>
        double PeakAreaAbsThreshold{get;set;}
        
        /// <summary>
        /// Gets or sets the percent area threshold.
        /// </summary>
        /// <remarks>
        /// Percent area threshold is the ratio of peak area to the base peak area and expressed as a percentage.
        /// Algorithms and user interfaces need access to this parameter value in order to
        /// specify or use a threshold. 
        /// </remarks>
        double PeakAreaPctThreshold{get;set;}

        /// <summary>
        /// Gets or sets the absolute height threshold.
        /// </summary>
        /// <remarks>
        /// Algorithms and user interfaces need access to this parameter value in order to
        /// specify or use an absolute height value for peaks. 
        /// </remarks>
        double PeakHeightAbsThreshold{get;set;}

        /// <summary>
        /// Gets or sets the percent height threshold.
        /// </summary>
        /// <remarks>
        /// Percent height is the ratio of peak height to the base peak height and expressed as a percentage. 
        /// Algorithms and user interfaces need access to this parameter value in order to
        /// specify or use a percent threshold. 
        /// </remarks>
        double PeakHeightPctThreshold{get;set;}
        /// <summary>
        /// Gets or sets the number of peaks to sum together for each entry in the interim summation list.
        /// </summary>
        /// <remarks>
        /// In order to determine peak value entries consumers of this parameter set need to know the number
        /// of peaks to sum when determining the bin size between entries in the list.  This property allows
        /// callers to get and set that value.
        /// </remarks>
        long InterimSumObjectCount { get; set; }

        /// <summary>
        /// This turns formula annotation of fragment peaks on or off. Implementations may add the
        /// underlying parameter on first use.
        /// </summary>
        bool PerformFragmentAnnotation { get; set; }

        /// <summary>
        /// This turns formula annotation of peaks that are not fragments on or off. Implementations
        /// may add the underlying parameter on first use.
        /// </summary>
        bool PerformFormulaAnnotationForNonFragments { get; set; }

        /// <summary>
        /// Gets or sets whether the height filters apply rather than the area filters.
        /// </summary>
        bool FilterOnHeight { get; set; }

        /// <summary>
        /// Returns true if the given filter type is enabled.
        /// </summary>
        bool FilterTypeIsEnabled(PeakFilterType filterType);

        /// <summary>
        /// Gets or sets whether height filters are allowed.
        /// </summary>
        bool AllowHeightFilters { get; set; }

        /// <summary>
        /// Gets or sets whether area filters are allowed.
        /// </summary>
        bool AllowAreaFilters { get; set; }

        /// <summary>
        /// Returns an independent copy of this parameter set.
        /// </summary>
        new IPSetPeakFilter Clone();

        /// <summary>
        /// Determines whether the given peak filter equals this one.
        /// </summary>
        bool Equals(IPSetPeakFilter other);
    }
}
