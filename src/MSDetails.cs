//*****************************************************************************
// Purpose:	class MSDetails
// A container class which encapsulates information about Mass Spectrometry
// data. This includes the type of the data being represented, whether the
// data is profile or centroided data, if there is data filtering, the type
// of ionization that is being used and the polarity.
//*****************************************************************************
using System;
using System.Xml;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using Agilent.MassSpectrometry;
using System.Security.Permissions;
using System.Globalization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// A collection of MS Metadata
	/// </summary>
	[Serializable]
	public sealed class MSDetails: ConsistencyBase, IMSDetails
	{
		//////////////////////////////////////////////////////
		// Private data members
		//////////////////////////////////////////////////////
		private readonly int m_version = 7;

		/// <summary>
		/// Holds the acquisition metadata of one mass spectrometry scan or spectrum: filter flags,
		/// collision and fragmentor settings, polarity, ionization, scan type, storage mode, m/z
		/// ranges, scan ids and more. It can act as a writable object or as a read-only view. A
		/// writable instance keeps its values in its own fields. A view made by ReadOnly fills none
		/// of its fields, forwards every stored-value getter to the object it wraps, and throws
		/// NotSupportedException from every stored-value setter. Values leave the object in three
		/// ways: binary serialization through VGetObjectData and the versioned deserialization
		/// constructor, copying through Clone or the copy constructor, and partial XML output
		/// through WriteXml.
		/// </summary>
		private bool m_isReadOnly;
		/// <summary>
		/// The object the getters read from while m_isReadOnly is true. For a view it is the
		/// wrapped source, and after the copy constructor it is the instance itself. The default
		/// constructor leaves it unassigned, which does not matter there because the getters only
		/// use it on a view.
		/// </summary>
		private IMSDetails m_writeableObject;

		private bool m_FilteredOnIonPolarity;
		private bool m_FilteredOnIonizationMode;
		private bool m_FilteredOnFragmentor;
		private bool m_FilteredOnCollisionEnergy;
		/// <summary>
		/// Starts at 1 in the default constructor, while the other counters and ids start at 0.
		/// </summary>
		private int m_MSStage;
		private bool m_dynamicCollisionEnergy;
		private bool m_dynamicFragmentor;
		/// <summary>
		/// Collision energy and fragmentor voltage are plain doubles, 0 by default. WriteXml
		/// formats them with the invariant culture, so 12.5 always appears as "12.5" whatever the
		/// thread culture is.
		/// </summary>
		private double m_collisionEnergy;
		private double m_fragmentorVoltage;
		private bool m_isCollisionEnergyFromAcqMethod;
		private bool m_isFragmentorVoltageFromAcqMethod;

		/// <summary>
		/// CopyFrom stores a clone of the source's collection. The MZOfInterest getter and setter,
		/// however, hand over the reference itself, because RangeCollection is a reference type, so
		/// whoever sets or reads it shares that collection with this instance.
		/// </summary>
		private RangeCollection m_mzOfInterest;
		private IonPolarity m_ionPolarity;
		private IonizationMode m_ionizationMode;
		private MSScanType m_MSScanType;
		private MSStorageMode m_MSStorageMode;

		private double m_abundanceLimit;
        /// <summary>
        /// Not exposed through IMSDetails. For that reason CopyFrom and the view's getter reach it
        /// only through a cast to MSDetails.
        /// </summary>
        private bool m_exclusionListWasUsed;
		private int m_numScanForExtractSpectrum;
        private FragmentationMode m_fragMode;
        private int m_chargeState;
        private int m_ScanID;
        private int m_ParentScanID;
        /// <summary>
        /// True in the default constructor, while every filter and dynamic flag starts false.
        /// </summary>
        private bool m_isPrimary;
        /// <summary>
        /// Fields marked OptionalField arrived in later stream versions. The deserialization
        /// constructor reads each one only when the stored version is at least its VersionAdded.
        /// When older streams lack them, isotope width, apex flag, nominal resolution and the quad
        /// flags get the default-constructor values there, and the DAR strings are not assigned.
        /// </summary>
        [OptionalField(VersionAdded = 2)]
        private double m_isotopeWidth;
        [OptionalField(VersionAdded = 5)]
        private bool m_calibratedOnApex;
        [OptionalField(VersionAdded = 5)]
        private int m_nominalMassResolution;
        [OptionalField(VersionAdded = 6)]
        private bool m_FilteredOnQuadDetectorGain;
        [OptionalField(VersionAdded = 6)]
        private bool m_FilteredOnQuadEMV;
        [OptionalField(VersionAdded = 7)]
        private string m_darAvgAbundance;
        [OptionalField(VersionAdded = 7)]
        private string m_darValue;

        /// <summary>
        /// Marked NonSerialized, so it never travels in a stream. No constructor here chains to
        /// another, so this initializer gives each new instance its own lock object, and the
        /// deserialization constructor assigns one as well.
        /// </summary>
        [NonSerialized] private object m_myLock = new object();

        #region ISerializable
        /// <summary>
        /// Rebuilds an instance from a stream written by VGetObjectData. For example, a stream
        /// stored at version 5 supplies isotope width, apex flag and nominal resolution from the
        /// data, while both quad filter flags stay false.
        /// </summary>
        public MSDetails(SerializationInfo info, StreamingContext context)
        {
            // Read first so the optional reads below can be gated on it. Every name passed to a
            // Get call must match a name added in VGetObjectData exactly; a missing name makes
            // SerializationInfo throw SerializationException.
            int version = info.GetInt32("m_version");
            m_isReadOnly = info.GetBoolean("m_isReadOnly");
            // For a view this restores the wrapped object, so a deserialized view still has a
            // source to forward its reads to.
            m_writeableObject = info.GetValue("m_writeableObject", typeof(IMSDetails)) as IMSDetails;
            m_FilteredOnIonPolarity = info.GetBoolean("m_FilteredOnIonPolarity");
            m_FilteredOnIonizationMode = info.GetBoolean("m_FilteredOnIonizationMode");
            m_FilteredOnFragmentor = info.GetBoolean("m_FilteredOnFragmentor");
            m_FilteredOnCollisionEnergy = info.GetBoolean("m_FilteredOnCollisionEnergy");
            m_MSStage = info.GetInt32("m_MSStage");
            m_dynamicCollisionEnergy = info.GetBoolean("m_dynamicCollisionEnergy");
            m_dynamicFragmentor = info.GetBoolean("m_dynamicFragmentor");
            m_collisionEnergy = info.GetDouble("m_collisionEnergy");
            m_fragmentorVoltage = info.GetDouble("m_fragmentorVoltage");
            m_isCollisionEnergyFromAcqMethod = info.GetBoolean("m_isCollisionEnergyFromAcqMethod");
            m_isFragmentorVoltageFromAcqMethod = info.GetBoolean("m_isFragmentorVoltageFromAcqMethod");
            m_mzOfInterest = info.GetValue("m_mzOfInterest", typeof(RangeCollection)) as RangeCollection;
            // Enum values are read with GetValue for their exact enum type and then unboxed by the
            // cast.
            m_ionPolarity = (IonPolarity)info.GetValue("m_ionPolarity", typeof(IonPolarity));
            m_ionizationMode = (IonizationMode)info.GetValue("m_ionizationMode", typeof(IonizationMode));
            m_MSScanType = (MSScanType)info.GetValue("m_MSScanType", typeof(MSScanType));
            m_MSStorageMode = (MSStorageMode)info.GetValue("m_MSStorageMode", typeof(MSStorageMode));
            m_abundanceLimit = info.GetDouble("m_abundanceLimit");
            m_exclusionListWasUsed = info.GetBoolean("m_exclusionListWasUsed");
			m_numScanForExtractSpectrum = info.GetInt32("m_numScanForExtractSpectrum");
            m_fragMode = (FragmentationMode)info.GetValue("m_fragMode", typeof(FragmentationMode));
            m_chargeState = info.GetInt32("m_chargeState");
            m_ScanID = info.GetInt32("m_ScanID");
            m_ParentScanID = info.GetInt32("m_ParentScanID");
            m_isPrimary = info.GetBoolean("m_isPrimary");

            // Optional fields need initialization
            m_isotopeWidth = double.NaN;
            // These starting values match the default constructor, so data written before these
            // fields existed reads the same as a freshly built object.
            m_nominalMassResolution = -1;
            m_calibratedOnApex = false;

            m_FilteredOnQuadDetectorGain = false;
            m_FilteredOnQuadEMV = false;

            // Each gate uses >=, so a stream of any later version, including 7 as written here,
            // also supplies the fields from every earlier version.
            if (version >= 2)
                m_isotopeWidth = info.GetDouble("m_isotopeWidth");

            if (version >= 5)
            {
                m_calibratedOnApex = info.GetBoolean("m_calibratedOnApex");
                m_nominalMassResolution = info.GetInt32("m_nominalMassResolution");
            }
            if (version >= 6)
            {
                m_FilteredOnQuadDetectorGain = info.GetBoolean("m_FilteredOnQuadDetectorGain");
                m_FilteredOnQuadEMV = info.GetBoolean("m_FilteredOnQuadEMV");
            }
            // Below version 7 nothing assigns the DAR strings in this constructor, so they keep
            // the default null rather than the empty strings the default constructor sets.
            if (version >= 7)
            {
                m_darAvgAbundance = info.GetString("m_darAvgAbundance");
                m_darValue = info.GetString("m_darValue");
            }

            // Create a new lock object for the new instance
            m_myLock = new object();
        }
        /// <summary>
        /// Under code access security this demand makes callers hold the serialization-formatter
        /// permission before the object's data can be extracted.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Routes through the virtual hook, so the base class's entries are added along with
            // this class's.
            VGetObjectData(info, context);
        }
        protected override void VGetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base entries are added first, then this class's entries under the same names the
            // deserialization constructor reads back.
            base.VGetObjectData(info, context);
            // m_version is readonly and its initializer runs in every constructor, so every stream
            // written here claims version 7. Raising it means adding a matching gated read in the
            // deserialization constructor.
            info.AddValue("m_version", m_version);
            info.AddValue("m_isReadOnly", m_isReadOnly);
            // Writing the forwarding target means a view is serialized together with the object it
            // wraps.
            info.AddValue("m_writeableObject", m_writeableObject);
            info.AddValue("m_FilteredOnIonPolarity", m_FilteredOnIonPolarity);
            info.AddValue("m_FilteredOnIonizationMode", m_FilteredOnIonizationMode);
            info.AddValue("m_FilteredOnFragmentor", m_FilteredOnFragmentor);
            info.AddValue("m_FilteredOnCollisionEnergy", m_FilteredOnCollisionEnergy);
            info.AddValue("m_MSStage", m_MSStage);
            info.AddValue("m_dynamicCollisionEnergy", m_dynamicCollisionEnergy);
            info.AddValue("m_dynamicFragmentor", m_dynamicFragmentor);
            info.AddValue("m_collisionEnergy", m_collisionEnergy);
            info.AddValue("m_fragmentorVoltage", m_fragmentorVoltage);
            info.AddValue("m_isCollisionEnergyFromAcqMethod", m_isCollisionEnergyFromAcqMethod);
            info.AddValue("m_isFragmentorVoltageFromAcqMethod", m_isFragmentorVoltageFromAcqMethod);
            info.AddValue("m_mzOfInterest", m_mzOfInterest);
            info.AddValue("m_ionPolarity", m_ionPolarity);
            info.AddValue("m_ionizationMode", m_ionizationMode);
            info.AddValue("m_MSScanType", m_MSScanType);
            info.AddValue("m_MSStorageMode", m_MSStorageMode);
            info.AddValue("m_abundanceLimit", m_abundanceLimit);
            info.AddValue("m_exclusionListWasUsed", m_exclusionListWasUsed);
            info.AddValue("m_numScanForExtractSpectrum", m_numScanForExtractSpectrum);
            info.AddValue("m_fragMode", m_fragMode);
            info.AddValue("m_chargeState", m_chargeState);
            info.AddValue("m_ScanID", m_ScanID);
            info.AddValue("m_ParentScanID", m_ParentScanID);
            info.AddValue("m_isPrimary", m_isPrimary);
            // The optional fields are always written, whatever they hold, because the stream
            // always claims version 7 and the reader will expect all of them.
            info.AddValue("m_isotopeWidth", m_isotopeWidth);
            info.AddValue("m_calibratedOnApex", m_calibratedOnApex);
            info.AddValue("m_nominalMassResolution", m_nominalMassResolution);
            info.AddValue("m_FilteredOnQuadDetectorGain", m_FilteredOnQuadDetectorGain);
            info.AddValue("m_FilteredOnQuadEMV", m_FilteredOnQuadEMV);
            info.AddValue("m_darAvgAbundance", m_darAvgAbundance);
            info.AddValue("m_darValue", m_darValue);
        }
        #endregion

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MSDetails()
		{
			// Sets every stored value explicitly. m_writeableObject is left unassigned, which is
			// harmless only because m_isReadOnly is false here and the getters then read these
			// fields.
			m_isReadOnly = false;
			m_FilteredOnIonPolarity = false;
			m_FilteredOnIonizationMode = false;
            m_FilteredOnFragmentor = false;
            m_FilteredOnCollisionEnergy = false;
            m_FilteredOnQuadEMV = false;
            m_FilteredOnQuadDetectorGain = false;
            m_dynamicCollisionEnergy = false;
            m_dynamicFragmentor = false;
			m_collisionEnergy = 0;
			m_fragmentorVoltage = 0;
			m_isCollisionEnergyFromAcqMethod = false;
			m_isFragmentorVoltageFromAcqMethod = false;

            // Starts with an empty collection rather than null, so WriteXml writes an empty
            // MZOfInterest element and CopyFrom, when copying from this instance, has a collection
            // to clone.
            m_mzOfInterest = new RangeCollection();                // GCCV1-1175
			// Polarity starts as Both, ionization and storage mode as None, scan type as Scan, and
			// MS stage as 1.
			m_ionPolarity = IonPolarity.Both;
			m_ionizationMode = IonizationMode.None;
            m_MSScanType = MSScanType.Scan;
            m_MSStorageMode = MSStorageMode.None;
			m_MSStage = 1;

			m_abundanceLimit = 0.0;
            m_exclusionListWasUsed = false;
            m_numScanForExtractSpectrum = 0;
			m_chargeState = 0;
            m_fragMode = FragmentationMode.None;
            m_isotopeWidth = double.NaN;
            m_calibratedOnApex = false;
            m_nominalMassResolution = -1;
            m_darAvgAbundance = string.Empty;
            m_darValue = string.Empty;

            m_ScanID = 0;
            m_ParentScanID = 0;
            m_isPrimary = true;
		}
        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source"></param>
        public MSDetails(IMSDetails source)
		{
            // Checked before CopyFrom, which reads every value through the source's getters and
            // would fail on null.
            if (source == null)
            {
                throw new ArgumentNullException("The source object for the copy constructor is null.");
            }

            // Make a copy of the source
            CopyFrom(source);

            // Mark this instance as writable
            m_isReadOnly = false;
            // Pointing the forwarding reference at itself keeps the rule that a writable instance
            // never forwards. Since CopyFrom also clones the range collection, later changes to
            // the source do not appear in this copy.
            m_writeableObject = this;
        }
        /// <summary>
        /// Used by ReadOnly to build a view. With asReadOnlyWrapper true, nothing is copied and
        /// every stored field stays at its CLR default (false, 0 or null), because this constructor
        /// does not run the default constructor. All reads are answered by the wrapped source
        /// instead, so the view follows later changes made to that source.
        /// </summary>
        private MSDetails(IMSDetails source, bool asReadOnlyWrapper)
        {
            if (source == null)
            {
                throw new ArgumentNullException("The source object for the copy constructor is null.");
            }

            if (asReadOnlyWrapper)
            {
                m_isReadOnly = true;
                // Only the reference is kept, so WriteXml and serialization through the view also
                // reach the wrapped object.
                m_writeableObject = source;
            }
            else
            {
                // Make a copy of the source
                CopyFrom(source);

                // Mark this instance as writable
                m_isReadOnly = false;
                m_writeableObject = this;
            }
        }
        /// <summary>
        /// Copies through the IMSDetails getters, so for a read-only source the values of the
        /// wrapped object are taken; ExclusionListWasUsed, which is not part of IMSDetails, is
        /// copied only from an MSDetails source.
        /// </summary>
        private void CopyFrom(IMSDetails source)
        {
            // IMSDetails
            m_FilteredOnIonPolarity = source.FilteredOnIonPolarity;
            m_FilteredOnIonizationMode = source.FilteredOnIonizationMode;
            m_FilteredOnFragmentor = source.FilteredOnFragmentor;
            m_FilteredOnCollisionEnergy = source.FilteredOnCollisionEnergy;
            m_FilteredOnQuadEMV = source.FilteredOnQuadEMV;
            m_FilteredOnQuadDetectorGain = source.FilteredOnQuadDetectorGain;

            m_dynamicCollisionEnergy = source.CollisionEnergyIsDynamic;
            m_dynamicFragmentor = source.FragmentorIsDynamic;
            m_collisionEnergy = source.CollisionEnergy;
            m_fragmentorVoltage = source.FragmentorVoltage;
            m_isCollisionEnergyFromAcqMethod = source.IsCollisionEnergyFromAcqMethod;
            m_isFragmentorVoltageFromAcqMethod = source.IsFragmentorVoltageFromAcqMethod;

            m_ionPolarity = source.IonPolarity;
            m_ionizationMode = source.IonizationMode;
            m_MSScanType = source.MSScanType;
            m_MSStorageMode = source.MSStorageMode;
            m_MSStage = source.MSStage;
            // The range collection is cloned so that the copy and the source do not share one
            // collection. Every other value copied here is an enum, a number, a bool or an
            // immutable string.
            m_mzOfInterest = source.MZOfInterest.Clone();

            m_abundanceLimit = source.AbundanceLimit;
            // A source that is not an MSDetails leaves this field at its CLR default of false,
            // because the constructors that call CopyFrom do not set it beforehand. For an
            // MSDetails view, the property read below forwards to the wrapped object.
            MSDetails msSource = source as MSDetails;
            if (msSource != null)
                m_exclusionListWasUsed = msSource.ExclusionListWasUsed;
            m_numScanForExtractSpectrum = source.NumScanForExtractSpectrum;
            m_chargeState = source.ChargeState;
            m_fragMode = source.FragmentationMode;

            m_ScanID = source.ScanID;
            m_ParentScanID = source.ParentScanID;

            m_isotopeWidth = source.IsotopeWidth;
            m_isPrimary = source.IsPrimary;
            m_calibratedOnApex = source.CalibratedOnApex;

            m_nominalMassResolution = source.NominalMassResolution;

            m_darAvgAbundance = source.DARAvgAbundance;
            m_darValue = source.DARValue;
        }

		//////////////////////////////////////////////////////
		// Public properties
		//////////////////////////////////////////////////////
        /// <summary>
        /// Indicates if the data was filtered on ion polarity
        /// 1 means filtered
        /// 0 means not filtered4.
        /// CoreTypes is using bool as well as TofDataAcquisition.
        /// </summary>
        public bool FilteredOnIonPolarity
        {
            get 
            { 
                // Every stored property follows this pattern: a view answers from the wrapped
                // object, any other instance from its own field, and getters take no lock. For
                // example, if the source's flag is true the view reads true, and after the source
                // is set to false the view reads false.
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.FilteredOnIonPolarity : m_FilteredOnIonPolarity; 
            }
            set
            {
                // Setters run one at a time on m_myLock, and Clone takes the same lock. The
                // read-only check sits inside the lock and before the write, so a view is never
                // changed. MarkAsChanged runs after every accepted write, even when the new value
                // equals the old one.
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_FilteredOnIonPolarity = value;
                    MarkAsChanged();
                }
            }
        }

        /// <summary>
        /// Indicates if the data was filtered on ion polarity
        /// 1 means filtered
        /// 0 means not filtered. 
        /// CoreTypes is using bool as well as TofDataAcquisition.
        /// </summary>
        public bool FilteredOnIonizationMode
        {
            get
            {
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.FilteredOnIonizationMode : m_FilteredOnIonizationMode;
            }
            set
            {
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_FilteredOnIonizationMode = value;
                    MarkAsChanged();
                }
            }
        }
        
		/// <summary>
		/// Indicates if the data was filtered internally on Fragmentor
		/// 1 means filtered
		/// 0 means not filtered
		/// 2 means not know, since all the Ion are shuttled through the tube lens
		/// </summary>
		public bool FilteredOnFragmentor
		{
			get 
			{
                // Filter flags are stored as given, with no link between them; setting one never
                // changes another.
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.FilteredOnFragmentor : m_FilteredOnFragmentor; 
			}
			set
			{
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_FilteredOnFragmentor = value;
                    MarkAsChanged();
                }
			}
		}

		/// <summary>
		/// Indicates if the data was filtered internally on collision energy
		/// 1 means filtered
		/// 0 means not filtered
		/// 2 means not know, since all the Ion are shuttled through the tube lens
		/// </summary>
		public bool FilteredOnCollisionEnergy
		{
			get 
			{
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.FilteredOnCollisionEnergy : m_FilteredOnCollisionEnergy; 
			}
			set
			{
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_FilteredOnCollisionEnergy = value;
                    MarkAsChanged();
                }
			}
		}

		/// <summary>
        /// Indicates if the data was filtered on compensation field (Quad specific)
		/// 1 means filtered
        /// 0 means not filtered. 
        /// TOFDataAcquisition is using bool, other one(DataAnalysisAPI is using Int)
		/// </summary>
		public bool FilteredOnCompensationField
		{
            // This property is specific for Quad only
            get { return false; }
		    // The value is discarded without the read-only check or MarkAsChanged. Setting true
		    // and reading back still yields false, even on a view.
		    set {}
		}

		/// <summary>
        /// Indicates if the data was filtered on compensation field (Quad specific)
		/// 1 means filtered
        /// 0 means not filtered. 
        /// TOFDataAcquisition is using bool, other one(DataAnalysisAPI is using Int)
		/// </summary>
        public bool FilteredOnDispersionField
		{
            // This property is specific for Quad only
            get { return false; }
		    // Like FilteredOnCompensationField, it always reads false and ignores writes.
		    set {}
		}

        /// <summary>
        /// Indicates if the data was filtered on Quad EMV (Quad specific)
        /// 1 means filtered
        /// 0 means not filtered. 
        /// TOFDataAcquisition is using bool, other one(DataAnalysisAPI is using Int)
        /// </summary>
        public bool FilteredOnQuadEMV
        {
            get 
            {
                // Added in stream version 6 and written by WriteXml. The compensation and
                // dispersion flags above, by contrast, are never stored.
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.FilteredOnQuadEMV : m_FilteredOnQuadEMV; 
            }
            set
            {
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_FilteredOnQuadEMV = value;
                    MarkAsChanged();
                }
            }
        }

        /// <summary>
        /// Indicates if the data was filtered on Quad EMV (Quad specific)
        /// 1 means filtered
        /// 0 means not filtered. 
        /// TOFDataAcquisition is using bool, other one(DataAnalysisAPI is using Int)
        /// </summary>
        public bool FilteredOnQuadDetectorGain
        {
            get 
            {
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.FilteredOnQuadDetectorGain : m_FilteredOnQuadDetectorGain; 
            }
            set
            {
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_FilteredOnQuadDetectorGain = value;
                    MarkAsChanged();
                }
            }
        }

        /// <summary>
		/// Fragmentation Mode
		/// read  from the Calibration.
		/// </summary>
        public FragmentationMode FragmentationMode
		{
			get 
			{
                // Starts as None. WriteXml does not write it, so it is carried only by binary
                // serialization and copying.
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.FragmentationMode : m_fragMode;
			}
			set
			{
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_fragMode = value;
                    MarkAsChanged();
                }
			}
		}
		/// <summary>
		/// Charge State
		/// Read it from the acquired data. 
		/// From 0 - x
		/// </summary>
		public int ChargeState
		{
			get 
			{
                // Stored as given, with no range check, and starts at 0.
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.ChargeState : m_chargeState; 
			}
			set
			{
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_chargeState = value;
                    MarkAsChanged();
                }
			}
		}
		/// <summary>
		/// Scan ID
		/// via MSScanFileInformation.
		/// From 0 - x
		/// </summary>
		public int ScanID
		{
			get 
			{
                // ScanID and ParentScanID both start at 0 and, like ChargeState, are left out of
                // WriteXml.
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.ScanID : m_ScanID; 
			}
			set
			{
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_ScanID = value;
                    MarkAsChanged();
                }
			}
		}

		/// <summary>
		/// Parent Scan ID, for MSMS, MSEs
		/// via MSScanFileInformation.
		/// From 0 - x
		/// </summary>
		public int ParentScanID
		{
			get 
			{
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.ParentScanID : m_ParentScanID; 
			}
			set
			{
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_ParentScanID = value;
                    MarkAsChanged();
                }
			}
		}

		/// <summary>
		/// IsPrimary, TOF specific
		/// read  from the acquired data. 
		/// </summary>
		public bool IsPrimary
		{
			get 
			{
                // The only flag that starts true. It is kept through serialization and copying but
                // not written to XML.
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.IsPrimary : m_isPrimary; 
			}
			set
			{
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_isPrimary = value;
                    MarkAsChanged();
                }
			}
		}
		/// <summary>
		/// Is Collision Energy Dynamic
		/// </summary>
		public bool CollisionEnergyIsDynamic
		{
			get 
			{
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.CollisionEnergyIsDynamic : m_dynamicCollisionEnergy; 
			}
			set
			{
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_dynamicCollisionEnergy = value;
                    MarkAsChanged();
                }
			}
		}

		/// <summary>
		/// Collision Energy
		/// In Volt
		/// </summary>
		public double CollisionEnergy
		{
			get 
			{
                // Independent of CollisionEnergyIsDynamic and IsCollisionEnergyFromAcqMethod;
                // setting any one of the three leaves the others unchanged.
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.CollisionEnergy : m_collisionEnergy; 
			}
			set
			{
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_collisionEnergy = value;
                    MarkAsChanged();
                }
			}
		}

		/// <summary>
		/// True if CollisionEnergy was from acq method.
		/// </summary>
		public bool IsCollisionEnergyFromAcqMethod
		{
			get 
			{
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.IsCollisionEnergyFromAcqMethod : m_isCollisionEnergyFromAcqMethod; 
			}
			set
			{
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_isCollisionEnergyFromAcqMethod = value;
                    MarkAsChanged();
                }
			}
		}
		/// <summary>
		/// Is Fragmentor Dynamic
		/// </summary>
		public bool FragmentorIsDynamic
		{
			get 
			{
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.FragmentorIsDynamic : m_dynamicFragmentor; 
			}
			set
			{
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_dynamicFragmentor = value;
                    MarkAsChanged();
                }
			}
		}

		/// <summary>
		/// Fragmentor Voltage
		/// In Volt
		/// </summary>
		public double FragmentorVoltage
		{
			get 
			{
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.FragmentorVoltage : m_fragmentorVoltage; 
			}
			set
			{
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_fragmentorVoltage = value;
                    MarkAsChanged();
                }
			}
		}

		/// <summary>
		/// True if fragmentor was from acq method.
		/// </summary>
		public bool IsFragmentorVoltageFromAcqMethod
		{
			get 
			{
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.IsFragmentorVoltageFromAcqMethod : m_isFragmentorVoltageFromAcqMethod; 
			}
			set
			{
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_isFragmentorVoltageFromAcqMethod = value;
                    MarkAsChanged();
                }
			}
		}

		/// <summary>
		/// Gets the polarity of the ions in the spectrum. 
		/// This could be either positive, negative, or mixed.
		/// </summary>
        public IonPolarity IonPolarity
		{
			get 
			{
                // Defaults to Both. WriteXml writes the enum name, for example "Both".
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.IonPolarity : m_ionPolarity; 
			}
			set
			{
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_ionPolarity = value;
                    MarkAsChanged();
                }
			}
		}

		/// <summary>
		/// Gets the ionization mode for the data.
		/// </summary>
		public IonizationMode IonizationMode
		{
			get 
			{
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.IonizationMode : m_ionizationMode; 
			}
			set
			{
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_ionizationMode = value;
                    MarkAsChanged();
                }
			}
		}

        /// <summary>
        /// Gets the isotope width.
        /// </summary>
        public double IsotopeWidth
        {
            get 
            {
                // NaN by default. NaN is unequal even to itself, so test for it with double.IsNaN
                // rather than ==.
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.IsotopeWidth : m_isotopeWidth; 
            }
            set
            {
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_isotopeWidth = value;
                    MarkAsChanged();
                }
            }
        }

        /// <summary>
        /// Gets the DARAvgAbundance value.
        /// </summary>
        public string DARAvgAbundance
        {
            get
            {
                // Stored without validation. The value can be null for instances read from streams
                // older than version 7, and a view returns whatever its wrapped object holds.
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.DARAvgAbundance : m_darAvgAbundance;
            }
            set
            {
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_darAvgAbundance = value;
                    MarkAsChanged();
                }
            }
        }

        /// <summary>
        /// Gets the DARValue value.
        /// </summary>
        public string DARValue
        {
            get
            {
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.DARValue : m_darValue;
            }
            set
            {
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_darValue = value;
                    MarkAsChanged();
                }
            }
        }

        /// <summary>
        /// Gets the compensation field. This method will be implemented for Quad only instruments.
        /// TOF always return 0.
        /// </summary>
		public float CompensationField
		{
            // This property is specific for Quad only
		    get { return 0; }
            // Writes are discarded, so this always reads 0 and never marks the object changed.
            set {}
		}

		/// <summary>
		/// Gets the dispersion field. This method will be implemented for Quad only instruments.
		/// TOF always return 0.
		/// </summary>
        public float DispersionField
		{
            // This property is specific for Quad only
		    get { return 0; }
            // Like CompensationField, it always reads 0 and ignores writes.
            set {}
		}

		/// <summary>
		/// Gets the type of scan that this spectrum was taken from.
		/// </summary>
        public MSScanType MSScanType
		{
			get 
			{
                // Starts as Scan. WriteXml writes its enum name.
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.MSScanType : m_MSScanType; 
			}
            set
            {
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_MSScanType = value;
                    MarkAsChanged();
                }
			}
		}
		/// <summary>
		/// Gets the MS Stage.
		/// </summary>
		public int MSStage
		{
			get 
			{
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.MSStage : m_MSStage; 
			}

			// Any int is accepted, including 0 or negative values; only the read-only check stands
			// between the caller and the field.
			set 
			{
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_MSStage = value;
                    MarkAsChanged();
                }
			}
		}

        /// <summary>
        /// The type of data storage used to acquire data.
        /// </summary>
        public MSStorageMode MSStorageMode
        {
            get 
            {
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.MSStorageMode : m_MSStorageMode; 
            }
            set
            {
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_MSStorageMode = value;
                    MarkAsChanged();
                }
            }
        }

        /// <summary>
        /// A collection of mzs ranges to limit ion injection
        /// </summary>
        public RangeCollection MZOfInterest
        {
            get
            {
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.MZOfInterest : m_mzOfInterest; 
            }
            set
            {
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    // The given reference is stored as is and may be null. WriteXml handles a null
                    // collection by writing an empty MZOfInterest element.
                    m_mzOfInterest = value;
                    MarkAsChanged();
                }
            }
        }

        /// <summary>
        ///  Gets the number of scans used to construct the referenced spectrum.
        ///  If not an averaged spectrum, NumScanForExtractSpectrum = 0;
        /// </summary>
        public int NumScanForExtractSpectrum
        {
            get 
            {
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.NumScanForExtractSpectrum : m_numScanForExtractSpectrum; 
            }
            set
            {
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_numScanForExtractSpectrum = value;
                    MarkAsChanged();
                }
            }
        }
        /// <summary>
        ///  Gets the abundance limit used to construct the referenced spectrum.
        /// </summary>
		public double AbundanceLimit
        {
            get 
            {
                // Stored as given and written to XML with the invariant culture.
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.AbundanceLimit : m_abundanceLimit; 
            }
            set
            {
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_abundanceLimit = value;
                    MarkAsChanged();
                }
            }
        }
        /// <summary>
        /// ExclusionListWasUsed.
        /// </summary>
        public bool ExclusionListWasUsed
        {
            // Not part of IMSDetails, so a wrapper reads it through the wrapped MSDetails.
            get 
            {
                // Views made by ReadOnly always wrap an MSDetails, so the cast holds for them.
                return ((IReadOnly)this).IsReadOnly ? ((MSDetails)m_writeableObject).ExclusionListWasUsed : m_exclusionListWasUsed; 
            }
            set
            {
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_exclusionListWasUsed = value;
                    MarkAsChanged();
                }
            }
        }

		/// <summary>
		/// Save state to XML.
		/// </summary>
		/// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
		{
            // A read-only wrapper's own fields are unfilled, so it writes the wrapped object.
            if (writer == null)
                throw new ArgumentNullException("The source for copy constructor is null.");

            // The check comes before any element is written, so a view emits exactly one MSDetails
            // element, the one its wrapped object writes.
            if (m_isReadOnly)
            {
                m_writeableObject.WriteXml(writer);
                return;
            }

            // Only this subset is written. Scan ids, charge state, IsPrimary, fragmentation mode,
            // isotope width, CalibratedOnApex, NominalMassResolution and the DAR strings are
            // carried only by binary serialization and copying.
            writer.WriteStartElement("MSDetails");

            // bool.ToString gives "True" or "False" whatever the culture, so only the numeric
            // values need CultureInfo.InvariantCulture.
            writer.WriteElementString("FilteredOnIonPolarity", m_FilteredOnIonPolarity.ToString());
            writer.WriteElementString("FilteredOnIonizationMode", m_FilteredOnIonizationMode.ToString());
            writer.WriteElementString("FilteredOnFragmentor", m_FilteredOnFragmentor.ToString());
            writer.WriteElementString("FilteredOnCollisionEnergy", m_FilteredOnCollisionEnergy.ToString());
            writer.WriteElementString("MSStage", m_MSStage.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("DynamicCollisionEnergy", m_dynamicCollisionEnergy.ToString());
            writer.WriteElementString("DynamicFragmentor", m_dynamicFragmentor.ToString());
            writer.WriteElementString("CollisionEnergy", m_collisionEnergy.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("FragmentorVoltage", m_fragmentorVoltage.ToString(CultureInfo.InvariantCulture));

            writer.WriteElementString("FilteredOnQuadEMV", m_FilteredOnQuadEMV.ToString());
            writer.WriteElementString("FilteredOnQuadDetectorGain", m_FilteredOnQuadDetectorGain.ToString());
            
            writer.WriteStartElement("MZOfInterest");
            // The start and end tags are written in any case, so a null collection and an empty
            // one both produce an empty MZOfInterest element.
            if (m_mzOfInterest != null)
                m_mzOfInterest.WriteXml(writer); // Nop if the collection is empty
            writer.WriteEndElement(); // MZ of interest

            // Enums are written by name, so renaming an enum member changes the XML output.
            writer.WriteElementString("IonPolarity", m_ionPolarity.ToString());
            writer.WriteElementString("IonizationMode", m_ionizationMode.ToString());
            writer.WriteElementString("MSScanType", m_MSScanType.ToString());
            writer.WriteElementString("MSStorageMode", m_MSStorageMode.ToString());
            writer.WriteElementString("AbundanceLimit", m_abundanceLimit.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("ExclusionListWasUsed", m_exclusionListWasUsed.ToString());  
            writer.WriteElementString("NumScanForExtractSpectrum", m_numScanForExtractSpectrum.ToString(CultureInfo.InvariantCulture));

            writer.WriteElementString("IsCollisionEnergyFromAcqMethod", m_isCollisionEnergyFromAcqMethod.ToString());
            writer.WriteElementString("IsFragmentorVoltageFromAcqMethod", m_isFragmentorVoltageFromAcqMethod.ToString());

            writer.WriteEndElement(); // EndElement MSDetails
        }

        /// <summary>
        /// True if CalibratedOnApex 
        /// </summary>
        public bool CalibratedOnApex
        {
            get 
            {
                // Added in stream version 5 and false by default.
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.CalibratedOnApex : m_calibratedOnApex; 
            }
            set
            {
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_calibratedOnApex = value;
                    MarkAsChanged();
                }
            }
        }
        /// <summary>
        /// NominalMassResolution 
        /// </summary>
        public int NominalMassResolution
        {
            get 
            {
                // -1 by default and stored without range checks.
                return ((IReadOnly)this).IsReadOnly ? m_writeableObject.NominalMassResolution : m_nominalMassResolution; 
            }
            set
            {
                lock (m_myLock)
                {
                    if (m_isReadOnly)
                        throw new NotSupportedException("Object is read only.");

                    m_nominalMassResolution = value;
                    MarkAsChanged();
                }
            }
        }				
		#region IReadOnly

        /// <summary>
        /// An explicit interface member, so callers reach it by casting to IReadOnly, as every
        /// getter here does to test for a view.
        /// </summary>
        bool IReadOnly.IsReadOnly
        {
            get { return m_isReadOnly; }
        }
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Return",
            Justification = "MP:0518110, This a global implementation.")]
        IReadOnly IReadOnly.ReadOnly()
        {
            // Calling ReadOnly on a view returns that same view. Views therefore never nest, and
            // each forwards exactly one level, to a writable object.
            if (m_isReadOnly)
                return this as IReadOnly;

            // Create a new read only object
            return new MSDetails(this, true);
        }

        /// <summary>
        /// Returns a new writable MSDetails that owns its values. Cloning a view yields a writable
        /// copy of the wrapped values, which is how to get an editable object from a read-only one.
        /// </summary>
        public IMSDetails Clone()
        {
            // Holding the lock the setters take keeps setters on this instance from running while
            // its fields are copied, so a clone never mixes values from before and after one
            // write.
            lock (m_myLock)
            {
                MSDetails obj = new MSDetails(this);
                return obj;
            }
        }

        object System.ICloneable.Clone()
        {
            // ICloneable callers get the same writable copy, typed as object.
            return Clone();
        }
		#endregion
	}
}
