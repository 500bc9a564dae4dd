/*
 * Holds the settings used to normalize Y values: a scale factor, a mode, an optional X range, a Y
 * offset and a Y maximum. A new instance starts with a scale of 1, the mode's zero value, no
 * range, and a zero offset and maximum. The copy constructor and both Clone methods store their
 * own clone of the X range, so a copy does not hold the source's range reference.
 */
using System;
using Agilent.MassSpectrometry.DataAnalysis;
namespace Agilent.MassSpectrometry.DataAnalysis
{

	/////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Holds the information used to do normalization.
	/// </summary>

	[Serializable]
	public class NormalizationInfo:INormalizationInfo
	{
		#region public methods
		public NormalizationInfo()
		{
			m_scaleFactor = 1; 
			m_normalizationMode = 0; 
			m_xNormlizationRange = null; 
			m_yOffset = 0;
            m_yMax = 0;
		}
		
		/// <summary>
		/// Copy constructor.
		/// </summary>
		public NormalizationInfo(NormalizationInfo Info)
		{
			
			// A null source yields the same defaults as the parameterless constructor instead of
			// throwing.
			if(Info != null)
			{
				m_scaleFactor = Info.m_scaleFactor; 
				m_normalizationMode = Info.m_normalizationMode; 
				if(Info.m_xNormlizationRange != null)
				{
					// Stores the result of the source range's Clone rather than its reference; a
					// null range stays null.
					m_xNormlizationRange = Info.m_xNormlizationRange.Clone(); 
				}
				else
				{
					m_xNormlizationRange = null; 
				}
				m_yOffset = Info.m_yOffset; 
                m_yMax = Info.m_yMax;
			
			}
			else
			{
				m_scaleFactor = 1; 
				m_normalizationMode = 0; 
				m_xNormlizationRange = null; 
				m_yOffset = 0; 
                m_yMax = 0;

			}
		}
		#endregion


		#region public properties

		/// <summary>
		/// Scale factor used to adjust Y-axis values.
		/// </summary>
		public double ScaleFactor
		{
			get
			{ 
				return m_scaleFactor; 
			}
			set
			{ 
				lock(m_myLock)
				{
                    m_scaleFactor = value;
				} 
			}
		}

		/// <summary>
		/// Normalizataion mode.
		/// </summary>
		public NormalizationModes NormalizationMode
		{
			get
			{
				return m_normalizationMode;
			} 
			set
			{ 
				lock(m_myLock)
				{ 
                    m_normalizationMode = value;
				} 
			}
		}

		/// <summary>
		/// Range to consider for normalization.
		/// </summary>
		public IRange XNormalizationRange
		{
			get
			{ 
				return m_xNormlizationRange; 
			} 
			set
			{ 
				lock(m_myLock)
				{
					// The setter stores a clone of the given range, while the getter returns the
					// stored instance itself without cloning.
					if(value != null)
					{
						m_xNormlizationRange = value.Clone(); 
					}
					else
					{
						m_xNormlizationRange = null; 
					}
				} 
			}
		}

		/// <summary>
		/// Y-Offset used to normalization.
		/// </summary>
		public double YOffset
		{
			get
			{ 
				return m_yOffset; 
			}
			set
			{ 
                m_yOffset= value; 
			}
		}
        /// <summary>
        /// Max Intensity used for normalization
        /// </summary>
        public double YMax
        {
            get
            {
                return m_yMax;
            }
            set
            {
                m_yMax = value;
            }
        }
		/// <summary>
		/// Copy member function
		/// </summary>
		/// <returns></returns>
        public INormalizationInfo Clone()
		{
			return MakeClone(); 
		}

		#region ICloneable Members

		/// <summary>
		/// The untyped ICloneable form returns the same kind of copy as the typed Clone, built
		/// through the copy constructor.
		/// </summary>
		object System.ICloneable.Clone()
		{
			return MakeClone();
		}

		#endregion

		#endregion
		private NormalizationInfo MakeClone()
		{
            NormalizationInfo normalizationInfo = new NormalizationInfo(this);
			return normalizationInfo; 
		}
		#region private
		private readonly int m_version; 
		private double m_scaleFactor; 
		private NormalizationModes m_normalizationMode; 
		private IRange m_xNormlizationRange; 
		private double m_yOffset;
        private double m_yMax; 

        /// <summary>
        /// Per-instance lock taken by the ScaleFactor, NormalizationMode and XNormalizationRange
        /// setters.
        /// </summary>
        private object m_myLock = new Object();
		#endregion

	}

}
