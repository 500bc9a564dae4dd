using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
namespace Agilent.MassSpectrometry.DataAnalysis 
{
  /// <summary>
  /// DeconvolutedDARMsPeak - An object that represents a deconvoluted peak with DAR extraction-data
  /// </summary>
  /// <remarks> This class maintains a set of attribute values that are consistent with
  /// the attribute definitions for result type 'DeconvolutedDARMsPeak'. 
  /// As a general rule, to get or set any attribute value should use the indexer method 
  /// provided by <see cref="IPeak"/>interface.  
  /// </remarks>  
  /// <seealso cref="DeconvolutedDARMsPeakAttributeDefinitions"/>,
  /// <seealso cref="PeakBase.AttributeValue(ResultAttribute)"/>,
  /// <seealso cref="PeakBase.AttributeInfo(ResultAttribute)"/>
  [Serializable]
  public class DeconvolutedDARMsPeak : DeconvolutedMsPeak, IDeconvolutedDARMsPeak, ISerializable
  {
    #region Constructors
    /// <summary>
    /// Initializes a new instance of <see cref="DeconvolutedDARMsPeak"/> class.
    /// </summary>
    public DeconvolutedDARMsPeak()
      {
          // The default constructor sets up the attribute definitions and units with no extra unit
          // pairs.
          InitializeInstance(null);
      }
    #endregion Constructors

    #region Private


    /// <summary>
    /// Initializes a new instance of <see cref="DeconvolutedDARMsPeak"/> class.
    /// </summary>
    /// <param name="upList"> A list containing a pairs of (DataUnit;DataValueType).</param>
    public DeconvolutedDARMsPeak(List<IUnitsAndPrecision> upList)
      {
          InitializeInstance(upList);
      }
      
      private void InitializeInstance(List<IUnitsAndPrecision> upList)
      {
          // Points the value dictionary at the shared definitions before the units dictionary is
          // set up.
          ResultAttributeValueDictionary.AttrDefDictionary = DeconvolutedDARMsPeakAttributeDefinitions;

          VInitializeUnitDictionary();
          // Each pair from the list is added on top of the default units. The dictionary is then
          // assigned back so the setter sees the change.
          if (upList != null)
          {
              IUnitDictionary unitsDict = UnitsDictionary;
              foreach (IUnitsAndPrecision up in upList)
              {
                  unitsDict.Add(up.DataValueType, up.DataUnit);
              }
              UnitsDictionary = unitsDict;
          }
      }

    /// <summary>
    /// Builds the shared definitions once per type, before any instance is made.
    /// </summary>
    static DeconvolutedDARMsPeak()
      {
          CreateAttributeDefinitions();
      }
    /// <summary>
    /// Initializes a new instance of <see cref="DeconvolutedDARMsPeak"/> class .
    /// </summary>
    /// <param name="source">An instance of type <see cref="DeconvolutedDARMsPeak"/>.</param>
    public DeconvolutedDARMsPeak(DeconvolutedDARMsPeak source)
      : base(source)
      {
      }
    #endregion Constructors
    #region Data Members, Attributes, Properties, Indexers, Events and Delegates
    //! <summary>  The <see cref="AttributeDefinitions" /> object that defines this type of <see cref="PeakBase">.  
    //!            This object is shared by every instance of this type.</see>  
    //!  </summary>
    private static AttributeDefinitions m_s_attrDefs;
    #endregion Private
    #region Public Interface 


    #region  Public static fields, properties, indexers and delegates
    /// <summary>
    /// The set of attribute  definitions associated with the class <see cref="DeconvolutedDARMsPeak"/>
    /// </summary>
    /// <remarks> This set of attribute definitions is
    /// an 'AttributeDefinitions' object a copy of which is shared across all
    /// <see cref="DeconvolutedDARMsPeak"/> instances.</remarks>
    public static AttributeDefinitions DeconvolutedDARMsPeakAttributeDefinitions
    {
      get { return m_s_attrDefs; }
    }

    /// <summary>
    /// The set of attributes  definitions associated with the class <see cref="DeconvolutedDARMsPeak"/>
    /// </summary>
    public static IResultAttributeDefinitions PeakAttributeDefs
    {
        get
        {
            return m_s_attrDefs;
        }
    }

        #region Private Methods

        /// <summary>
        /// The four local attributes are added before the inherited ones. The cases below skip
        /// inherited attributes that do not apply to this peak type.
        /// </summary>
        private static void CreateAttributeDefinitions()
        {
            m_s_attrDefs = new AttributeDefinitions("DeconvolutedDARMsPeak");

            // Add non-inherited attributes:
            m_s_attrDefs.Add(ResultAttribute.UseInCal, typeof(bool), DataValueType.Ordinal, false/*isKey*/, false/*suitable for table*/);
            m_s_attrDefs.Add(ResultAttribute.DARPeakNumber, typeof(int), DataValueType.Ordinal, false/*isKey*/, false/*suitable for table*/);
            m_s_attrDefs.Add(ResultAttribute.Area, typeof(double), DataValueType.PeakArea, false/*isKey*/, false/*suitable for table*/);
            m_s_attrDefs.Add(ResultAttribute.DARAreaPercentage, typeof(double), DataValueType.AreaPercent, false/*isKey*/, false/*suitable for table*/);
           
            // The base type's definitions must already exist, since they are read here during this
            // type's static setup.
            AttributeDefinitions baseAttrDefs =DeconvolutedMsPeak.DeconvolutedMsPeakAttributeDefinitions;
            // Copy 'inherited' attribute defintions from within the heirarchy under this class;
            // ignore attributes that conflict.
            foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> pair in baseAttrDefs.Dictionary)
            {
                ResultAttributeInfo attrInfo = pair.Value;
                switch (pair.Key)
                { 
                    case ResultAttribute.Name:
                        break;
                    case ResultAttribute.MeasuredTofMzCentroid:  
                        break;
                    case ResultAttribute.SpectrumStartTime:
                        break;
                    case ResultAttribute.FileName:
                         break;
                    case ResultAttribute.AverageMzCentroid:
                        break;
                    case ResultAttribute.MzCentroid:
                         break;
                    case ResultAttribute.RtCentroid:
                         break;
                     case ResultAttribute.RtIntervalCmrt:
                         break;
                    case ResultAttribute.Abundance:
                        break;
                    case ResultAttribute.ChargeState:
                        break;
                    case ResultAttribute.NeutralMass:
                        break;
                    case ResultAttribute.NumAverageMasses:
                          break;
                    case ResultAttribute.NumIntegratedSamples:
                        break;
                    case ResultAttribute.ModificationMassesExisting:
                        break;
                    case ResultAttribute.ModificationsExisting:
                        break;
                    case ResultAttribute.ModificationPositionsUncertainExisting:
                        break;
                    case ResultAttribute.MhPlus:
                        break;
                    case ResultAttribute.ThresholdEstimate:
                        break;
                    case ResultAttribute.UseForCurveOverride:
                        break;
                    case ResultAttribute.Label:      // MS peak has a *property* called Label that is distinct from this one
                        break;
                    case ResultAttribute.SelectorPeakId:
                        break;
                    case ResultAttribute.SpectrumType:
                        break;
                    case ResultAttribute.Height:        // skip because MsPeak::Height requires rounding
                        break;
                    case ResultAttribute.SpectrumPolarity:
                        break;
                    case ResultAttribute.TotalIntensity:
                        break;
                    case ResultAttribute.ProportionalArea:
                        break;    
                    case ResultAttribute.Repeating:
                        break;
                    case ResultAttribute.RepeatingId:
                        break;
                    case ResultAttribute.SampleValue:
                        break;
                    case ResultAttribute.SpectrumDesign:
                        break;
                    case ResultAttribute.ExpressionProfileReason:
                        break;
                    case ResultAttribute.MzCentroidUncertainty:
                          break;
                    case ResultAttribute.MzCentroidClosestMass:
                         break;              
                    case ResultAttribute.MzCentroidClosestMassUncertainty:
                        break;

                    case ResultAttribute.MzCentroid1AmuUncertainty:
                        break; 
                    case ResultAttribute.MzCentroid1AmuClosestMass:
                         break;
                    case ResultAttribute.MzCentroid1AmuClosestMassUncertainty:
                        break;
                      case ResultAttribute.MzCentroidAverageMass:
                        break;
                    case ResultAttribute.MzCentroidAverageMassUncertainty:
                        break;
                    default:
                        // Inherited attributes not in the skip list are copied with their flags
                        // and an empty string in the second argument.
                        m_s_attrDefs.Add(pair.Key, String.Empty, attrInfo.Type, attrInfo.DataValueType,
                            attrInfo.SuitableForObjectLabel, attrInfo.IsAKey, attrInfo.SuitableForTable, attrInfo.IsComputed);
                        break;                        
                }
            }

            // Add locally-defined attributes that replace the inherited definitions:
            m_s_attrDefs.Add(ResultAttribute.StartX, typeof(double), DataValueType.Mass, false/*isKey*/, false/*suitable for table*/);
            m_s_attrDefs.Add(ResultAttribute.EndX, typeof(double), DataValueType.Mass, false/*isKey*/, false/*suitable for table*/);
            // DARPeakLabel is the only attribute here flagged as a key.
            m_s_attrDefs.Add(ResultAttribute.DARPeakLabel, typeof(string), DataValueType.Ordinal, true, false, false);
            m_s_attrDefs.Add(ResultAttribute.BaseLineOffsetExtraction, typeof(double), DataValueType.Ordinal, false/*isKey*/, false, false/*is not computed*/);
            m_s_attrDefs.Add(ResultAttribute.BaseLineSlopeExtraction, typeof(double), DataValueType.Ordinal, false/*isKey*/, false, false/*is not computed*/);
        }

        /// <summary>
        /// The explicit ISerializable entry point goes through the virtual method so each level of
        /// the type hierarchy writes its own data.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            VGetObjectData(info, context);
        }

        #endregion Private Methods

        #region Ctors and Methods
        #region Constructors
        // for serialization
        /// <summary>
        /// Initializes a new instance of <see cref="DeconvolutedDARMsPeak"/> class.
        /// </summary>
        protected DeconvolutedDARMsPeak(SerializationInfo info, StreamingContext context)
        {
            // Runs without calling a base constructor with the same arguments. All state is
            // restored through VDeserializeData.
            VDeserializeData(info, context);
        }
        #endregion Constructors
        #region Methods

        #region Protected
        /// <summary>
        /// For serialization.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected override void VGetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The prefix keeps this type's version entry apart from the entries written by base
            // types.
            string s = "DeconvolutedDARMsPeak+";
            base.VGetObjectData(info, context);
            info.AddValue(s + "m_version", m_version);
        }
        /// <summary>
        /// Deserialization.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected override void VDeserializeData(SerializationInfo info, StreamingContext context)
        {
            base.VDeserializeData(info, context);

            string myPrefix;
            // A version other than this type's current version (1) is rejected with an exception.
            int version = SerializationUtilities.ReadVersion(info, "DeconvolutedDARMsPeak", out myPrefix);
            if (version != m_version)
                throw new SerializationException("Unrecognized m_version for DeconvolutedDARMsPeak deserialization: " +
                    version.ToString(CultureInfo.CurrentUICulture));

            // Deserialized objects are reattached to the shared definitions, with default units.
            InitializeInstance(null);
        }

      #endregion Protected

        #region IDeconvolutedDARMsPeak Members
        /// <summary>
        /// The casts throw if a value is missing or of a different type from the one defined for
        /// the attribute.
        /// </summary>
        bool IDeconvolutedDARMsPeak.UseInCal
        {
            get
            {
                return ((bool)(ResultAttributeValueDictionary[(ResultAttribute.UseInCal)]));
            }
            set
            {
                ResultAttributeValueDictionary[(ResultAttribute.UseInCal)] = value;
            }
        }

        int IDeconvolutedDARMsPeak.DARPeakNumber
        {
            get
            {
                return ((int)(ResultAttributeValueDictionary[ResultAttribute.DARPeakNumber]));
            }
            set
            {
                ResultAttributeValueDictionary[(ResultAttribute.DARPeakNumber)] = value;
            }
        }

        string IDeconvolutedDARMsPeak.DARPeakLabel
        {
            get
            {
                return ((string)(ResultAttributeValueDictionary[ResultAttribute.DARPeakLabel]));
            }
            set
            {
                ResultAttributeValueDictionary[ResultAttribute.DARPeakLabel] = value;
            }
        }

        double IDeconvolutedDARMsPeak.DARAreaPercentage
        {
            get
            {
                return ((double)(ResultAttributeValueDictionary[(ResultAttribute.DARAreaPercentage)]));
            }
            set
            {
                ResultAttributeValueDictionary[(ResultAttribute.DARAreaPercentage)] = value;
            }
        }

        double IDeconvolutedDARMsPeak.BaseLineOffset
        {
            get
            {
                return ((double)(ResultAttributeValueDictionary[ResultAttribute.BaseLineOffsetExtraction]));
            }
            set
            {
                ResultAttributeValueDictionary[ResultAttribute.BaseLineOffsetExtraction] = value;
            }
        }

        double IDeconvolutedDARMsPeak.BaseLineSlope
        {
            get
            {
                return ((double)(ResultAttributeValueDictionary[ResultAttribute.BaseLineSlopeExtraction]));
            }
            set
            {
                ResultAttributeValueDictionary[ResultAttribute.BaseLineSlopeExtraction] = value;
            }
        }

        #endregion IDeconvolutedDARMsPeak Members
        #region     Methods that must be implemented by a non-abstract derived class
        /// <summary>
        /// The base copy runs first. A source of any other type is then rejected, though the base
        /// copy has already taken place.
        /// </summary>
        protected override void VCopyFromSource(IPeak source)
        {
            base.VCopyFromSource(source);

            DeconvolutedDARMsPeak srcD = source as DeconvolutedDARMsPeak;
            if (srcD == null)
            {                
                throw new ArgumentException(BaseUtilities.GetResourceString("Parameter_Is_Not_DeconvolutedDARMsPeak",true), "source");
            }  
        }
        /// <summary>
        /// This must be supplied by the derived class.  It should clone <i>this </i>using the protected copy constructor.
        /// </summary>
        /// <returns> A clone. </returns>
        protected override PeakBase VClone()
        {
            return new DeconvolutedDARMsPeak(this);
        }

        /// <summary>
        /// These attributes are answered through the typed properties. All others fall through to
        /// the base lookup.
        /// </summary>
        protected override object VAttributeValue(ResultAttribute attribute)
        {
            switch (attribute)
            {
                case ResultAttribute.DARPeakNumber:
                    return ((IDeconvolutedDARMsPeak)this).DARPeakNumber;
                case ResultAttribute.DARPeakLabel:
                    return ((IDeconvolutedDARMsPeak)this).DARPeakLabel;
                case ResultAttribute.StartX:
                    return ((IDeconvolutedMsPeak)this).StartX;
                case ResultAttribute.EndX:
                    return ((IDeconvolutedMsPeak)this).EndX;
                case ResultAttribute.Area:
                    return ((IDeconvolutedMsPeak)this).Area;
                case ResultAttribute.DARAreaPercentage:
                    return ((IDeconvolutedDARMsPeak)this).DARAreaPercentage;
                default:
                    return base.VAttributeValue(attribute);
            }
        }
        /// <summary>
        ///  This must be supplied by the derived class.
        /// </summary>
        /// <returns> The <see cref="AttributeDefinitions" />object that defines this type of <see cref="PeakBase">.  </see></returns>        
        protected override AttributeDefinitions VGetAttributeDefinitions()
        {
            return DeconvolutedDARMsPeakAttributeDefinitions;
        }
        #endregion     Methods that must be implemented by a non-abstract derived class
        #endregion Ctors and Methods

        #endregion Public Interface
        #endregion Data Members, Attributes, Properties, Indexers, Events and Delegates

        #endregion Methods
        #region Data Members, Attributes, Properties, Indexers, Events and Delegates
        private int m_version = 1;
        #endregion Data Members, Attributes, Properties, Indexers, Events and Delegates
    }
}
