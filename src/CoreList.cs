using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A list that marks itself changed, and calls its listeners, when items are added, removed
    /// or replaced, or when an item that notifies of its own changes changes.
    /// </summary>
    [Serializable]
    public class CoreList<T> : ConsistencyBase, ICoreList<T>, ISerializable, ICloneable
    {
        private List<T> m_list;
        [NonSerialized]
        private ChangeNotifyDelegate m_itemChanged;

        /// <summary>
        /// Creates an empty list.
        /// </summary>
        public CoreList()
        {
            m_list = new List<T>();
        }

        /// <summary>
        /// Copies the source list; items that can be cloned are cloned.
        /// </summary>
        public CoreList(CoreList<T> source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("The source object for the copy constructor is null.");
            }
            m_list = new List<T>(source.m_list.Count);
            foreach (T item in source.m_list)
            {
                ICloneable cloneable = item as ICloneable;
                Add(cloneable != null ? (T)cloneable.Clone() : item);
            }
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        protected CoreList(SerializationInfo info, StreamingContext context)
        {
            m_list = (List<T>)info.GetValue("CoreList+m_list", typeof(List<T>));
            if (m_list == null)
            {
                m_list = new List<T>();
            }
        }

        #region Overridables

        /// <summary>
        /// Called before an item is added; returning false leaves the item out.
        /// </summary>
        protected virtual bool VAddingItem(T item)
        {
            return true;
        }

        /// <summary>
        /// Called after an item was added.
        /// </summary>
        protected virtual void VItemAdded(T item)
        {
        }

        /// <summary>
        /// Called after an item was removed; stops listening to it.
        /// </summary>
        protected virtual void VItemRemoved(T item)
        {
            IChangeNotify notify = item as IChangeNotify;
            if (notify != null)
            {
                notify.RemoveDelegate(ItemChangedDelegate);
            }
        }

        /// <summary>
        /// Makes the copy returned by Clone; derived lists return their own type.
        /// </summary>
        protected virtual object VMakeClone()
        {
            return new CoreList<T>(this);
        }

        /// <summary>
        /// Writes the items.
        /// </summary>
        protected override void VGetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.VGetObjectData(info, context);
            info.AddValue("CoreList+m_list", m_list);
        }

        #endregion

        /// <summary>
        /// Makes a change of the item (if it notifies of its changes) a change of this list.
        /// </summary>
        protected void RegisterItemForChangeNotification(T item)
        {
            IChangeNotify notify = item as IChangeNotify;
            if (notify != null)
            {
                notify.RemoveDelegate(ItemChangedDelegate);
                notify.AddDelegate(ItemChangedDelegate);
            }
        }

        private ChangeNotifyDelegate ItemChangedDelegate
        {
            get
            {
                if (m_itemChanged == null)
                {
                    m_itemChanged = new ChangeNotifyDelegate(OnItemChanged);
                }
                return m_itemChanged;
            }
        }

        private void OnItemChanged()
        {
            MarkAsChanged();
        }

        /// <summary>
        /// Returns a copy of the list.
        /// </summary>
        public ICoreList<T> Clone()
        {
            return (ICoreList<T>)VMakeClone();
        }

        object ICloneable.Clone()
        {
            return VMakeClone();
        }

        bool ICoreList<T>.Equals(ICoreList<T> other)
        {
            if (other == null || other.Count != m_list.Count)
            {
                return false;
            }
            for (int i = 0; i < m_list.Count; i++)
            {
                if (!object.Equals(m_list[i], other[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Equal to another list holding equal items in the same order.
        /// </summary>
        public override bool Equals(object obj)
        {
            return ((ICoreList<T>)this).Equals(obj as ICoreList<T>);
        }

        /// <summary>
        /// Hash of the item count, which every equal list shares.
        /// </summary>
        public override int GetHashCode()
        {
            return m_list.Count;
        }

        /// <summary>
        /// Serializes the list.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            VGetObjectData(info, context);
        }

        #region IList<T> Members

        /// <summary>
        /// Gets or sets the item at the index.
        /// </summary>
        public T this[int index]
        {
            get { return m_list[index]; }
            set
            {
                m_list[index] = value;
                MarkAsChanged();
            }
        }

        /// <summary>
        /// Number of items.
        /// </summary>
        public int Count
        {
            get { return m_list.Count; }
        }

        bool ICollection<T>.IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Adds the item unless VAddingItem refuses it.
        /// </summary>
        public virtual void Add(T item)
        {
            Insert(m_list.Count, item);
        }

        /// <summary>
        /// Inserts the item unless VAddingItem refuses it.
        /// </summary>
        public void Insert(int index, T item)
        {
            if (!VAddingItem(item))
            {
                return;
            }
            m_list.Insert(index, item);
            if (!(item is ValueType))
            {
                RegisterItemForChangeNotification(item);
            }
            MarkAsChanged();
            VItemAdded(item);
        }

        /// <summary>
        /// Removes all items.
        /// </summary>
        public void Clear()
        {
            List<T> removed = new List<T>(m_list);
            m_list.Clear();
            MarkAsChanged();
            foreach (T item in removed)
            {
                VItemRemoved(item);
            }
        }

        /// <summary>
        /// True when the list holds the item.
        /// </summary>
        public bool Contains(T item)
        {
            return m_list.Contains(item);
        }

        /// <summary>
        /// Copies the items to the array.
        /// </summary>
        public void CopyTo(T[] array, int arrayIndex)
        {
            m_list.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Index of the item, -1 if absent.
        /// </summary>
        public int IndexOf(T item)
        {
            return m_list.IndexOf(item);
        }

        /// <summary>
        /// Removes the item; false if absent.
        /// </summary>
        public bool Remove(T item)
        {
            int index = m_list.IndexOf(item);
            if (index < 0)
            {
                return false;
            }
            RemoveAt(index);
            return true;
        }

        /// <summary>
        /// Removes the item at the index.
        /// </summary>
        public void RemoveAt(int index)
        {
            T item = m_list[index];
            m_list.RemoveAt(index);
            MarkAsChanged();
            VItemRemoved(item);
        }

        /// <summary>
        /// Enumerates the items.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        #endregion
    }
}
