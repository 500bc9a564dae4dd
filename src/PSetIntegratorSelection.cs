using System;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  #region PSetIntegratorSelection
  /// <summary>
  /// Object for PSetIntegratorSelection.
  /// </summary>
  [Serializable]
  public partial class PSetIntegratorSelection : ParameterSet, IPSetIntegratorSelection
  {
    #region declaration
    private readonly int m_version;
    #endregion

    #region ctor/init

    /// <summary>
    /// Constructor.
    /// </summary>
    public PSetIntegratorSelection()
    {
      // The default constructor registers the integrator parameter up front, so reading
      // IntegratorAlgorithm on a new instance finds an entry under KeyIntegratorAlgorithm.
      CreateUseIntegrator(null);
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="source"></param>
    public PSetIntegratorSelection(PSetIntegratorSelection source) : base(source)
    {

    }

    /// <summary>
    /// Create a new instance.
    /// </summary>
    /// <returns></returns>
    protected override IParameter MakeClone()
    {
      return new PSetIntegratorSelection(this);
    }
     
    #endregion

    #region Validate
    /// <summary>
    /// Verify.
    /// </summary>
    /// <returns></returns>
    public override bool Validate()
    {
      lock (this)
      {
        bool baseResult = base.Validate();

        return baseResult;
      }
    }
    #endregion
    
    #region reading object
    /// <summary>
    /// Reads in obsolete parameters. These were persisted,
    /// but not validated. The integrator algorithm used to be selectable. UseRTEIntegrator was a Boolean parameter.
    /// This code will convert the Boolean to an enum for us to propogate in the code, so we no longer need to create a silly pset that wastes memory.
    /// </summary>
    /// <param name="paramUsageKey"></param>
    /// <param name="reader"></param>
    protected override void VReadObsoleteParameter(string paramUsageKey, XmlReader reader)
    {
      // Only the old UseRTEIntegrator key is handled here. Any other obsolete key is skipped
      // without changing any value.
      if (paramUsageKey == KeyUseRTEIntegrator)
      {
        // The temporary parameter exists only to parse the saved Boolean. The saved value is then
        // mapped to the enum, so no UseRTEIntegrator parameter stays in the set.
        BoolParameter useRteIntegrator = new BoolParameter(true);
        // ReadSubtree keeps the nested read inside the element for this key.
        useRteIntegrator.ReadXml(reader.ReadSubtree());
        if (useRteIntegrator.Value)
        {
          IntegratorAlgorithm = IntegratorAlgorithm.Rte;
        }
        else
        {
          // A saved false becomes LeastSquare here in every case. The UseRTEIntegrator setter
          // instead picks BkgndSubOnly for Qual, so old data and live assignments can end up with
          // different algorithms.
          IntegratorAlgorithm = IntegratorAlgorithm.LeastSquare;
        }
      }
    }
    #endregion

    #region Clone
    /// <summary>
    /// Clone.
    /// </summary>
    /// <returns></returns>
    public IPSetIntegratorSelection Clone()
    {
      return MakeClone() as IPSetIntegratorSelection;
    }
    #endregion

    #region Equals
    /// <summary>
    /// Test two instances of the parameter set for equality.
    /// Two instances are considered to be equal if:
    ///   1. Both are null
    ///   2. The classes of the instances are equal
    ///   3. All children are of equal value
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public bool Equals(IPSetIntegratorSelection other)
    {
      return base.Equals(other);
    }
    #endregion

    #region properties

    /// <summary>
    /// Don't use for persisted data! Required for two obsoleted methods. UseRTEIntegrator can be true or false. Implements backward compatibility. Now use IntegratorAlgorithm enum.
    /// </summary>
    public bool UseRTEIntegrator
    {
      get
      {
        // Only Rte reads as true. Every other algorithm, including BkgndSubOnly, reads as false.
        bool isRte = IntegratorAlgorithm.Equals(IntegratorAlgorithm.Rte); 
        return isRte;
      }
      set
      {
        if (value)
        {
          IntegratorAlgorithm = IntegratorAlgorithm.Rte;
        }
        else
        {
          // For a false assignment the resulting algorithm depends on the application
          // configuration, so reading the property back never restores a specific non-Rte choice.
          if (AppFeatureConfig.IsQual())
          {
            IntegratorAlgorithm = IntegratorAlgorithm.BkgndSubOnly;
          }
          else
          {
            IntegratorAlgorithm = IntegratorAlgorithm.LeastSquare;
          }
        }
      }
    }

    /// <summary>
    /// Get or set the integrator to be used to calculate the area of the peaks in a chromatogram. 
    /// </summary>
    public IntegratorAlgorithm IntegratorAlgorithm
    {
      get
      {
        // The cast result is not null-checked. This relies on VGetParameter having created the
        // entry under this key as an IEnumParameter.
        IEnumParameter<IntegratorAlgorithm> param = this[KeyIntegratorAlgorithm] as IEnumParameter<IntegratorAlgorithm>;
        return param.Value;
      }
      set
      {
        IEnumParameter<IntegratorAlgorithm> param = this[KeyIntegratorAlgorithm] as IEnumParameter<IntegratorAlgorithm>;
        param.Value = value;
      }
    }

    #endregion



    /// <summary>
    /// Key for reading old data. UseRTEIntegrator can be true or false. Implements backward compatibility. Now use IntegratorAlgorithm enum.
    /// </summary>
    private static readonly string KeyUseRTEIntegrator = "UseRTEIntegrator";
    public static readonly string KeyIntegratorAlgorithm = "IntegratorAlgorithm";

    /// <summary>
    /// Get parameter.
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    protected override IParameter VGetParameter(string key)
    {
      // Any lookup of the algorithm key goes through CreateUseIntegrator first. It is passed null
      // when the key is missing, or the existing parameter otherwise, so the entry is created or
      // refreshed before the base lookup returns it.
      if (key == KeyIntegratorAlgorithm)
      {
        if (!ContainsKey(key))
        {
          CreateUseIntegrator(null);
        }
        else
        {
          EnumParameter<IntegratorAlgorithm> param = GetParameter(KeyIntegratorAlgorithm) as EnumParameter<IntegratorAlgorithm>;
          CreateUseIntegrator(param);
        }
      }
      return base.VGetParameter(key);
    }

    /// <summary>
    /// With null, registers the integrator choice with Rte; both paths set the default and display name.
    /// </summary>
    private void CreateUseIntegrator(EnumParameter<IntegratorAlgorithm> param)
    {
      if (param == null)
      {
        SetParameter(KeyIntegratorAlgorithm, new EnumParameter<IntegratorAlgorithm>(IntegratorAlgorithm.Rte, IntegratorAlgorithm.Rte));
        param = GetParameter(KeyIntegratorAlgorithm) as EnumParameter<IntegratorAlgorithm>;
      }
      param.DefaultValue = IntegratorAlgorithm.Rte;
      param.DisplayName = Resources.PSetIntegratorSelection_IntegratorSelection;
    }
  }
  #endregion
}
