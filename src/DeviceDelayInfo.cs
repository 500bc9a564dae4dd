using System;
using System.Linq;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Information about the devices delays.
    /// </summary>
    [Serializable]
    public class DeviceDelayInfo : IDeviceDelayInfo, ICloneable
    {

        /// <summary>
        /// Version of this class. Used for serialization/deserialization.
        /// </summary>
        private int m_version;

        /// <summary>
        /// Type of device.
        /// </summary>
        private DeviceType m_devType;

        /// <summary>
        /// Ordinal number of the device of the specified type.
        /// </summary>
        private int m_ordinalNumber;

        /// <summary>
        /// Flag to say if the device is used.
        /// </summary>
        private bool m_used;

        /// <summary>
        /// Device delay.
        /// </summary>
        private double m_delay;

        /// <summary>
        /// RT of device used for the delay calculations.
        /// </summary>
        private double m_rt;


        #region Constructors

        /// <summary>
        /// Construct a new DeviceDelayInfo.
        /// </summary>
        public DeviceDelayInfo()
        {
            m_devType = DeviceType.Undefined;
            // Ordinal numbers start at 1, so the default instance means the first device of an
            // undefined type.
            m_ordinalNumber = 1;
            m_used = false;
            m_delay = 0;
            m_rt = 0;
        }


        /// <summary>
        /// Construct a new DeviceDelayInfo.
        /// </summary>
        /// <param name="devType">Device type.</param>
        /// <param name="ordinalNum">Ordinal number.</param>
        public DeviceDelayInfo(DeviceType devType, int ordinalNum)
        {
            m_devType = devType;
            m_ordinalNumber = ordinalNum;
            m_used = false;
            m_delay = 0;
            m_rt = 0;
        }


        /// <summary>
        /// Construct a new DeviceDelayInfo.
        /// </summary>
        /// <param name="devType">Device type.</param>
        /// <param name="ordinalNum">Ordinal number.</param>
        /// <param name="delay">Delay for the device.</param>
        /// <param name="rt">The rt the delay applies to.</param>
        /// <param name="used">
        /// Flag to say whether the device was installed when the data was acquired.
        /// </param>
        public DeviceDelayInfo(DeviceType devType, int ordinalNum, double delay, double rt, bool used)
        {
            // Unlike the Delay and RT setters, this constructor does not reject negative delay or
            // rt values.
            m_devType = devType;
            m_ordinalNumber = ordinalNum;
            m_used = used;
            m_delay = delay;
            m_rt = rt;
        }


        /// <summary>
        /// Create an independent copy of another DeviceDelayInfo.
        /// </summary>
        /// <param name="source">Source device info.</param>
        public DeviceDelayInfo(DeviceDelayInfo source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("Source for copy constructor is null.");
            }

            // All fields are value types, so this member-wise copy shares no state with the
            // source.
            m_devType = source.m_devType;
            m_ordinalNumber = source.m_ordinalNumber;
            m_used = source.m_used;
            m_delay = source.m_delay;
            m_rt = source.m_rt;
        }

        #endregion


        #region Public Properties


        #region Members from IDeviceDelayInfo

        /// <summary>
        /// Gets/sets the delay in minutes. It is the time that the data from this device needs to be shifted 
		/// by relative to data from another device to have them be aligned.
        /// </summary>
        public double Delay
        {
            get
            {
                return m_delay;
            }
            set
            {
                // The delay is a shift to apply in one direction, so negative values are rejected.
                // Zero means no shift.
                if (value < 0.0)
				{
					throw new ArgumentOutOfRangeException(Resources.Devicedelayinfo_TimeNegative);
				}
                m_delay = value;
            }
        }


        /// <summary>
        /// Gets the device type that this info applies to.
        /// </summary>
        public DeviceType DeviceType
        {
            get
            {
                return m_devType;
            }
        }


        /// <summary>
        /// Gets the ordinal number of the device of the appropriate type
        /// that the info applies to.
        /// </summary>
        public int OrdinalNumber
        {
            get
            {
                return m_ordinalNumber;
            }
        }


		/// <summary>
		/// Gets/sets the RT that the delay is a value for
		/// </summary>
		public double RT
        {
            get
            {
                return m_rt;
            }
            set
            {
				// Zero is allowed, since it is also the default when nothing has been set.
				if (value < 0.0)
				{
					throw new ArgumentOutOfRangeException(Resources.Devicedelayinfo_ErrorRTNegative);
				}
                m_rt = value;
            }
        }


        /// <summary>
        /// Flag to say whether the device was used when the data was acquired.
		/// True means the device was used; false, it wasn't.
        /// </summary>
        public bool Used
        {
            get
            {
                return m_used;
            }
            set
            {
                m_used = value;
            }
        }

        #endregion

        #endregion

        #region Public methods


        #region Members from IDeviceDelayInfo


        /// <summary>
        /// Determine if the object is equal to another IDeviceDelayInfo.
        /// </summary>
        /// <param name="other">Object to test.</param>
        /// <returns>True if equal. False otherwise.</returns>
        public bool Equals(IDeviceDelayInfo other)
        {
            // Only another DeviceDelayInfo can compare equal. Null or any other IDeviceDelayInfo
            // implementation returns false, even with the same values.
            DeviceDelayInfo otherObj = other as DeviceDelayInfo;
            if (otherObj == null)
            {
                return false;
            }

            // Check the members
            if ((m_devType != otherObj.m_devType) || (m_ordinalNumber != otherObj.m_ordinalNumber) ||
                (m_used != otherObj.m_used) || (m_delay != otherObj.m_delay) ||
                (m_rt != otherObj.m_rt))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Equal to another IDeviceDelayInfo as Equals(IDeviceDelayInfo) decides.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as IDeviceDelayInfo);
        }

        /// <summary>
        /// Hash of the device type and ordinal number.
        /// </summary>
        public override int GetHashCode()
        {
            return m_devType.GetHashCode() ^ m_ordinalNumber;
        }
        #endregion


        #region Members from ICloneable


        /// <summary>
        /// Clone the object.
        /// </summary>
        /// <returns>A new object that is a copy of this object.</returns>
        object ICloneable.Clone()
        {
            // The explicit ICloneable member and the public Clone share MakeClone, so both return
            // the same kind of independent copy.
            return MakeClone();
        }

        /// <summary>
        /// Clone the object.
        /// </summary>
        /// <returns>A new object that is a copy of this object.</returns>
        public IDeviceDelayInfo Clone()
        {
            return MakeClone();
        }


        /// <summary>
        /// Clone the object.
        /// </summary>
        /// <returns>A new object that is a copy of this object.</returns>
        private DeviceDelayInfo MakeClone()
        {
            DeviceDelayInfo newObj = new DeviceDelayInfo(this);

            return newObj;
        }
        #endregion

        #endregion
    }
}
