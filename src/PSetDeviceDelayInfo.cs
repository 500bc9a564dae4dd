/*
 * Keeps one DeviceDelayInfoParameter per device, stored under a usage key built from the device
 * type and ordinal number, and derives each used device's delay from its retention time. Devices
 * enter through Add, which is called singly, by the default constructor for one FishingMS entry,
 * or in bulk by AddMissingDevices. AddMissingDevices reads the run device tables of data files.
 * Remove deletes an entry by the same key. Add, AddMissingDevices and Remove raise the
 * value-change event when they alter the set. CalculateDeviceDelay rewrites the Delay of every
 * used entry relative to the smallest retention time among them.
 */
using System;
using System.Data;
using System.Text;
using System.Globalization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// This ParameterSet implementation is for holding delay times by device types and ordinal numbers and
    /// for calculating delay times based on device initial run retention times.
    /// </summary>
    [Serializable]
    public class PSetDeviceDelayInfo : ParameterSet, IPSetDeviceDelayInfo
    {
        int m_version = 000;

        /// <summary>
        /// Default constructor
        /// </summary>
        public PSetDeviceDelayInfo()
            : base()
        {
            // Add is an explicit interface member, so it can only be reached through an interface
            // reference. A new set therefore starts with one FishingMS device with ordinal 1.
            IPSetDeviceDelayInfo pSet = this as IPSetDeviceDelayInfo;
            pSet.Add(DeviceType.FishingMS, 1);
            m_conversionSupport = ConversionSupport.Ignore;
        }

        /// <summary>
        /// This constructor is for predefined parameter sets.
        /// </summary>
        /// <param name="devType"></param>
        /// <param name="ordinalNumber"></param>
        /// <param name="delayTime"></param>
        public PSetDeviceDelayInfo(DeviceType devType, int ordinalNumber, double delayTime)
        {
            // Builds a one-entry set whose value is already marked used with the given delay. Its
            // default value is a fresh DeviceDelayInfo without that delay or flag. The entry is
            // stored only if the parameter validates; otherwise the set stays empty.
            DeviceDelayInfoParameter p = new DeviceDelayInfoParameter();
            DeviceDelayInfo info = new DeviceDelayInfo(devType, ordinalNumber);
            info.Delay = delayTime;
            info.Used = true;
            p.Value = info;
            p.DefaultValue = new DeviceDelayInfo(devType, ordinalNumber);
            string key = CreateUsageKey(devType, ordinalNumber);
            if (p.Validate() == true)
            {
                p.UsageKey = key;
                AddParameter(key, p);
            }
            m_conversionSupport = ConversionSupport.Ignore;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="source"> source PSetDeviceDelayInfo</param>
        public PSetDeviceDelayInfo(IPSetDeviceDelayInfo source)
            : base(source as PSetDeviceDelayInfo)
        {
        }

        /// <summary>
        /// Returns false without changing anything for DeviceType.Other, for a negative ordinal, or
        /// for a type and ordinal already present. A duplicate call is therefore harmless, and the
        /// result tells the caller whether a new entry was made. The new parameter's default is a
        /// clone of its initial value.
        /// </summary>
        bool IPSetDeviceDelayInfo.Add(DeviceType devType, int ordinalNumber)
        {
            if (devType == DeviceType.Other || ordinalNumber < 0)
            {
                return false;
            }

            if (this.IsDeviceTypeInPSet(devType, ordinalNumber) == true)
            {
                return false;
            }

            DeviceDelayInfoParameter p = new DeviceDelayInfoParameter();
            DeviceDelayInfo info = new DeviceDelayInfo(devType, ordinalNumber);
            p.Value = info;
            p.DefaultValue = info.Clone();
            p.UpdatePrecision();
            string key = CreateUsageKey(devType, ordinalNumber);

            // A parameter that fails validation is dropped and false is returned, so no event is
            // raised.
            if (p.Validate() == true)
            {
                p.UsageKey = key;
                this.AddParameter(key, p);

                // This ParameterSet needs to be set to dirty
                this.RaiseValueChangeEvent();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Walks each file's DevicesOnWhichAnalyticalRun table and passes every row's Type and
        /// OrdinalNumber to Add, which skips devices already present. Returns true only when at
        /// least one device was new, and false for a null array. Example: two files that both list
        /// the same device add it once.
        /// </summary>
        bool IPSetDeviceDelayInfo.AddMissingDevices(IBDAFileInformation[] fileInfoArray)
        {
            bool isDirty = false;

            if (fileInfoArray == null)
            {
                return false;
            }
            for (int i = 0; i < fileInfoArray.Length; i++)
            {
                IBDAFileInformation info = fileInfoArray[i];
                DataTable devTable = info.GetDeviceTable(StoredDataType.DevicesOnWhichAnalyticalRun);
                // A file without a device table adds nothing.
                if (devTable != null)
                {
                    DataRowCollection rows = devTable.Rows;
                    for (int k = 0; k < rows.Count; k++)
                    {
                        DataRow aRow = rows[k];
                        DeviceType devType = (DeviceType)aRow["Type"];
                        // The ordinal cell is converted with the current UI culture, which is also
                        // the culture CreateUsageKey uses to format the ordinal into the key.
                        int devOrdinal = System.Convert.ToInt32(aRow["OrdinalNumber"],
                            CultureInfo.CurrentUICulture);
                        bool isAdded = (this as IPSetDeviceDelayInfo).Add(devType, devOrdinal);
                        isDirty |= isAdded;
                    }
                }
            }

            // Add already raised the event for each entry it created; this raises it once more for
            // the whole batch.
            if (isDirty)
            {
                // This ParameterSet needs to be set to dirty
                this.RaiseValueChangeEvent();
            }
            return isDirty;
        }

        /// <summary>
        /// Works in two passes. The first pass collects the usage keys of entries flagged Used and
        /// finds the smallest retention time among them. The second pass sets each collected
        /// entry's Delay to its retention time minus that minimum. Example: used retention times
        /// 2.0, 1.5 and 3.0 give delays 0.5, 0.0 and 1.5. Unused entries keep their delay, and when
        /// no entry is used nothing changes.
        /// </summary>
        void IPSetDeviceDelayInfo.CalculateDeviceDelay()
        {
            // Find minimum retention time.
            double minimumRetTime = 0.0;
            ICoreList<string> delayKeys = new CoreList<string>();
            int numDevicesUsed = 0;
            foreach (IParameter P in this)
            {
                IDeviceDelayInfoParameter info = P as IDeviceDelayInfoParameter;
                if (info.Used == true)
                {
                    // The minimum is seeded from the first used entry, so the starting 0.0 never
                    // becomes the minimum when all retention times are positive.
                    if (numDevicesUsed == 0)
                    {
                        minimumRetTime = info.RetentionTime;
                    }
                    else if (info.RetentionTime < minimumRetTime)
                    {
                        minimumRetTime = info.RetentionTime;
                    }
                    delayKeys.Add(info.UsageKey);
                    numDevicesUsed++;
                }
            }

            // Set the delay from minimum retention time
            double retTime = 0.0;
            for (int i = 0; i < numDevicesUsed; i++)
            {
                IParameter P = this[delayKeys[i]];
                IDeviceDelayInfoParameter info = P as IDeviceDelayInfoParameter;
                retTime = info.RetentionTime;
                info.Delay = retTime - minimumRetTime;
            }
        }

        /// <summary>
        /// Silently ignores DeviceType.Other, negative ordinals and devices not in the set. The
        /// event is raised only after an entry is actually removed.
        /// </summary>
        void IPSetDeviceDelayInfo.Remove(DeviceType devType, int ordinalNumber)
        {
            if (devType == DeviceType.Other || ordinalNumber < 0)
            {
                return;
            }

            if (this.IsDeviceTypeInPSet(devType, ordinalNumber) == false)
            {
                return;
            }

            string key = CreateUsageKey(devType, ordinalNumber);
            RemoveParameter(key);

            // This ParameterSet needs to be set to dirty
            this.RaiseValueChangeEvent();
        }

        ///<summary>
        ///Creates and returns a clone of the parameter set
        ///</summary>
        IPSetDeviceDelayInfo IPSetDeviceDelayInfo.Clone()
        {
            return this.MakeClone() as IPSetDeviceDelayInfo;
        }

        ///<summary>
        ///Returns whether this parameter set is equal to another parameter set
        ///</summary>
        bool IPSetDeviceDelayInfo.Equals(IPSetDeviceDelayInfo other)
        {
            // Checks in this order: null gives false, and the same reference gives true. Then
            // type, usage key and parameter count must match. Finally every parameter here must
            // have an equal counterpart in other under the same usage key. Any exception thrown
            // while looking up or comparing a parameter counts as not equal.
            lock (this)
            {
                if (other == null)
                {
                    return false;
                }

                if (this == other)
                {
                    return true;
                }

                // checking for different types
                if ((GetType() != other.GetType()) ||
                    (m_usageKey != other.UsageKey) ||
                    (Count != other.Count))
                {
                    // If Parameter Sets are of different types,
                    // they cannot be equal
                    return false;
                }

                // Equality only applies if all contained parameters are equal
                foreach (IParameter parameterSelf in this)
                {
                    try
                    {
                        IParameter parameterOther = other[parameterSelf.UsageKey];

                        if (parameterOther == null)
                        {
                            return false;
                        }
                        if (parameterSelf.Equals(parameterOther) == false)
                        {
                            return false; // logical error
                        }
                    }
                    catch
                    {
                        return false; // logical error
                    }
                }
                return true;
            }
        }

        // Overrides Parameter.MakeClone();
        protected override IParameter MakeClone()
        {
            return new PSetDeviceDelayInfo(this);
        }

        // Overrides PArameterSet.NewParameterForID();
        protected override IParameter NewParameterForID(string internalID)
        {
            // Returns the parameter already stored under internalID, or a new empty
            // DeviceDelayInfoParameter when none exists, so every id yields a device delay
            // parameter.
            IParameter parameter = null;

            if (this.GetParameter(internalID) != null)
            {
                parameter = this.GetParameter(internalID);
            }
            else
            {
                parameter = new DeviceDelayInfoParameter();
            }
            return parameter;
        }

        private bool IsDeviceTypeInPSet(DeviceType devType, int ordinalNumber)
        {
            // Presence is decided by the usage key alone, so two inputs that produce the same key
            // count as the same device.
            string key = CreateUsageKey(devType, ordinalNumber);
            if (this.ContainsKey(key) == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Types flagged as MS by BaseUtilities.GetDeviceTypeFlags use the MSSign resource string
        /// as prefix. Other types use the long enum string with every word's first letter in upper
        /// case. The ordinal is appended in the current UI culture, so ordinal 2 of an MS device
        /// gives the MSSign text followed by 2. Keys therefore depend on the resource strings in
        /// use.
        /// </summary>
        private string CreateUsageKey(DeviceType devType, int ordinalNumber)
        {
            bool isMs;
            bool isFishingMs;
            BaseUtilities.GetDeviceTypeFlags(devType, out isMs, out isFishingMs);

            StringBuilder buffer = new StringBuilder();
            if (isMs == true)
            {
                buffer.AppendFormat("{0}{1}", BaseUtilities.GetResourceString("MSSign", false),
                    ordinalNumber.ToString((IFormatProvider)CultureInfo.CurrentUICulture));
            }
            else
            {
                buffer.AppendFormat("{0}{1}", BaseUtilities.GetEnumString(devType, DataValueType.Type,
                    StringType.LongString, StringCasing.AllFirstUpper, false),
                    ordinalNumber.ToString((IFormatProvider)CultureInfo.CurrentUICulture));
            }
            return buffer.ToString();
        }
    }
}
