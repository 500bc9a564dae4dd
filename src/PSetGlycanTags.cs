using System.Diagnostics.CodeAnalysis;
using Agilent.MassSpectrometry.DataAnalysis;
using System;
using System.Security;

#pragma warning disable 618

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// Defines the list of possible glycan 'tags' and the current selection structure.
  /// </summary>
  /// <threadsafety static="true" instance="false"/>
  [Serializable]
  [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
  public class PSetGlycanTags
    : ParameterSet,
      IPSetGlycanTags
  {
    /// <summary>
    /// Key for <see cref="Kind"/>.
    /// </summary>
    public static readonly string KeyKind = "Kind";

    /// <summary>
    /// Key for <see cref="CustomTags"/>.
    /// </summary>
    public static readonly string KeyCustomTags = "CustomTags";

    /// <summary>
    /// Key for <see cref="SelectedCustomTag"/>.
    /// </summary>
    public static readonly string KeySelectedCustomTag = "SelectedCustomTag";

    private readonly int m_version = 0;

    /// <summary>
    /// This set has no default constructor here; instances come only from copying or
    /// deserialization.
    /// </summary>
    private int Version
    {
      get { return m_version; }
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    public PSetGlycanTags(PSetGlycanTags source)
      : base(source)
    {
      UpdateReportableFlags();
    }


    /// <summary>
    /// Gets or sets the kind of glycan tag.
    /// </summary>
    public GlycanTag Kind
    {
      get
      {
        IEnumParameter<GlycanTag> enumParameter = this[KeyKind] as IEnumParameter<GlycanTag>;
        return enumParameter.Value;
      }
      set
      {
        IEnumParameter<GlycanTag> enumParameter = this[KeyKind] as IEnumParameter<GlycanTag>;
        enumParameter.Value = value;
      }
    }

    /// <summary>
    /// Gets or sets the current defined custom glycan tags.
    /// </summary>
    public ICoreList<string> CustomTags
    {
      get
      {
        IStringCollectionParameter enumParameter = this[KeyCustomTags] as IStringCollectionParameter;
        return enumParameter.Value;
      }
      set
      {
        IStringCollectionParameter enumParameter = this[KeyCustomTags] as IStringCollectionParameter;
        enumParameter.Value = value;
      }
    }

    /// <summary>
    /// Gets or sets the current glycan tag to use when <see cref="Kind"/> is set to
    ///  <see cref="GlycanTag.Custom"/>.
    /// </summary>
    public string SelectedCustomTag
    {
      get
      {
        IStringParameter enumParameter = this[KeySelectedCustomTag] as IStringParameter;
        return enumParameter.Value;
      }
      set
      {
        IStringParameter enumParameter = this[KeySelectedCustomTag] as IStringParameter;
        enumParameter.Value = value;
      }
    }

    #region ParameterSet

    /// <summary>
    /// Creates a copy of the set.
    /// </summary>
    /// <returns>New ParameterSet is a copy of the set.</returns>
    protected override IParameter MakeClone()
    {
      return new PSetGlycanTags(this);
    }


    #endregion ParameterSet

    #region IParameter

    /// <summary>
    /// Perform consistency checking on the set.
    /// </summary>
    /// <returns>True if the set is valid; false if the set is invalid.</returns>
    public override bool Validate()
    {
      lock (this)
      {
        bool valid = base.Validate();
        if (valid)
        {
          // Only a Custom kind needs an extra check. Built-in kinds need no formula, and a kind
          // outside these cases falls through as valid.
          switch (this.Kind)
          {
            case GlycanTag.N:
            case GlycanTag.O:
            case GlycanTag.Versatile:
              break;

            case GlycanTag.Custom:
              // An empty or unparsable selected tag makes the whole set invalid and sets the
              // message shown to the user.
              if (!ValidateCustomFormula())
              {
                base.ValidationMessage = Resources.PSetGlycanTags_InvalidCustomTag;
                valid = false;
              }
              break;
          }

        }

        base.IsValid = valid;
        return valid;
      }
    }
    #endregion IParameter

    #region Private Implementation

    private bool ValidateCustomFormula()
    {
      // A tag counts as valid whenever Molecule.Parse returns a non-null molecule.
      return Molecule.Parse(this.SelectedCustomTag) != null;
    }

    private void UpdateReportableFlags()
    {
      // Sets the reportable flag on the copy as well, since the copy constructor calls this.
      this[KeyKind].IsReportable = true;
      this[KeyCustomTags].IsReportable = true;
      this[KeySelectedCustomTag].IsReportable = true;
    }

    #endregion Private Implementation

    #region IPSetGlycanTags Members

    /// <summary>
    /// Returns a typed copy of this paramterset.
    /// Returns new instance that is a copy of this instance.
    /// </summary>
    /// <returns>New instance that is a copy of this instance.</returns>
    /// <remarks>This is a (CLS-Compliant) adaptor to the ICloneable() member.</remarks>
    public IPSetGlycanTags Clone()
    {
      return this.MakeClone() as IPSetGlycanTags;
    }


    /// <summary>
    /// Finds out if the other object is equal to this one.
    /// </summary>
    public bool Equals(IPSetGlycanTags other)
    {
      return base.Equals(other);
    }

    #endregion
  }
}

#pragma warning restore 618
