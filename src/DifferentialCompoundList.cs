/*
 * Holds differential compounds in an inner list, gives each compound added through Add the next
 * sequential Id, and keeps one unit dictionary for the list. The dictionary is created in the
 * default constructor, taken from the source in the copy constructor, or read from the stream;
 * after copying or deserializing, every item is pointed at it. Because the Id counter is not
 * serialized, OnDeserialization moves it past the largest loaded Id. A nested iterator walks the
 * list by index through its own indexer.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Runtime.Serialization;

	/// <summary>
	/// Stores a list of differential compounds.
	/// </summary>
	[Serializable]
	public class DifferentialCompoundList : IDifferentialCompoundList, ISerializable, IDeserializationCallback
	{
		private int m_version = 1;
		/// <summary>
		/// Next Id handed out by Add; the first added compound gets 1.
		/// </summary>
		private int m_nextID = 1;
		List<IDifferentialCompound> m_cpds;
		IUnitDictionary m_unitDict;
		/// <summary>
		/// Constructor.
		/// </summary>
		public DifferentialCompoundList()
		{
			m_unitDict = CreateUnitDictionary();
			m_cpds = new List<IDifferentialCompound>();
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		public DifferentialCompoundList(DifferentialCompoundList list)
		{
			// The copy uses the same unit dictionary object as the source, and each cloned
			// compound is set to it.
			m_unitDict = list.UnitDictionary;
			// Copying the counter lets Ids in the copy continue from where the source stopped.
			m_nextID = list.m_nextID;
			m_cpds = new List<IDifferentialCompound>();
			foreach (var obj in list)
			{
				// The cast requires every item to be a DifferentialCompound.
				var cpdClone = (DifferentialCompound)((ICloneable)obj).Clone();
				cpdClone.UnitDictionary = m_unitDict;
				m_cpds.Add(cpdClone);
			}
		}

		public IUnitDictionary UnitDictionary { get { return m_unitDict; } }

		/// <summary>
		/// Maps each DataValueType used by the compound attribute definitions to a unit:
		/// millidaltons, minutes, daltons or ppm.
		/// </summary>
		static UnitDictionary CreateUnitDictionary()
		{
			var unitDict = new UnitDictionary();
			unitDict.Add(DataValueType.ExactMassMilli, DataUnit.Millidalton);
			unitDict.Add(DataValueType.TimeMinutes, DataUnit.Minutes);
			unitDict.Add(DataValueType.Time, DataUnit.Minutes);
			unitDict.Add(DataValueType.Mass, DataUnit.Daltons);
			unitDict.Add(DataValueType.ExactMassPpm, DataUnit.Ppm);
			return unitDict;
		}

		#region Serialization Support
		static string m_s_prefix = "DifferentialCompoundList_";

		private DifferentialCompoundList(SerializationInfo info, StreamingContext context)
		{
			m_version = info.GetInt32(m_s_prefix + "m_version");
			m_unitDict = (IUnitDictionary)info.GetValue(m_s_prefix + "m_unitDict", typeof(IUnitDictionary));
			// m_nextID is not stored, so it stays 1 here until OnDeserialization raises it.
			m_cpds = (List<IDifferentialCompound>)info.GetValue(m_s_prefix + "m_cpds", typeof(List<IDifferentialCompound>));
			foreach (var c in m_cpds)
				((DifferentialCompound)c).UnitDictionary = m_unitDict;
		}

		/// <summary>
		/// Runs once the whole graph is read, so every item's values are there; the next Id
		/// follows the largest Id loaded. An item that never got an Id is skipped.
		/// </summary>
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			foreach (IResultAttributes c in m_cpds)
			{
				object id = c.Value(ResultAttribute.CompoundId);
				// For example, loaded Ids 1, 4 and 2 leave the counter at 5.
				if (id is int && (int)id >= m_nextID)
					m_nextID = (int)id + 1;
			}
		}

		/// <summary>
		/// Returns data needed to serialize the DifferentialCompoundList object.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue(m_s_prefix + "m_version", m_version);
			info.AddValue(m_s_prefix + "m_unitDict", m_unitDict, typeof(IUnitDictionary));
			info.AddValue(m_s_prefix + "m_cpds", m_cpds, typeof(List<IDifferentialCompound>));
		}
		#endregion

		#region IList<IDifferentialCompound> Members
		int IList<IDifferentialCompound>.IndexOf(IDifferentialCompound cpd)
		{
			return m_cpds.IndexOf(cpd);
		}

		void IList<IDifferentialCompound>.Insert(int index, IDifferentialCompound cpd)
		{
			// An index equal to Count appends to the end; unlike Add, Insert assigns no Id.
			if (index > m_cpds.Count)
				throw new ArgumentOutOfRangeException("index", index, "Index must be less than or equal to the number of objects on the list");
			m_cpds.Insert(index, cpd);
		}

		void IList<IDifferentialCompound>.RemoveAt(int index)
		{
			m_cpds.RemoveAt(index);
		}

		IDifferentialCompound IList<IDifferentialCompound>.this[int index]
		{
			get
			{
				return m_cpds[index];
			}
			set
			{
				m_cpds[index] = value;
			}
		}
		#endregion

		#region ICollection<DifferentialCompound> Members
		void ICollection<IDifferentialCompound>.Add(IDifferentialCompound cpd)
		{
			(cpd as DifferentialCompound).Id = m_nextID++;
			m_cpds.Add(cpd);
		}

		void ICollection<IDifferentialCompound>.Clear()
		{
			// The Id counter is not reset, so compounds added later continue the numbering.
			m_cpds.Clear();
		}

		bool ICollection<IDifferentialCompound>.Contains(IDifferentialCompound cpd)
		{
			return m_cpds.Contains(cpd);
		}

		void ICollection<IDifferentialCompound>.CopyTo(IDifferentialCompound[] array, int arrayIndex)
		{
			m_cpds.CopyTo(array, arrayIndex);
		}

		int ICollection<IDifferentialCompound>.Count
		{
			get
			{
				return m_cpds.Count;
			}
		}

		bool ICollection<IDifferentialCompound>.IsReadOnly
		{
			get
			{
				return false;
			}
		}

		bool ICollection<IDifferentialCompound>.Remove(IDifferentialCompound cpd)
		{
			return m_cpds.Remove(cpd);
		}
		#endregion

		#region IEnumerable<DifferentialCompound> Members
		IEnumerator<IDifferentialCompound> IEnumerable<IDifferentialCompound>.GetEnumerator()
		{
			return new DifferentialCompoundListIterator<IDifferentialCompound>(this);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return new DifferentialCompoundListIterator<IDifferentialCompound>(this);
		}

		#endregion

		#region ICloneable Members
		object ICloneable.Clone()
		{
			return new DifferentialCompoundList(this);
		}

		#endregion
		/// <summary>
		/// Starts at index -1, so MoveNext must be called before Current; it reads items through
		/// the list's indexer and does not detect changes to the list.
		/// </summary>
		public class DifferentialCompoundListIterator<U> : IEnumerator<U>
			where U: IDifferentialCompound
		{
			IDifferentialCompoundList m_cpdList;
			int m_index = -1;
			public DifferentialCompoundListIterator(IDifferentialCompoundList list)
			{
				m_cpdList = list;
			}
			#region IEnumerator<U> Members

			U IEnumerator<U>.Current
			{
				get 
				{
					// Current throws before the first MoveNext, after the end has been reached,
					// and after Dispose.
					if ((m_cpdList == null) ||(m_index<=-1))
						throw new InvalidOperationException("Call to uninitialized or disposed enumerator");
					return (U)m_cpdList[m_index];
				}
			}

			#endregion

			#region IDisposable Members

			void IDisposable.Dispose()
			{
				m_cpdList = null;
			}
			#endregion

			#region IEnumerator Members

			object IEnumerator.Current
			{
				get { return (this as IEnumerator<U>).Current; }
			}

			bool IEnumerator.MoveNext()
			{
				if (m_cpdList == null)
					throw new InvalidOperationException("Call to uninitialized or disposed enumerator");
				m_index++;
				if (m_index < m_cpdList.Count)
					return true;
				// Passing the last item sets the index back to -1, so a further MoveNext starts
				// over from the first item.
				m_index = -1;
				return false;
			}

			void IEnumerator.Reset()
			{
				m_index = -1;
			}
			#endregion
		}
	}
}
