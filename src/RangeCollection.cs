using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A list of ranges with the units and display precision they share.
    /// </summary>
    [Serializable]
    public class RangeCollection : CoreList<IRange>, IRangeCollection, IConvertibleValueContainer
    {
        private UnitsAndPrecision m_unitsAndPrecision;

        /// <summary>
        /// Creates an empty collection.
        /// </summary>
        public RangeCollection()
        {
            m_unitsAndPrecision = new UnitsAndPrecision();
        }

        /// <summary>
        /// Copies the source collection and each of its ranges.
        /// </summary>
        public RangeCollection(RangeCollection source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            m_unitsAndPrecision = new UnitsAndPrecision(source.m_unitsAndPrecision);
            foreach (IRange range in source)
            {
                Add(range == null ? null : range.Clone());
            }
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        protected RangeCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_unitsAndPrecision = (UnitsAndPrecision)info.GetValue("RangeCollection+m_unitsAndPrecision", typeof(UnitsAndPrecision));
        }

        /// <summary>
        /// Writes the units and precision after the ranges.
        /// </summary>
        protected override void VGetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.VGetObjectData(info, context);
            info.AddValue("RangeCollection+m_unitsAndPrecision", m_unitsAndPrecision);
        }

        /// <summary>
        /// Returns a copy of the collection and its ranges.
        /// </summary>
        protected override object VMakeClone()
        {
            return new RangeCollection(this);
        }

        /// <summary>
        /// Returns a copy of the collection and its ranges.
        /// </summary>
        public new RangeCollection Clone()
        {
            return new RangeCollection(this);
        }

        /// <summary>
        /// The units and precision shared by the ranges.
        /// </summary>
        public IUnitsAndPrecision UnitsAndPrecision
        {
            get { return m_unitsAndPrecision; }
        }

        /// <summary>
        /// Gets or sets the kind of value.
        /// </summary>
        public DataValueType DataValueType
        {
            get { return m_unitsAndPrecision.DataValueType; }
            set
            {
                m_unitsAndPrecision.DataValueType = value;
                MarkAsChanged();
            }
        }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        public DataUnit DataUnit
        {
            get { return m_unitsAndPrecision.DataUnit; }
            set
            {
                m_unitsAndPrecision.DataUnit = value;
                MarkAsChanged();
            }
        }

        /// <summary>
        /// Gets or sets how the values are displayed.
        /// </summary>
        public DisplayPrecisionType PrecisionType
        {
            get { return m_unitsAndPrecision.PrecisionType; }
            set
            {
                m_unitsAndPrecision.PrecisionType = value;
                MarkAsChanged();
            }
        }

        /// <summary>
        /// Gets or sets the number of digits displayed.
        /// </summary>
        public long PrecisionDigits
        {
            get { return m_unitsAndPrecision.PrecisionDigits; }
            set
            {
                m_unitsAndPrecision.PrecisionDigits = value;
                MarkAsChanged();
            }
        }

        /// <summary>
        /// Copies the unit and precision settings of the source.
        /// </summary>
        public void CopyFrom(IUnitsAndPrecision source)
        {
            m_unitsAndPrecision.CopyFrom(source);
            MarkAsChanged();
        }

        /// <summary>
        /// Sets the units and precision of the collection.
        /// </summary>
        public void InitializeUnitsAndPrecision(DataUnit dataUnit, DataValueType dataValueType,
            DisplayPrecisionType precisionType, long precisionDigits)
        {
            m_unitsAndPrecision.DataUnit = dataUnit;
            m_unitsAndPrecision.DataValueType = dataValueType;
            m_unitsAndPrecision.PrecisionType = precisionType;
            m_unitsAndPrecision.PrecisionDigits = precisionDigits;
            MarkAsChanged();
        }

        /// <summary>
        /// True when the collection holds no range with values.
        /// </summary>
        public bool IsEmpty()
        {
            foreach (IRange range in this)
            {
                if (range != null && !range.IsEmpty())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Removes all ranges.
        /// </summary>
        public void SetEmpty()
        {
            Clear();
        }

        /// <summary>
        /// Sorts the ranges by their start.
        /// </summary>
        public void Sort(SortDirection direction)
        {
            List<IRange> ranges = new List<IRange>(this);
            ranges.Sort(delegate(IRange a, IRange b) { return a.Start.CompareTo(b.Start); });
            if (direction == SortDirection.Descending)
            {
                ranges.Reverse();
            }
            for (int i = 0; i < ranges.Count; i++)
            {
                this[i] = ranges[i];
            }
        }

        /// <summary>
        /// Text of the first ranges, followed by "..." when there are more.
        /// </summary>
        public string ValueString(int numberShown, bool withUnits)
        {
            StringBuilder text = new StringBuilder();
            int shown = 0;
            foreach (IRange range in this)
            {
                if (range == null || range.IsEmpty())
                {
                    continue;
                }
                if (shown == numberShown)
                {
                    text.Append(", ...");
                    break;
                }
                if (shown > 0)
                {
                    text.Append(", ");
                }
                int digits;
                text.Append(range.ValueString(false, out digits));
                shown++;
            }
            if (withUnits && shown > 0)
            {
                text.Append(" ");
                text.Append(BaseUtilities.GetEnumString(DataUnit, DataValueType, StringType.Abbreviated));
            }
            return text.ToString();
        }

        /// <summary>
        /// Writes the units, precision and each range with values as elements.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString("DataUnit", DataUnit.ToString());
            writer.WriteElementString("DataValueType", DataValueType.ToString());
            writer.WriteElementString("PrecisionType", PrecisionType.ToString());
            writer.WriteElementString("PrecisionDigits", PrecisionDigits.ToString(CultureInfo.InvariantCulture));
            foreach (IRange range in this)
            {
                if (range != null && !range.IsEmpty())
                {
                    writer.WriteStartElement("Range");
                    range.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Converts the ranges to the unit the units set gives for their kind of value.
        /// </summary>
        public bool ConvertUnits(IPSetUnits units, IUnitsConverter converter)
        {
            if (units == null || converter == null)
            {
                throw new ArgumentNullException();
            }
            DataUnit newUnit = units.GetUnits(DataValueType);
            if (newUnit == DataUnit.Unspecified || newUnit == DataUnit)
            {
                return false;
            }
            ConvertUnits(DataUnit, newUnit, converter);
            return true;
        }

        /// <summary>
        /// Converts the ranges from currentUnit to newUnit, whatever kind of value they hold.
        /// </summary>
        internal void ConvertUnits(DataUnit currentUnit, DataUnit newUnit, IUnitsConverter converter)
        {
            foreach (IRange range in this)
            {
                if (range != null)
                {
                    converter.Convert(currentUnit, newUnit, range);
                    range.DataUnit = newUnit;
                }
            }
            DataUnit = newUnit;
            UpdatePrecision();
        }

        /// <summary>
        /// Takes the precision of the collection and its ranges from the precision library.
        /// </summary>
        public bool UpdatePrecision()
        {
            bool changed = UpdatePrecision(m_unitsAndPrecision);
            foreach (IRange range in this)
            {
                if (range != null)
                {
                    changed |= UpdatePrecision(range);
                }
            }
            if (changed)
            {
                MarkAsChanged();
            }
            return changed;
        }

        private static bool UpdatePrecision(IUnitsAndPrecision target)
        {
            IPrecisionInfo info = PrecisionLibrary.GetPrecision(target.DataValueType, target.DataUnit);
            if (info == null || (info.PrecisionType == target.PrecisionType && info.Digits == target.PrecisionDigits))
            {
                return false;
            }
            target.PrecisionType = info.PrecisionType;
            target.PrecisionDigits = info.Digits;
            return true;
        }

        /// <summary>
        /// True for a collection with the same units and equal ranges in the same order.
        /// </summary>
        public override bool Equals(object obj)
        {
            RangeCollection other = obj as RangeCollection;
            if (other == null || other.Count != Count || other.DataUnit != DataUnit || other.DataValueType != DataValueType)
            {
                return false;
            }
            for (int i = 0; i < Count; i++)
            {
                if (!object.Equals(this[i], other[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Hash of the number of ranges.
        /// </summary>
        public override int GetHashCode()
        {
            return Count;
        }
    }
}
