namespace Agilent.MassSpectrometry.DataAnalysis
{
   using System;
   using System.Drawing;
   using System.Globalization;
   using System.Text;

   /// <summary>
   /// Container class for line drawing properties.
   /// </summary>
   /// <remarks>LineDefinition is a simple container object used to define
   /// the attributes of a line as color, weight, and pattern.
   /// </remarks>
   [Serializable]
   public class LineDefinition : ILineDefinition, ICloneable
   {
      /// <summary>
      /// The version number
      /// </summary>
      readonly int m_version;
      /// <summary>
      /// The default is black, weight 1 and a solid pattern. The Color setter maps Transparent to
      /// Black, but the constructors assign color directly and can store Transparent.
      /// </summary>
      Color m_color;
      double m_weight;
      LinePattern m_pattern;

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <remarks>Defines a default LineDefinition object.
      /// </remarks>
      public LineDefinition()
      {
         m_color = Color.Black;
         m_weight = 1f;
         m_pattern = LinePattern.Solid;
      }

      /// <summary>
      /// Constructor that takes supplies initial values for the public properties.
      /// </summary>
      public LineDefinition(Color color, LinePattern pattern, double weight)
      {
         m_color = color;
         m_pattern = pattern;
         m_weight = weight;
      }

      /// <summary>
      /// Construct a LineDefinition from an existing one.
      /// </summary>
      /// <param name="source">The object from which to clone this.</param>
      /// <remarks>The copy is made through copy attributes.  Any modifications
      /// made to either one will not affect the other.</remarks>
      public LineDefinition(ILineDefinition source)
      {
         CopyFrom(source);
      }

      /// <summary>
      /// Returns a string representation of the object.
      /// </summary>
      /// <remarks>ToString() is primarily meant for debugging and does not
      /// neccessarily return a value that should be parsed.
      /// </remarks>
      public override string ToString()
      {
         StringBuilder sb = new StringBuilder();
         sb.Append(m_color.ToString());
         // The weight is formatted with the UI culture, so the decimal separator depends on the
         // locale; this text is not meant for parsing.
         sb.AppendFormat(", {0}", m_weight.ToString(CultureInfo.CurrentUICulture));
         sb.AppendFormat(", {0}", m_pattern.ToString());
         return sb.ToString();
      }

      /// <summary>
      /// Returns true if this and obj are equal, false otherwise
      /// </summary>
      public override bool Equals(object other)
      {
         // The lock guards only this instance; the other object is read without a lock.
         lock (this)
         {
            return this.Equals(other as ILineDefinition);
         }
      }

      /// <summary>
      /// Returns the HashCode for this instance.
      /// </summary>
      public override int GetHashCode()
      {
         // The hash is by reference while Equals compares values, so equal definitions can hash
         // differently and do not work as dictionary keys.
         return base.GetHashCode();
      }

      /// <summary>
      /// The color used to draw the line.
      /// </summary>
      public Color Color
      {
         get
         {
            return m_color;
         }
         set
         {
            // Color is compared by name, so any color named Transparent becomes Black, and a line
            // is never drawn invisible through this setter.
            m_color = (value.Name == Color.Transparent.Name) ? Color.Black : value;
         }
      }

      /// <summary>
      /// Gets or sets the line pattern.
      /// </summary>
      /// <seealso cref="LinePattern"/>
      public LinePattern Pattern
      {
         get
         {
            return m_pattern;
         }
         set
         {
            m_pattern = value;
         }
      }

      /// <summary>
      /// Factor that scales the thickness of the line.
      /// </summary>
      /// <remarks>A factor of 1.0 implies a line of normal thickness.
      /// A factor between 0.0 and 1.0 will result in a thinner line.  Negative
      /// numbers make no sense, and values > 1.0 will result in greatly
      /// thicker lines.
      /// </remarks>
      public double Weight
      {
         get
         {
            return m_weight;
         }
         set
         {
            m_weight = value;
         }
      }

      /// <summary>
      /// Returns a cloned copy of this.
      /// </summary>
      /// <returns>
      /// A LineDefinition that can be modified without consequences to the source.
      /// </returns>
      ILineDefinition ILineDefinition.Clone()
      {
         return MakeClone();
      }

      /// <summary>
      /// Returns a cloned copy of this.
      /// </summary>
      /// <returns>
      /// A LineDefinition that can be modified without consequences to the source.
      /// </returns>
      /// <seealso cref="LineDefinition.Clone()"/>
      public LineDefinition Clone()
      {
         // MakeClone always builds a LineDefinition, so this cast does not yield null.
         return MakeClone() as LineDefinition;
      }

      /// <summary>
      /// Returns a boolean value representing you guessed it, checks for object equality
      /// </summary>
      public Boolean Equals(ILineDefinition other ) 
      {
           // Only LineDefinition instances can compare equal; other ILineDefinition
           // implementations with the same values give false.
           LineDefinition rhs = other as LineDefinition;
           if (rhs == null) return false;

         // Weights are compared exactly as doubles, and Color equality also takes the color's name
         // and kind into account, not only its ARGB value.
         if (m_color != rhs.m_color ||
            m_pattern != rhs.m_pattern ||
            m_weight != rhs.m_weight) return false;

         return true;
      }

      /// <summary>
      /// Set the state of this instance from the values in source.
      /// </summary>
      /// <seealso cref="LineDefinition.CopyFrom"/>
      public void CopyFrom(ILineDefinition source)
      {
         // Reading through the Color property copies the stored color as is, so the Transparent to
         // Black mapping is not applied on copy.
         m_color = source.Color;
         m_weight = source.Weight;
         m_pattern = source.Pattern;
      }

      #region ICloneable Members

      /// <summary>
      /// Implementation of ICloneable.
      /// </summary>
      object ICloneable.Clone()
      {
         return MakeClone();
      }

      /// <summary>
      /// Performs a copy construction and returns the new instance as an ILineDefinition.
      /// </summary>
      private ILineDefinition MakeClone()
      {
         return new LineDefinition(this);
      }

      #endregion

   }
}
