namespace Agilent.MassSpectrometry.DataAnalysis
{
   using System;
   using System.Runtime.Serialization;

   /// <summary>
   /// Describes the attributes of Results associated with a particular ResultAttribute enumeration value
   /// </summary>
   /// <remarks>For each value of the ResultAttribute enumeration, there is associated a name, a unit type,
   /// and a boolean flag. ResultAttributeInfo describes these features and is primarily of interest to
   /// those seeking to discover what ResultAttributeInfo structures are available from a given intance
   /// of IResultAttributeDictionary.
   /// </remarks>

   // ResultAttributeInfo has to be mutable, because it has to be constructed before its members are assigned values
   [Serializable]
   public class ResultAttributeInfo: ICloneable,
      ISerializable
   {
      /// <summary>
      /// The abbreviated name
      /// </summary>
      string m_abbreviatedName;

      /// <summary>
      /// The data value type
      /// </summary>
      DataValueType m_dataValueType;

      /// <summary>
      /// The description
      /// </summary>
      string m_description;

      /// <summary>
      /// The display name
      /// </summary>
      string m_displayName;

      /// <summary>
      /// Whether the attribute is suitable for an object label
      /// </summary>
      bool m_suitableForObjectLabel;

      /// <summary>
      /// The type of the value
      /// </summary>
      Type m_type;

      /// <summary>
      /// Is a key attribute (needed for aggregated results)
      /// </summary>
      bool m_isAKey;

      /// <summary>
      /// Do I show up in tables
      /// </summary>
      bool m_suitableForTable;

      /// <summary>
      /// The serialization version
      /// </summary>
      readonly int m_version = 5;

      /// <summary>
      /// The category
      /// </summary>
      string m_category;
      bool m_isComputed;

      /// <summary>
      /// Constructor with no initial values
      /// </summary>
      public ResultAttributeInfo()
      {
         m_abbreviatedName = string.Empty;
         m_category = string.Empty;
         m_displayName = string.Empty;
         m_description = string.Empty;
         // The defaults are empty strings, type object, a zero DataValueType, and shown in tables
         // but not in labels, not a key, and not computed.
         m_type = typeof(object);
         m_dataValueType = (DataValueType)0;
         m_suitableForObjectLabel = false;
         m_suitableForTable = true;
         m_isAKey = false;
         m_isComputed = false;
      }

      /// <summary>
      /// This copies every field. Strings and Type are shared references, which is fine because
      /// both are immutable.
      /// </summary>
      public ResultAttributeInfo(ResultAttributeInfo source)
      {
         m_abbreviatedName = source.m_abbreviatedName;
         m_category = source.m_category;
         m_displayName = source.m_displayName;
         m_description = source.m_description;
         m_type = source.m_type;
         m_dataValueType = source.m_dataValueType;
         m_suitableForObjectLabel = source.m_suitableForObjectLabel;
         m_suitableForTable = source.m_suitableForTable;
         m_isAKey = source.m_isAKey;
         m_isComputed = source.m_isComputed;
      }

      #region ISerializable Members

      /// <summary>
      /// Serializes the data members of this instance of the class into a
      /// binary formatted stream for possible storage in a file or other Stream object.
      /// </summary>
      /// <param Name="info">The SerializationInfo object into which members will be stored.</param>
      /// <param Name="context">The streaming context.</param>
      void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
      {
         // Written as version 5. Every field the version 5 reader expects must be stored under
         // these exact names.
         info.AddValue("m_version", m_version);
         info.AddValue("m_abbreviatedName", m_abbreviatedName);
         info.AddValue("m_category", m_category);
         info.AddValue("m_dataValueType", m_dataValueType);
         info.AddValue("m_description", m_description);
         info.AddValue("m_displayName", m_displayName);
         info.AddValue("m_isAKey", m_isAKey);
         info.AddValue("m_suitableForObjectLabel", m_suitableForObjectLabel);
         info.AddValue("m_suitableForTable", m_suitableForTable);
         info.AddValue("m_type", m_type);
         info.AddValue("m_isComputed", m_isComputed);
      }

      /// <summary>
      /// The serialization constructor.
      /// </summary>
      protected ResultAttributeInfo(SerializationInfo info, StreamingContext context)
      {
         try
         {
            int version = info.GetInt32("m_version");
            // Version 1 is rejected outright. Versions 0 and 2 to 5 are accepted, and anything
            // newer fails instead of being read partially.
            if (version < 0 || version == 1 || version > 5)
            {
               throw new SerializationException("Unrecognized m_version for ResultAttributeInfo deserialization: " + version.ToString());
            }

            // Fields that older versions lack get defaults here first, and the version blocks
            // below overwrite them.
            m_isAKey = false;
            m_suitableForTable = true;
            m_category = string.Empty;
            m_isComputed = false;

            // Version 0 uses different entry names without the m_ prefix, and it has no IsAKey
            // entry.
            if (version == 0)   // Never released; this block is a crash dump from development
            {
               m_abbreviatedName = info.GetString("AbbreviatedName");
               m_displayName = info.GetString("DisplayName");
               m_description = info.GetString("Description");
               m_type = (Type)info.GetValue("Type", typeof(Type));
               m_dataValueType = (DataValueType)info.GetValue("DataValueType", m_dataValueType.GetType());
               m_suitableForObjectLabel = info.GetBoolean("SuitableForPeakLabel");
            }
            if (version >= 2)
            {
               m_abbreviatedName = info.GetString("m_abbreviatedName");
               m_displayName = info.GetString("m_displayName");
               m_description = info.GetString("m_description");
               m_type = (Type)info.GetValue("m_type", typeof(Type));
               m_dataValueType = (DataValueType)info.GetValue("m_dataValueType", m_dataValueType.GetType());
               bool hasObjectLabelEntry = false;
               // Version 2 or later data may store the label flag under either name. Calling
               // GetBoolean on a missing name throws, so the name is checked first.
               foreach (SerializationEntry entry in info)
               {
                  if (entry.Name == "m_suitableForObjectLabel")
                  {
                     hasObjectLabelEntry = true;
                     break;
                  }
               }
               m_suitableForObjectLabel = info.GetBoolean(hasObjectLabelEntry ? "m_suitableForObjectLabel" : "m_suitableForPeakLabel");
               m_isAKey = info.GetBoolean("m_isAKey");
            }
            // Each later version only adds fields, so these checks accumulate. Version 5 data
            // passes all four blocks.
            if (version >= 3)
            {
               m_suitableForTable = info.GetBoolean("m_suitableForTable");
            }
            if (version >= 4)
            {
               m_category = info.GetString("m_category");
            }
            if (version >= 5)
            {
               m_isComputed = info.GetBoolean("m_isComputed");
            }
         }
         catch
         {
            // Rethrowing with a bare throw keeps the original stack trace; the catch has no other
            // effect.
            throw;
         }
      }

      #endregion

      /// <summary>
      /// Returns the abbreviated name of this attribute
      /// </summary>
      // ResultAttributeInfo has to be mutable, because it has to be constructed before its members are assigned values
      public string AbbreviatedName
      {
         get
         {
            return m_abbreviatedName;
         }
         set
         {
            m_abbreviatedName = value;
         }
      }

      /// <summary>
      /// The Category
      /// </summary>
      // ResultAttributeInfo has to be mutable, because it has to be constructed before its members are assigned values
      public string Category
      {
         get { return m_category; }
         set { m_category = value; }
      }

      // ResultAttributeInfo has to be mutable, because it has to be constructed before its members are assigned values
      public DataValueType DataValueType
      {
         get
         {
            return m_dataValueType;
         }
         set
         {
            m_dataValueType = value;
         }
      }

      // ResultAttributeInfo has to be mutable, because it has to be constructed before its members are assigned values
      public string Description
      {
         get { return m_description; }
         set { m_description = value; }
      }

      // ResultAttributeInfo has to be mutable, because it has to be constructed before its members are assigned values
      public string DisplayName
      {
         get { return m_displayName; }
         set { m_displayName = value; }
      }

      // ResultAttributeInfo has to be mutable, because it has to be constructed before its members are assigned values
      public bool IsAKey
      {
         get
         {
            return m_isAKey;
         }
         set
         {
            m_isAKey = value;
         }
      }

      /// <summary>
      /// Set to true if the attribute is the result of a computation,
      /// and false if it is measured and reported without any further
      /// significant calculation required.
      /// </summary>
      // ResultAttributeInfo has to be mutable, because it has to be constructed before its members are assigned values
      public bool IsComputed
      {
         get
         {
            return m_isComputed;
         }
         set
         {
            m_isComputed = value;
         }
      }

      // ResultAttributeInfo has to be mutable, because it has to be constructed before its members are assigned values
      public bool SuitableForObjectLabel
      {
         get
         {
            return m_suitableForObjectLabel;
         }
         set
         {
            m_suitableForObjectLabel = value;
         }
      }

      // ResultAttributeInfo has to be mutable, because it has to be constructed before its members are assigned values
      public bool SuitableForTable
      {
         get
         {
            return m_suitableForTable;
         }
         set
         {
            m_suitableForTable = value;
         }
      }

      // ResultAttributeInfo has to be mutable, because it has to be constructed before its members are assigned values
      public System.Type Type
      {
         get { return m_type; }
         set { m_type = value; }
      }

      #region ICloneable Members

      object ICloneable.Clone()
      {
         // Both Clone methods copy every field through the copy constructor, so the result is a
         // full copy of the value fields.
         return new ResultAttributeInfo(this);
      }

      #endregion

      public ResultAttributeInfo Clone()
      {
         return new ResultAttributeInfo(this);
      }
   }
}
