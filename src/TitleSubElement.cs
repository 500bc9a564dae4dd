using System;


namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Defines a TitleSubElement which can be displayed in a title bar of a chromatogram.
    /// TitleSubElement includes acqusition time, vial number, compound name, and image path.
    /// </summary>
    [Serializable]
    public class TitleSubElement : ITitleSubElement
    {
        int m_version = 0;
        private bool m_isOptional;
        private bool m_isEnabled;
        private TitleSubElementType m_subElementType;
        private string m_displayName = string.Empty;

        #region Methods

        /// <summary>
        /// Constructor to create a new instance of TitleSubElement.
        /// </summary>
        public TitleSubElement(TitleSubElementType subEleType, bool optional, bool enabled)
        {
            this.m_subElementType = subEleType;
            this.m_isOptional = optional;
            // A required element is always enabled; passing optional false with enabled false
            // still yields enabled true.
            if ((!optional) && (!enabled))  // Not optional means needed all the time.
            {
                this.m_isEnabled = true;
            }
            else
            {
                this.m_isEnabled = enabled;
            }
            // The display name is the enum name, and it is only carried over unchanged by the copy
            // constructor.
            this.m_displayName = subEleType.ToString();
        }

        /// <summary>
        /// Constructor to initialize a new instance of TitleSubElement class 
        /// using another TitleSubElement object.
        /// </summary>
        public TitleSubElement(TitleSubElement source)
        {
            if (source == null)
            {
                throw new System.ArgumentNullException("The source object for the copy constructor is null.");
            }

            this.m_isOptional = source.m_isOptional;
            this.m_isEnabled = source.m_isEnabled;
            this.m_displayName = source.m_displayName;
            this.m_subElementType = source.m_subElementType;
        }

        #region IObjectCopy Members

        ///<Summary>
        ///Get a new instance of TitleSubElement which contains exact the same value for all the public properties.
        ///</Summary>
        public ITitleSubElement Clone()
        {
            return this.MakeClone();
        }

        #endregion

        #region ICloneable Members

        ///<Summary>
        ///Get a new instance of TitleSubElement which contains exact the same value for all the public properties.
        ///</Summary>
        object ICloneable.Clone()
        {
            return this.MakeClone();
        }

        /// <summary>
        /// Creates a new instance of TitleSubElement which contains exact the same value
        /// as the current one for all the public properties.
        /// </summary>
        /// <returns>A new instance of TitleSubElement , which contains exact the same value
        /// as the current one for all the public properties.</returns>
        private TitleSubElement MakeClone()
        {
            TitleSubElement retInstance = new TitleSubElement(this);
            return retInstance;
        }
        #endregion

        #endregion End of Methods

        #region Member Variables
        /// <summary>
        /// Gets titlesubelement type.
        /// </summary>
        public TitleSubElementType SubElementType
        {
            get
            {
                return this.m_subElementType;
            }
        }

        /// <summary>
        /// Gets display string of this subelement.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return this.m_displayName;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this sub-element is enable.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return this.m_isEnabled;
            }
            set
            {
                // Writes to a required element are ignored without an error, so it stays enabled
                // for its whole life.
                if (m_isOptional)  // Not optional means needed all the time.
                {
                    this.m_isEnabled = value;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this sub-element is optional.
        /// </summary>
        public bool IsOptional
        {
            get
            {
                return this.m_isOptional;
            }
        }
        #endregion End of Properties

        #region IEquatable<ITitleSubElement> implementation

        public bool Equals(ITitleSubElement other)
        {
            TitleSubElement compare = other as TitleSubElement;
            if (compare == null)
                return false;

            // DisplayName is not compared, so two elements differing only in display name are
            // equal.
            if (m_subElementType != compare.SubElementType
                || m_isEnabled != compare.m_isEnabled
                || m_isOptional != compare.m_isOptional)
                return false;

            return true;
        }

        #endregion IEquatable<ITitleSubElement> implementation

        public override bool Equals(object other)
        {
            if (other != null)
            {
                ITitleSubElement otherT = other as ITitleSubElement;
                if (otherT != null)
                {
                    // The cast repeats the one above, and any ITitleSubElement that is not a
                    // TitleSubElement is unequal.
                    return this.Equals(other as ITitleSubElement);
                }
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Hashing only the type keeps equal objects on equal hashes, since every field that
            // Equals compares agrees whenever the type agrees.
            return m_subElementType.GetHashCode();
        }

    }
}
