// Stands in for the lightweight peak of the outside raw-data access library.
using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Attribute values of a lightweight peak, with a record of which ones are set.
    /// </summary>
    [Serializable]
    public abstract class LwPeak
    {
        private readonly Dictionary<LwPeakAttribute, object> m_values;

        /// <summary>
        /// Creates a peak with no attribute set.
        /// </summary>
        protected LwPeak()
        {
            m_values = new Dictionary<LwPeakAttribute, object>();
        }

        /// <summary>
        /// Copies the attribute values of the source.
        /// </summary>
        protected LwPeak(LwPeak source)
        {
            m_values = new Dictionary<LwPeakAttribute, object>(source.m_values);
        }

        /// <summary>
        /// True when the attribute has been set.
        /// </summary>
        public bool HasValue(LwPeakAttribute attribute)
        {
            return m_values.ContainsKey(attribute);
        }

        /// <summary>
        /// The value of the attribute, or null when it is not set.
        /// </summary>
        internal object Value(LwPeakAttribute attribute)
        {
            object value;
            m_values.TryGetValue(attribute, out value);
            return value;
        }

        /// <summary>
        /// The value of the attribute, or the type's default when it is not set.
        /// </summary>
        protected T Get<T>(LwPeakAttribute attribute)
        {
            object value;
            return m_values.TryGetValue(attribute, out value) ? (T)value : default(T);
        }

        /// <summary>
        /// Sets the attribute.
        /// </summary>
        protected void Set(LwPeakAttribute attribute, object value)
        {
            m_values[attribute] = value;
        }

        /// <summary>Y at the apex.</summary>
        public double ApexY
        {
            get { return Get<double>(LwPeakAttribute.ApexY); }
            set { Set(LwPeakAttribute.ApexY, value); }
        }

        /// <summary>Height of the peak.</summary>
        public double Height
        {
            get { return Get<double>(LwPeakAttribute.Height); }
            set { Set(LwPeakAttribute.Height, value); }
        }

        /// <summary>X at the center.</summary>
        public double CenterX
        {
            get { return Get<double>(LwPeakAttribute.CenterX); }
            set { Set(LwPeakAttribute.CenterX, value); }
        }

        /// <summary>Index of the first point.</summary>
        public int StartIndex
        {
            get { return Get<int>(LwPeakAttribute.StartIndex); }
            set { Set(LwPeakAttribute.StartIndex, value); }
        }

        /// <summary>Index of the last point.</summary>
        public int EndIndex
        {
            get { return Get<int>(LwPeakAttribute.EndIndex); }
            set { Set(LwPeakAttribute.EndIndex, value); }
        }

        /// <summary>Warnings about the peak.</summary>
        public LwPeakWarning Warning
        {
            get { return Get<LwPeakWarning>(LwPeakAttribute.Warning); }
            set { Set(LwPeakAttribute.Warning, value); }
        }
    }
}
