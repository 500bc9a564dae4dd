using System;
using System.Runtime.Serialization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Base class of objects that cache derived values: a change marks the object, and
    /// MakeConsistent rebuilds the cached values through VMakeConsistent.
    /// </summary>
    [Serializable]
    public abstract class ConsistencyBase : IConsistency, IChangeNotify
    {
        /// <summary>
        /// Not serialized, so a deserialized object starts out changed and rebuilds its values.
        /// </summary>
        [NonSerialized]
        private bool m_isConsistent;
        [NonSerialized]
        private bool m_checkingSuspended;
        [NonSerialized]
        private ChangeNotifyDelegate m_changeDelegates;

        /// <summary>
        /// Marks the object as changed.
        /// </summary>
        protected void MarkAsChanged()
        {
            m_isConsistent = false;
            ChangeNotifyDelegate changeDelegates = m_changeDelegates;
            if (changeDelegates != null)
            {
                changeDelegates();
            }
        }

        /// <summary>
        /// True when the object has changed since it was last made consistent.
        /// </summary>
        public bool HasChanged
        {
            get
            {
                if (m_checkingSuspended)
                {
                    return false;
                }
                return VHasChanged;
            }
        }

        /// <summary>
        /// Rebuilds the derived values if the object has changed.
        /// </summary>
        public void MakeConsistent()
        {
            if (HasChanged)
            {
                VMakeConsistent();
            }
        }

        /// <summary>
        /// While true, changes are not reported and the object is not rebuilt.
        /// </summary>
        public bool CheckingSuspended
        {
            get { return m_checkingSuspended; }
            set { m_checkingSuspended = value; }
        }

        /// <summary>
        /// True when this object is a read-only view.
        /// </summary>
        protected bool IsReadOnly
        {
            get
            {
                IReadOnly readOnly = this as IReadOnly;
                return readOnly != null && readOnly.IsReadOnly;
            }
        }

        /// <summary>
        /// Derived classes add the state of the objects they depend on.
        /// </summary>
        protected virtual bool VHasChanged
        {
            get { return !m_isConsistent; }
        }

        /// <summary>
        /// Derived classes rebuild their values, then call the base.
        /// </summary>
        protected virtual void VMakeConsistent()
        {
            m_isConsistent = true;
        }

        /// <summary>
        /// Derived classes that serialize themselves add their members here.
        /// </summary>
        protected virtual void VGetObjectData(SerializationInfo info, StreamingContext context)
        {
        }

        #region IConsistency Members

        bool IConsistency.CheckingSuspended
        {
            get { return CheckingSuspended; }
            set { CheckingSuspended = value; }
        }

        bool IConsistency.HasChanged
        {
            get { return HasChanged; }
        }

        void IConsistency.MakeConsistent()
        {
            MakeConsistent();
        }

        #endregion

        #region IChangeNotify Members

        /// <summary>
        /// Registers a delegate called by each MarkAsChanged.
        /// </summary>
        public void AddDelegate(ChangeNotifyDelegate notifyDelegate)
        {
            m_changeDelegates += notifyDelegate;
        }

        /// <summary>
        /// Removes a delegate registered with AddDelegate.
        /// </summary>
        public void RemoveDelegate(ChangeNotifyDelegate notifyDelegate)
        {
            m_changeDelegates -= notifyDelegate;
        }

        #endregion
    }
}
