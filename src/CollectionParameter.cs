/*
 * Wraps a list of collection elements as a parameter with a current list and a default list.
 * Elements are validated one by one, the current list is written to and read from XML, and edits
 * inside the current list are passed on as this parameter's value-change events. Every path that
 * replaces the current list detaches the handler from the old list before the field changes and
 * attaches it to the new list afterward. Copies made by the copy constructor, CopyFrom, MakeClone
 * and SetToDefault call Clone on the lists, while the Value and DefaultValue setters store the
 * caller's list itself. Only the current list goes to XML; the default list is never serialized.
 */
using System;
using Agilent.MassSpectrometry;
using System.Xml;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Parameter that holds a collection of elements.
    /// </summary>
    [Serializable]
    public partial class CollectionParameter<T> : Parameter, ICollectionParameter<T>
        where T : ICollectionElement, new()
    {
        readonly int m_version;
        //
        // Fields
        //
        private ICoreList<T> m_Value;
        /// <summary>
        /// The default list can become null through the DefaultValue setter, CopyFrom or the copy
        /// constructor; SetToDefault then sets Value to null.
        /// </summary>
        private ICoreList<T> m_DefaultValue;


        #region Constructors

        /// <summary>
        /// Constructor.
        /// Initial Value and Default Value are set to empty lists.
        /// </summary>
        public CollectionParameter()
            : base(LimitType.Inclusive, LimitType.Inclusive, "{0}")
        {
            // Both lists start empty rather than null, so RegisterForListChange below has a list
            // to attach to.
            this.m_DefaultValue = new CoreList<T>();
            this.m_Value = new CoreList<T>();
            m_conversionSupport = ConversionSupport.None;
            // Attaches OnListChanged to the current list, so adding or removing elements raises
            // this parameter's value-change event.
            this.RegisterForListChange();
        }

        /// <summary>
        /// Constructor with initial values.
        /// </summary>
        /// <param name="initialValue">Initial Value.</param>
        /// <param name="defaultValue">Default Value.</param>
        public CollectionParameter(ICoreList<T> initialValue, ICoreList<T> defaultValue)
            : base(LimitType.Inclusive, LimitType.Inclusive, "{0}")
        {
            // Clone is called on both arguments directly, so a null argument throws
            // NullReferenceException; the clones keep later edits to the caller's lists out of
            // this parameter.
            m_Value = initialValue.Clone();
            m_DefaultValue = defaultValue.Clone();
            m_conversionSupport = ConversionSupport.None;
            // Registers on the cloned list, not on the caller's list.
            RegisterForListChange();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source">Source.</param>
        public CollectionParameter(CollectionParameter<T> source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("The source object for the copy constructor is null.");
            }

            // A null list in the source stays null in the copy instead of becoming an empty list.
            if (source.m_DefaultValue != null)
            {
                this.m_DefaultValue = source.m_DefaultValue.Clone();
            }
            else
            {
                this.m_DefaultValue = null;
            }

            if (source.m_Value != null)
            {
                this.m_Value = source.m_Value.Clone();
            }
            else
            {
                this.m_Value = null;
            }

            m_conversionSupport = source.m_conversionSupport;

            // Calls the base implementation rather than this class's CopyFrom override, so the
            // lists cloned above are not cloned a second time.
            base.CopyFrom(source);

            // Runs after m_Value is assigned; if the source's value was null nothing is
            // registered.
            RegisterForListChange();
        }

        #endregion

        #region Parameter class Overrides
	    //---------------------------------------------
        // Parameter class Overrides
	    //---------------------------------------------

        protected override IParameter MakeClone()
        {
            // Going through the copy constructor gives the clone its own list copies and its own
            // change registration.
            return new CollectionParameter<T>(this);
        }

        /// <summary>
        /// Returns the live list, not a copy, so callers of the base class can change the stored
        /// elements.
        /// </summary>
        protected override object ValueObject
        {
            get { return this.m_Value; }
        }

        protected override object DefaultValueObject
        {
            get { return this.m_DefaultValue; }
        }

        /// <summary>
        /// A null current list writes nothing, so reading that XML back leaves the reader's current
        /// list untouched.
        /// </summary>
        protected override void WriteSubClassXml(XmlWriter writer)
        {
            if (null == writer)
            {
                throw new ArgumentNullException("XmlWriter is null.");
            }

            if (null != this.m_Value)
            {
                this.WriteCollection(writer, m_Value, "Value");
            }
        }

        /// <summary>
        /// Each element writes its own XML between the start and end tags; an empty list produces
        /// an empty element.
        /// </summary>
        private void WriteCollection(XmlWriter writer, ICoreList<T> elementList, string elementTag)
        {
            writer.WriteStartElement(elementTag);

            for (int i = 0; i < elementList.Count; i++)
            {
                elementList[i].WriteXml(writer);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Elements other than Value are skipped; if several Value elements are read, the last one
        /// becomes the current list.
        /// </summary>
        protected override void ReadSubClassXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("XmlReader is null.");
            }

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement())
                {
                    switch (reader.LocalName)
                    {
                        case "Value":
                            // The handler must come off the old list while m_Value still refers to
                            // it, otherwise the replaced list would keep raising events here;
                            // unlike the Value setter, no value-change event is raised.
                            this.UnregisterForListChange();
                            this.m_Value = this.ReadXmlCollection(reader.ReadSubtree());
                            this.RegisterForListChange();
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new list, never null; an empty Value element gives an empty list.
        /// </summary>
        private ICoreList<T> ReadXmlCollection(XmlReader reader)
        {
            ICoreList<T> list = new CoreList<T>();

            // move onto the collection element itself
            if (reader.ReadState == ReadState.Initial)
            {
                // Moves onto the Value element itself so the loop below sees only its child
                // elements.
                reader.Read();
            }

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement())
                {
                    // read one element of T type and add it to the list
                    T element = new T();
                    // Each child start element becomes a new T, which the new() constraint allows,
                    // filled from that child's subtree.
                    element.ReadXml(reader.ReadSubtree());
                    list.Add(element);
                }
            }

            return list;
        }

        /// <summary>
        /// Uses the private overload, so a subclass override of the public IsValueValid does not
        /// change what Validate reports. With elements 0 and 1 valid and element 2 invalid,
        /// validation stops at index 2 and the message carries "2".
        /// </summary>
        public override bool Validate()
        {
            lock (this)
            {
                string message;
                bool valid = this.IsValueValid(this.m_Value, out message);

                if (valid)
                {
                    IsValid = true;
                    this.m_validationMessage = string.Empty;
                }
                else
                {
                    this.IsValid = false;
                    this.m_validationMessage = message;
                }

                return valid;
            }
        }

        /// <summary>
        /// Only a CollectionParameter&lt;T&gt; with the same T is accepted; null or any other
        /// parameter type throws ArgumentException.
        /// </summary>
        public override void CopyFrom(IParameter source)
        {
            lock (this)
            {
                CollectionParameter<T> collectionSource = source as CollectionParameter<T>;
                if (collectionSource == null)
                {
                    throw new ArgumentException("Source parameter was not of type ICollectionParameter");
                }

                // The handler is moved from the old list to the cloned one around the
                // reassignment.
                this.UnregisterForListChange();
                if (collectionSource.m_Value != null)
                {
                    this.m_Value = collectionSource.m_Value.Clone();
                }
                else
                {
                    this.m_Value = null;
                }
                this.RegisterForListChange();

                if (collectionSource.m_DefaultValue != null)
                {
                    this.m_DefaultValue = collectionSource.m_DefaultValue.Clone();
                }
                else
                {
                    this.m_DefaultValue = null;
                }

                // The base-class state is copied after both lists.
                base.CopyFrom(source);
            }
        }

        #endregion

        #region ICollectionParameter Members

        /// <summary>
        /// The setter stores the given list itself, not a clone; null is accepted without
        /// validation.
        /// </summary>
        public ICoreList<T> DefaultValue
        {
            get
            {
                return this.m_DefaultValue;
            }
            set
            {
                if (value != null)
                {
                    // Goes through the public, overridable check, which also overwrites
                    // m_validationMessage as a side effect.
                    if (this.IsValueValid(value))
                    {
                        this.m_DefaultValue = value;
                    }
                    else
                    {
                        throw new ArgumentException("Invalid value for setting DefaultValue property of CollectionParameter.");
                    }
                }
                else
                {
                    this.m_DefaultValue = null;
                }
            }
        }

        /// <summary>
        /// A valid list is stored by reference, so later edits the caller makes to that list raise
        /// change events on this parameter.
        /// </summary>
        public ICoreList<T> Value
        {
            get
            {
                return this.m_Value;
            }
            set
            {
                if (value != null)
                {
                    if (this.IsValueValid(value))
                    {
                        this.UnregisterForListChange();

                        // replace the old list
                        this.m_Value = value;

                        this.RegisterForListChange();

                        // Raised only after the new list is registered; the null branch below
                        // raises no event.
                        this.RaiseValueChangeEvent();
                    }
                    else
                    {
                        throw new ArgumentException("Invalid value for setting Value property of CollectionParameter.");
                    }
                }
                else
                {
                    // With m_Value null, the RegisterForListChange call after it attaches nothing.
                    this.UnregisterForListChange();
                    this.m_Value = null;
                    this.RegisterForListChange();
                }
            }
        }
       
        /// <summary>
        /// Short-circuiting means a null other returns false from RelaxedEquals before
        /// other.DefaultValue is read.
        /// </summary>
        public bool Equals(ICollectionParameter<T> other)
        {
            // Equality also requires the default lists to be equal; a null default equals only a
            // null default.
            return (RelaxedEquals(other)
                && object.Equals(this.m_DefaultValue, other.DefaultValue));
        }

		/// <summary>
		/// An IParameter that is not an ICollectionParameter&lt;T&gt; casts to null and compares
		/// unequal.
		/// </summary>
		public override bool Equals(IParameter other)
		{
			lock (this)
			{
				return this.Equals(other as ICollectionParameter<T>);
			}
		}

        public ICollectionParameter<T> Clone()
        {
            return this.MakeClone() as ICollectionParameter<T>;
        }

        /// <summary>
        /// Both setters call this virtual overload, so an override changes which lists Value and
        /// DefaultValue accept.
        /// </summary>
        public virtual bool IsValueValid(ICoreList<T> value)
        {
            string message;
            return this.IsValueValid(value, out message);
        }

        /// <summary>
        /// A null list has no elements to check and counts as valid. The check stops at the first
        /// invalid element, formats the resource message with that element's zero-based index, and
        /// stores the message in m_validationMessage. On success the stored message is cleared.
        /// </summary>
        private bool IsValueValid(ICoreList<T> value, out string errorMessage)
        {
            errorMessage = string.Empty;
            StringBuilder sb_error_msg = new StringBuilder();

            bool valid = true;

            // verify that all of the data elements are valid
            for (int i = 0; value != null && i < value.Count; i++)
            {
                if (!value[i].IsCollectionElementValid())
                {
                    sb_error_msg.AppendFormat(CultureInfo.CurrentUICulture, Resources.Collection_Invalid_Parameter, i.ToString(CultureInfo.CurrentUICulture));
                    errorMessage = sb_error_msg.ToString();
                    this.m_validationMessage = errorMessage;
                    return false;
                }
            }

            this.m_validationMessage = string.Empty;
            return valid;
        }

        //------------------------------------------------
        //
        // List change events
        //
        //------------------------------------------------

        /// <summary>
        /// event to pass on list changes that I manage.
        /// </summary>
        private void OnListChanged()
        {
            // Turns a change inside the current list into this parameter's own value-change event.
            this.RaiseValueChangeEvent();
        }

        /// <summary>
        /// Register to get our own sublist change events.
        /// </summary>
        private void RegisterForListChange()
        {
            // ICoreList<T> converts implicitly to IChangeNotify; a null list leaves nothing
            // registered.
            IChangeNotify notify = this.m_Value;
            if (null != notify)
            {
                notify.AddDelegate(this.OnListChanged);
            }
        }

        /// <summary>
        /// UnRegister from changes to our sublists.
        /// </summary>
        private void UnregisterForListChange()
        {
            // Must run before m_Value is reassigned, because it removes the handler from whatever
            // list the field holds at that moment.
            IChangeNotify notify = this.m_Value;
            if (null != notify)
            {
                notify.RemoveDelegate(this.OnListChanged);
            }
        }

        #endregion

        /// <summary>
        /// Sets the value to a copy of the default value.
        /// </summary>
        public override void SetToDefault()
        {
            // Goes through the Value setter, so the default is validated, the handler moves to the
            // new list and a change event fires. The clone keeps edits to Value out of the
            // default. A null default sets Value to null with no event.
            this.Value = (this.m_DefaultValue == null) ? null : this.m_DefaultValue.Clone();
        }

        /// <summary>
        /// Equality of the value and the base state, leaving the default value out.
        /// </summary>
        private bool RelaxedEquals(ICollectionParameter<T> other)
        {
            // Leaves the default list out; the full Equals adds that comparison.
            return (other != null) && this.m_Value.Equals(other.Value) && base.Equals(other);
        }

        /// <summary>
        /// Compares only the current lists and ignores the default list and base state; null or a
        /// non-collection parameter gives false.
        /// </summary>
        public bool ValueEquals(IParameter other)
        {
            if (null != other)
            {
                ICollectionParameter<T> otherCollection = other as ICollectionParameter<T>;
                if (null != otherCollection)
                {
                    return this.m_Value.Equals(otherCollection.Value);
                }
            }

            return false;
        }
    }
    // end class CollectionParameter
}
