/*
 * Holds a display precision, a precision type plus a digit count, as a parameter with a current
 * and a default PrecisionInfo. Both are written to XML under Value and Default, with Digits in
 * invariant culture, and read back by element name. Validation requires Digits of at least 0, or
 * at least 1 when the type is Exponential. The copy constructor, CopyFrom and MakeClone build new
 * PrecisionInfo objects from the source's, whereas the interface Value and DefaultValue setters
 * store the object they are given.
 */
using System;
using Agilent.MassSpectrometry;
using System.Text;
using System.Xml;
using System.Globalization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Parameter that holds a display precision setting.
    /// </summary>
    [Serializable]
    public class PrecisionParameter : Parameter, IPrecisionParameter
    {
        readonly int m_version;
        
        private IPrecisionInfo m_value;
        private IPrecisionInfo m_defaultValue;

        /// <summary>
        /// Constructor.
        /// </summary>
        public PrecisionParameter()
            : base(LimitType.Inclusive, LimitType.Inclusive)
        {
            // Both fields start as separate PrecisionInfo objects with that class's own initial
            // settings.
            this.m_value = new PrecisionInfo();
            this.m_defaultValue = new PrecisionInfo();
        }

        /// <summary>
        /// Create a parameter that has the appropriate precsision
        /// </summary>
        /// <param name="precisionType">Precision type to store</param>
        /// <param name="digits">Number of Digits</param>
        public PrecisionParameter(DisplayPrecisionType precisionType, long digits)
            : base(LimitType.Inclusive, LimitType.Inclusive)
        {
            this.m_value = new PrecisionInfo();
            this.m_value.PrecisionType = precisionType;
            this.m_value.Digits = digits;
            // The default is a new PrecisionInfo built from the value, so the two fields never
            // share one object.
            this.m_defaultValue = new PrecisionInfo(this.m_value);
        }

        public PrecisionParameter(PrecisionParameter source)
        {
            // A null or non-PrecisionParameter source makes the as-cast in CopyFrom fail, which
            // throws ArgumentException.
            this.CopyFrom(source);
        }

        #region Serialization

        protected override void WriteSubClassXml(XmlWriter writer)
        {
            writer.WriteStartElement("Value");
            // The precision type is written by enum name, which ReadPrecisionInfo parses back with
            // Enum.Parse.
            writer.WriteElementString("PrecisionType", this.m_value.PrecisionType.ToString());
            writer.WriteElementString("Digits", this.m_value.Digits.ToString(CultureInfo.InvariantCulture));
            writer.WriteEndElement();
            writer.WriteStartElement("Default");
            writer.WriteElementString("PrecisionType", this.m_defaultValue.PrecisionType.ToString());
            writer.WriteElementString("Digits", this.m_defaultValue.Digits.ToString(CultureInfo.InvariantCulture));
            writer.WriteEndElement();
        }

        protected override void ReadSubClassXml(XmlReader reader)
        {
            // Steps onto the enclosing element so the loop below sees its Value and Default
            // children.
            if (reader.ReadState == ReadState.Initial)
            {
                reader.Read();
            }

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement())
                {
                    switch (reader.LocalName)
                    {
                        // Each recognized element replaces its field; unknown names are ignored
                        // and a missing element leaves its field unchanged.
                        case "Value":
                            this.m_value = this.ReadPrecisionInfo(reader.ReadSubtree());
                            break;
                        case "Default":
                            this.m_defaultValue = this.ReadPrecisionInfo(reader.ReadSubtree());
                            break;
                    }
                }
            }
        }

        protected IPrecisionInfo ReadPrecisionInfo(XmlReader reader)
        {
            // Starts from a fresh PrecisionInfo, so a missing PrecisionType or Digits child keeps
            // that object's initial setting.
            IPrecisionInfo info = new PrecisionInfo();

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement())
                {
                    string vString;

                    switch (reader.LocalName)
                    {
                        case "PrecisionType":
                            vString = reader.ReadString();
                            // Enum.Parse is case-sensitive here and throws ArgumentException for a
                            // name that is not a DisplayPrecisionType member.
                            info.PrecisionType = (DisplayPrecisionType)Enum.Parse(typeof(DisplayPrecisionType), vString);
                            break;
                        case "Digits":
                            vString = reader.ReadString();
                            // XmlConvert.ToInt64 throws on text that is not an integer or is out
                            // of range for long.
                            info.Digits = XmlConvert.ToInt64(vString);
                            break;
                    }
                }
            }

            // Closing a reader made by ReadSubtree leaves the outer reader on that subtree's end
            // element, so the outer loop continues from there.
            reader.Close();
            return info;
        }

        #endregion

        /// <summary>
        /// Return this precision as a string in the format of PrecisionType(Digits)
        /// </summary>
        /// <returns>The precisiontype and then the digits inside parenthesis</returns>
        public override string ToString()
        {
            // For an Exponential type with Digits 3, the result is "Exponential(3)".
            StringBuilder sb = new StringBuilder();

            sb.Append(this.m_value.PrecisionType.ToString());
            sb.AppendFormat("({0})", this.m_value.Digits);

            return (sb.ToString());
        }

		public override bool Equals(IParameter other)
		{
			lock (this)
			{
				// The explicit interface Equals runs; a parameter that is not an
				// IPrecisionParameter casts to null and gives false.
				return ((IPrecisionParameter)this).Equals(other as IPrecisionParameter);
			}
		}

        protected override IParameter MakeClone()
        {
            return new PrecisionParameter(this);
        }

        public override bool Validate()
        {
            string message;
            // Only the current value is checked; the default is not validated.
            bool valid = this.IsValueValid(this.m_value, out message);

            if (valid)
            {
                IsValid = true;
                this.m_validationMessage = string.Empty;
            }
            else
            {
                this.IsValid = false;
                // The limit text from IsValueValid, such as ">= 1", is inserted into the resource
                // message.
                this.m_validationMessage = string.Format(CultureInfo.CurrentUICulture, Resources.Number_Of_Digits_Must_Be, message);
            }

            return valid;
        }

        // for custom validation
        public bool IsValueValid(IPrecisionInfo info)
        {
            string message;
            return this.IsValueValid(info, out message);
        }

        /// <summary>
        /// Exponential needs at least 1 digit and every other type at least 0. For Exponential with
        /// Digits 0, 0 &gt;= 1 fails and the message is "&gt;= 1"; for any other type with Digits 0
        /// the check passes.
        /// </summary>
        private bool IsValueValid(IPrecisionInfo info, out string message)
        {
            long minValue = 0;

            if (info.PrecisionType == DisplayPrecisionType.Exponential)
            {
                minValue = 1;
            }

            if (info.Digits >= minValue)
            {
                message = string.Empty;
                return true;
            }

            message = string.Format(CultureInfo.CurrentUICulture, ">= {0}", minValue);
            return false;
        }

        /// <summary>
        /// Description of limit for this parameter - for GUI use.
        /// </summary>
        /// <param name="withType">Include type name</param>
        /// <returns>String describing limits.</returns>
        public override string LimitString(bool withType)
        {
            if (withType)
            {
                // This text states the same bounds that IsValueValid enforces.
                return "a number >= 0 (or >= 1 for Exponential)";
            }

            return ">= 0 (or >= 1 for Exponential)";
        }

        public override void CopyFrom(IParameter source)
        {
            lock (this)
            {
                // Only an exact PrecisionParameter is accepted; any other type or null throws
                // ArgumentException.
                PrecisionParameter precisionSource = source as PrecisionParameter;
                if (precisionSource == null)
                {
                    throw new ArgumentException("Source parameter was not of type PrecisionParameter");
                }
                // need copy constructor
                this.m_value = new PrecisionInfo(precisionSource.m_value);
                this.m_defaultValue = new PrecisionInfo(precisionSource.m_defaultValue);

                // Base-class state is copied after both precision objects.
                base.CopyFrom(source);
            }
        }

        protected override object ValueObject
        {
            get { return this.m_value; }
        }

        protected override object DefaultValueObject
        {
            get { return this.m_defaultValue; }
        }

        public override void SetToDefault()
        {
            // Stores a clone, so later changes through Value do not alter the default; no change
            // event is raised here.
            this.m_value = this.m_defaultValue.Clone();
        }

        #region IPrecisionParameter Members
        
        IPrecisionParameter IPrecisionParameter.Clone()
        {
            return this.MakeClone() as IPrecisionParameter;
        }

        IPrecisionInfo IPrecisionParameter.DefaultValue
        {
            get
            {
                return this.m_defaultValue;
            }
            set
            {
                // Stored by reference with no validation.
                this.m_defaultValue = value;
            }
        }

        bool IPrecisionParameter.Equals(IPrecisionParameter other)
        {
            if (other == null)
            {
                return false;
            }

            // Unequal if the current value, the default or the base-class state differs.
            if ((!this.m_value.Equals(other.Value)) || (!this.m_defaultValue.Equals(other.DefaultValue)) || (!base.Equals(other)))
            {
                return false;
            }

            return true;
        }

        IPrecisionInfo IPrecisionParameter.Value
        {
            get
            {
                return this.m_value;
            }
            set
            {
                // Any digit count is stored here; the range is enforced only when Validate runs.
                this.m_value = value;
            }
        }

        #endregion

        #region ICloneable Members

        object ICloneable.Clone()
        {
            // The non-generic Clone also goes through MakeClone and returns a new
            // PrecisionParameter as object.
            return this.MakeClone();
        }

        #endregion
    }
    // end class PrecisionParameter
}
