//******************************************************************************
//
//	File:		BaseNestedTable.cs
//
//	Description: This file defines the BaseNestedTable.  This generic class is used
//					for those cases where an inherently hierarchical data set is
//					grouped with a list of samples (AnalysisChromTable) or with additional
//					columns of data in a another table (MSTofFragRefIntegTable).
//
//******************************************************************************

#region UsingDirectives
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Policy;
using Agilent.MassSpectrometry.DataAnalysis;
using System.ComponentModel;
#endregion //UsingDirectives

namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// Generic nested table base class
	/// </summary>
	/// <typeparam name="I">Type of the list's objects.</typeparam>
	/// <typeparam name="T">Type of the list's objects.</typeparam>
	
	[Serializable()]
	public class BaseNestedTable<I, T> : CoreList<I>, ISerializable,
                        IResultAttributeDefinitions, ICloneable, IResultAttributes, ITableDefinition, IConvertibleValueContainer
        where T : class, new()
	{
		#region Private Properties

		/// <summary>
		/// Written as 0 by VGetObjectData; the deserialization constructor rejects any other stored
		/// value.
		/// </summary>
		readonly int m_version = 0;			// version of this structure
		/// <summary>
		/// Holds this table's own attribute values, together with the attribute definitions and
		/// unit dictionary. Every IResultAttributes and IResultAttributeDefinitions member of this
		/// class forwards to it, so these calls describe the table level, not its rows.
		/// </summary>
		ResultAttributeValueDictionary		m_valueDict;		// result attribute (value) dictionary
		/// <summary>
		/// Starts at 0 in InitializeClass, is copied by the copy constructor and is restored from
		/// the stream on deserialization.
		/// </summary>
		long			m_lastID;			// the last peak ID created for this table

        /// <summary>
        /// Both this property and AttrDefDictionary return the same definitions object held by
        /// m_valueDict.
        /// </summary>
        protected IResultAttributeDefinitions AttrDefInterface
        {
            get
            {
                return m_valueDict.AttrDefDictionary;
            }
        }

        protected IResultAttributeDefinitions AttrDefDictionary
        {
            get
            {
                return m_valueDict.AttrDefDictionary;
            }
        }

        /// <summary>
        /// The base version throws. The default constructor and the deserialization constructor
        /// both call it, so any derived class built either way must override it. Because it runs
        /// from the base constructor, the override cannot rely on fields that the derived
        /// constructor body sets.
        /// </summary>
        protected virtual void VInitializeAttributeDefinitions(out AttributeDefinitions toInitialize)
        {
            throw new Exception("Please override BaseNestedTable.VInitializeAttributeDefinitions() in derived class");
        }

        /// <summary>
        /// Only the default constructor calls this. On deserialization the unit dictionary comes
        /// from the stream instead.
        /// </summary>
        [CLSCompliant(false)]
        protected virtual void VInitializeUnitDictionary(out UnitDictionary toInitialize)
        {
            throw new Exception("Please override BaseNestedTable.VInitializeUnitDictionary() in derived class");
        }

        #endregion // Private Properties

        #region Public Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public BaseNestedTable()
		{
            // The definitions and the unit dictionary must both exist before InitializeClass
            // builds the value dictionary from them.
            AttributeDefinitions attrDefs;
            VInitializeAttributeDefinitions(out attrDefs);

            UnitDictionary unitDict;
            VInitializeUnitDictionary(out unitDict);

            InitializeClass(attrDefs, unitDict);

        }

         /// <summary>
        /// special constructor for cmpd label pset child classes
        /// </summary>
        [CLSCompliant(false)]
        public BaseNestedTable(AttributeDefinitions attrDefs, UnitDictionary unitDict)
		{
            InitializeClass(attrDefs, unitDict);
		}

        /// <summary>
        /// OwningClass is set to the runtime type name, so a derived table's own name appears in
        /// the value dictionary's unsupported-attribute error message. The ID counter starts at 0
        /// and the precision stamp starts at DateTime.MinValue.
        /// </summary>
        private void InitializeClass(AttributeDefinitions attrDefs, UnitDictionary unitDict)
        {
            m_valueDict = new ResultAttributeValueDictionary(attrDefs, unitDict);
            m_valueDict.OwningClass = this.GetType().Name;

            m_lastID = 0;

            m_lastPrecisionUpdate = DateTime.MinValue;
        }

		/// <summary>
		/// Copy Constructor
		/// </summary>
		/// <param name="source">class instance to copy from</param>
		public BaseNestedTable(BaseNestedTable<I, T> source) : base(source)
		{
            // The new value dictionary copies the source's value entries and builds a new
            // UnitDictionary from the source's units. The attribute definitions and delegates are
            // shared with the source by reference.
            m_valueDict = new ResultAttributeValueDictionary(source.m_valueDict);
            m_lastID = source.m_lastID;
            m_lastPrecisionUpdate = source.m_lastPrecisionUpdate;
		}

		#endregion // public constructors
		#region Implements IResultAttributeDefinitions

        /// <summary>
        /// Each explicit IResultAttributeDefinitions member below passes straight to the
        /// definitions held in m_valueDict. The exception is NextLevel, which describes the row
        /// type.
        /// </summary>
        string IResultAttributeDefinitions.AbbreviatedName(ResultAttribute attribute) 
        { 
            return this.AttrDefInterface.AbbreviatedName(attribute); 
        }

        ResultAttribute IResultAttributeDefinitions.AttributeFromDisplayName(string name) 
        { 
            return this.AttrDefInterface.AttributeFromDisplayName(name); 
        }

        ResultAttribute IResultAttributeDefinitions.AttributeFromAbbreviatedName(string name) 
        { 
            return this.AttrDefInterface.AttributeFromAbbreviatedName(name); 
        }

        string IResultAttributeDefinitions.Category(ResultAttribute attribute) 
        { 
            return this.AttrDefInterface.Category(attribute); 
        }

        DataValueType IResultAttributeDefinitions.DataValueType(ResultAttribute attribute) 
        { 
            return this.AttrDefInterface.DataValueType(attribute); 
        }

        string IResultAttributeDefinitions.Description(ResultAttribute attribute) 
        { 
            return this.AttrDefInterface.Description(attribute); 
        }

        string IResultAttributeDefinitions.DisplayName(ResultAttribute attribute, StringCasing casing) 
        { 
            return this.AttrDefInterface.DisplayName(attribute, casing); 
        }

        bool IResultAttributeDefinitions.IsSupported(ResultAttribute attribute) 
        { 
            return this.AttrDefInterface.IsSupported(attribute); 
        }

        IResultAttributeDefinitions IResultAttributeDefinitions.NextLevel 
        { 
            get { return this.VGetNextLevel(); } 
        }

        /// <summary>
        /// Gets the row-level definitions from the first row when rows exist, or else from a newly
        /// built T, so an empty table can still describe its child columns. If that object does not
        /// implement IResultAttributeDefinitions, the as-cast yields null.
        /// </summary>
        protected virtual IResultAttributeDefinitions VGetNextLevel()
        {
            if (this.Count > 0)
            {
                return this[0] as IResultAttributeDefinitions;
            }
            else
            {
                return new T() as IResultAttributeDefinitions;
            }
        }

        bool IResultAttributeDefinitions.SuitableForObjectLabel(ResultAttribute attribute) 
        { 
            return this.AttrDefInterface.SuitableForObjectLabel(attribute); 
        }

        bool IResultAttributeDefinitions.SuitableForTable(ResultAttribute attribute) 
        { 
            return this.AttrDefInterface.SuitableForTable(attribute); 
        }

        List<ResultAttribute> IResultAttributeDefinitions.SupportedAttributes 
        { 
            get { return this.AttrDefInterface.SupportedAttributes; } 
        }

        Type IResultAttributeDefinitions.Type(ResultAttribute attribute) 
        { 
            return this.AttrDefInterface.Type(attribute); 
        }

        string IResultAttributeDefinitions.ResourceAssembly(ResultAttribute attribute, StringType stringType)
        {
            return this.AttrDefInterface.ResourceAssembly(attribute, stringType);
        }

        #endregion // Implements IResultAttributeDefinitions

        #region ICloneable methods

        /// <summary>
        /// Clone goes through the virtual VMakeClone, so an override in a derived class returns
        /// that derived type. The base version copies the table through the copy constructor.
        /// </summary>
        object ICloneable.Clone()
        {
            return this.VMakeClone();
        }

        protected override object VMakeClone()
        {
            return new BaseNestedTable<I, T>(this);
        }

        #endregion // ICloneable methods

        #region Implements IResultAttributes

        /// <summary>
        /// Clears only the table-level values in m_valueDict. Rows are not touched.
        /// </summary>
        void IResultAttributes.ClearAllValues()
        {
            ((IResultAttributes)(m_valueDict)).ClearAllValues();
        }

        void IResultAttributes.ClearValues(ResultAttribute attribute)
        {
            ((IResultAttributes)(m_valueDict)).ClearValues(attribute);
        }

        bool IResultAttributes.HasValue(ResultAttribute attribute)
        {
            return ((IResultAttributes)(m_valueDict)).HasValue(attribute);
        }

        object IResultAttributes.RoundedValue(ResultAttribute attribute)
        {
            return ((IResultAttributes)(m_valueDict)).RoundedValue(attribute);
        }

        IUnitsAndPrecision IResultAttributes.UnitsAndPrecision(DataValueType dvType)
        {
            return ((IResultAttributes)(m_valueDict)).UnitsAndPrecision(dvType);
        }

        object IResultAttributes.Value(ResultAttribute attribute)
        {
            return ((IResultAttributes)(m_valueDict)).Value(attribute);
        }

        string IResultAttributes.ValueString(ResultAttribute attribute)
        {
            return ((IResultAttributes)(m_valueDict)).ValueString(attribute);
        }

        List<ResultAttribute> IResultAttributes.ValuedAttributes
        {
            get { return ((IResultAttributes)(m_valueDict)).ValuedAttributes; }
        }

        #endregion

        #region Implements ITableDefinition
        IResultAttributeDefinitions ITableDefinition.ColumnDefinitions
        {
            get { return this; }
        }

        /// <summary>
        /// Every nested table reports ResultID as its key column, whatever T is.
        /// </summary>
        ResultAttribute ITableDefinition.KeyAttribute
        {
            get { return ResultAttribute.ResultID; }
        }

        ITableDefinition ITableDefinition.NextLevel
        {
            // This is null when the next-level definitions object does not also implement
            // ITableDefinition.
            get { return ((IResultAttributeDefinitions)this).NextLevel as ITableDefinition; }
        }

        List<IResultAttributes> ITableDefinition.RowValues
        {
            get
            {
                // A new list is built on each read. A row that does not implement
                // IResultAttributes appears in it as a null entry, because of the as-cast.
                List<IResultAttributes> list = new List<IResultAttributes>();
                foreach (I peak in this)
                {
                    list.Add(peak as IResultAttributes);
                }
                return list;
            }
        }

        string ITableDefinition.TableName
        {
            get { return this.VGetTableName(); }
        }

        protected virtual string VGetTableName()
        {
            // Unless overridden, the table is named after the row class T. For example, T = Foo
            // gives "Foo".
            return typeof(T).Name;
        }

        #endregion // Implements ITableDefinition

        #region ISerializable methods
		/// <summary>
		/// Serialize this instance of CoreList.
		/// </summary>
		/// <param name="info">Target data</param>
		/// <param name="context">calling context</param>
		protected override void VGetObjectData(SerializationInfo info, StreamingContext context)
		{
            // The base list data is written first. The prefix keeps these keys apart from the base
            // class keys. The unit dictionary is written as a separate entry because the value
            // dictionary serializes only its version and its key/value pairs.
            base.VGetObjectData(info, context);
            string pfx = "BaseNestedTable<I,T>+";
            info.AddValue(pfx + "m_version", this.m_version);
			info.AddValue(pfx + "m_valueDict", this.m_valueDict);
			info.AddValue(pfx + "m_unitDict", this.m_valueDict.UnitDictionary);
			info.AddValue(pfx + "m_lastID", this.m_lastID);

		}
		
		/// <summary>
		/// Constructor to deserialize this instance.
		/// </summary>
		/// <param name="info">Target data</param>
		/// <param name="context">Calling context</param>
		protected BaseNestedTable(SerializationInfo info, StreamingContext context)
            : base(info, context)
		{
			// The catch rethrows unchanged, so any failure reaches the caller with its original
			// stack.
			try
			{
                string pfx = "BaseNestedTable<I,T>+";
                int version = info.GetInt32(pfx + "m_version");
				// Only version 0 is readable. Any other stored version throws a
				// SerializationException.
				if(version != 0)
				{
					throw new SerializationException("Unrecognized m_version for BaseNestedTable<I,T> deserialization: " +
						version.ToString(CultureInfo.CurrentUICulture));
				}

				// The restored value dictionary holds values only: its definitions, unit
				// dictionary and delegates are unset. The definitions are therefore re-created
				// through the virtual initializer, and the units are taken from their own entry.
				m_valueDict = info.GetValue(pfx + "m_valueDict", typeof(ResultAttributeValueDictionary)) as ResultAttributeValueDictionary;

                AttributeDefinitions attrDefs;
                VInitializeAttributeDefinitions(out attrDefs);
                m_valueDict.AttrDefDictionary = attrDefs;

				// The stored object is read as IUnitDictionary and cast with as, so a stored
				// implementation other than UnitDictionary becomes null here.
				UnitDictionary unitDict = info.GetValue(pfx + "m_unitDict", typeof(IUnitDictionary)) as UnitDictionary;
				m_valueDict.UnitDictionary = unitDict;

				m_lastID = info.GetInt64(pfx + "m_lastID");

                // The precision stamp is not serialized; it restarts at DateTime.MinValue.
                m_lastPrecisionUpdate = DateTime.MinValue;
			}
            catch { throw; } // for debug
		}
		#endregion //ISerializable methods

		#region IColumnTable
		

        /// <summary>
        /// The last ID number used for records in this table. This number
        /// is stored in the local DB in the PeakRefPk column preceding this
        /// table. If the instance of this table changes, the PeakRefPks will also
        /// change. Or else the user will have to manually ensure that
        /// the PeakRefPk column of the preceding table is updated accordingly when the instance of
        /// this table changes.
        /// </summary>
        public long LastID
		{
			// Both get and set pass the value straight through. No check keeps it above existing
			// IDs.
			get { return m_lastID; } 
			set { m_lastID = value; }
		}

        public ResultAttributeValueDictionary ValueDictionary
        {
            get
            {
                // Returns the live instance, so changes made through it change this table's
                // values.
                return  this.m_valueDict;
            }
        }

		#endregion //IColumnTable
		#region IConvertibleValueContainer

		/// <summary>
		/// Only rows that implement IConvertibleValueContainer are updated. The |= operator does
		/// not short-circuit, so every such row is visited even after one reports a change. The
		/// table-level values in m_valueDict are not updated here.
		/// </summary>
		bool IConvertibleValueContainer.UpdatePrecision()
		{
			IList<I> m_PeakListDup = this;
			bool changed = false;
			foreach (I columntable in m_PeakListDup)
			{
				if (columntable as IConvertibleValueContainer != null)
				{
					changed |= ((IConvertibleValueContainer)columntable).UpdatePrecision();
				}
			}
			if (changed)
			{
				m_lastPrecisionUpdate = DateTime.Now;
			}
			return changed;
		}

		/// <summary>
		/// Converts each convertible row and returns true if any row changed. Unlike
		/// UpdatePrecision, this method does not stamp m_lastPrecisionUpdate, and the table-level
		/// m_valueDict is not converted.
		/// </summary>
		bool IConvertibleValueContainer.ConvertUnits(IPSetUnits units, IUnitsConverter converter)
		{
			IList<I> m_PeakListDup = this;
			bool changed = false;
			foreach (I columntable in m_PeakListDup)
			{
				if (columntable as IConvertibleValueContainer != null)
				{
					changed |= ((IConvertibleValueContainer)columntable).ConvertUnits(units, converter);
				}
			}
			return changed;
		}


        #endregion // IConvertibleValueContainer

		
		/// <summary>
		/// Set by the constructors, and set to DateTime.Now by UpdatePrecision when at least one
		/// row changed.
		/// </summary>
		private DateTime m_lastPrecisionUpdate;
        private void SetValueForAttribute(object value, ResultAttribute attribute)
        {
            // The value dictionary's indexer removes the entry when value is null and ignores
            // writes to computed attributes.
            m_valueDict[attribute] = value;
        }
    } // end of class defn

} // end of namespace
