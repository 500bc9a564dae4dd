namespace Agilent.MassSpectrometry.DataAnalysis
{
	using System;
	using System.Collections.Generic;
	using System.Xml.Serialization;
    using System.Runtime.Serialization;

    /// <summary>
    /// <para>
    /// The algorithm info class holds the names of the algorithms and the 
    /// named parameter sets used, if any, when the algorithm ran.  It is 
    /// created by a client after running the algorithm and influences how 
    /// an Analysis is displayed on the analysis browser.
    /// </para> 
    /// <para>
    /// To identify a common algorithm you only need to specify an algorithm
    /// name and version number.  The algorithm.variationName may be null, 
    /// which signals a generic implementation of the algorithm for name.  
    /// Masshunter Quant and Envipat leave the variationName null.  
    /// They are used in MFE.
    /// </para>
    /// <note type="note">
    /// Note: The implementations of this interface are companions to a 
    /// serializable class in the ChemDataObjects directory that is compliant 
    /// with the XML serializer. If to make any changes to the members defined 
    /// here please rebuild the serialized version in ChemDataObjects.
    /// </note>
    /// </summary>
	[Serializable]
	public class AlgorithmInfo : IAlgorithmInfo, ICloneable
	{
		string m_Name;
		string m_VariationName;
		string m_Version;
		string m_Author;
        
        /// <summary>
        /// For XmlSerialization see AlgorithmInfoTypes.cs
        /// </summary>
		List<IParameterSet> m_PsetsList;
        /// <summary>
        /// Version 2 added m_spectrumExtractDetails, marked optional so streams written before it
        /// still load.
        /// </summary>
        readonly int m_version = 2;
        [OptionalField (VersionAdded = 2)]
		SpectrumExtractDetails m_spectrumExtractDetails;

		public AlgorithmInfo(string name, string variationName, string version, string author, List<IParameterSet> pSets)
		{
			m_Name = name; 
			m_VariationName = variationName;
			m_Version = version;
			m_Author = author;
			// Stores the caller's list itself, not a copy, so later changes to that list show up
			// here.
			m_PsetsList = pSets;
			// Without extract details the value defaults to None.
			m_spectrumExtractDetails = SpectrumExtractDetails.None;
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		public AlgorithmInfo(AlgorithmInfo source)
		{
			m_Name = source.m_Name; 
			m_Author = source.m_Author; 
			m_VariationName = source.m_VariationName; 
			m_Version = source.m_Version;
			// A null source list stays null; otherwise each set is cloned through IParameter, so
			// every entry must implement IParameter.
			if(source.m_PsetsList != null)
			{
				m_PsetsList = new List<IParameterSet>();
				for(int i=0; i< source.m_PsetsList.Count; i++)
					m_PsetsList.Add(((IParameter)(source.m_PsetsList[i])).Clone() as IParameterSet);
			}
			m_spectrumExtractDetails = source.m_spectrumExtractDetails;
		}

		public AlgorithmInfo(string name, string variationName, string version, string author, 
			List<IParameterSet> pSets, SpectrumExtractDetails specExtractDetails)
		{
			m_Name = name; 
			m_VariationName = variationName;
			m_Version = version;
			m_Author = author;
			m_PsetsList = pSets;
			m_spectrumExtractDetails = specExtractDetails;
		}

        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
            // Set before data is read, so a stream without this field leaves it None instead of
            // the enum's zero value.
            m_spectrumExtractDetails = SpectrumExtractDetails.None;
        }

		#region IAlgorithmInfo interface
		string IAlgorithmInfo.Author { get { return m_Author; } }
		string IAlgorithmInfo.Name { get { return m_Name; } }
		List<IParameterSet> IAlgorithmInfo.ParameterSets { get { return m_PsetsList; } }
		string IAlgorithmInfo.VariationName { get { return m_VariationName; } }
		string IAlgorithmInfo.Version { get { return m_Version; } }
		SpectrumExtractDetails IAlgorithmInfo.SpectrumDetails { get { return m_spectrumExtractDetails; } }
		IAlgorithmInfo IAlgorithmInfo.Clone() { return new AlgorithmInfo(this); }
		#endregion

		#region ICloneable Members

		/// <summary>
		/// Returns a copy of this IAlgorithmInfo object.
		/// </summary>
		object ICloneable.Clone()
		{
			return new AlgorithmInfo(this);
		}

		#endregion
	}
}
