namespace Agilent.MassSpectrometry.DataAnalysis
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// A FragAllIonsResultsList object stores fragment ion results for all species confirmed
    /// to be present in a Sample Acquisition.
    /// </summary>
    [Serializable]
    public class FragAllIonsResultList : CoreList<IFragmentIonInfo>, IFragAllIonsResultList, IResult, IConvertibleValueContainer, IDelayTimeContainer
    {
        /// <summary>
        /// m_version indicates the version of the serializable data in the object.
        /// </summary>
        int m_version = 1;

        /// <summary>
        /// The delay already built into the stored database retention times. AdjustToDelay shifts
        /// those times relative to this value.
        /// </summary>
        private double m_delayTime;
        private bool m_bParentCpdConfirmed;

        /// <summary>
        /// The version information of the FragAllIonsResultList.  See comments for m_Version field.
        /// </summary>
        private int Version
        {
            get
            {
                return m_version;
            }
        }

        #region Serialization
        /// <summary>
        /// The base list is written first, then this class's fields, each under its own prefix.
        /// </summary>
        protected override void VGetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Allow CoreList to do its serializing.
            base.VGetObjectData(info, context);

            // Set up prefix to be used to prepend field names in "info"
            const string pfx = "FragAllIonsResultList+";

            info.AddValue(pfx + "m_version", m_version);
            info.AddValue(pfx + "m_delayTime", m_delayTime);
            info.AddValue(pfx + "m_bParentCpdConfirmed", m_bParentCpdConfirmed);
            // Written after the other fields. The deserializing constructor reads it optionally,
            // so older streams without it still load.
            info.AddValue(pfx + "m_avgCoelutionScore", m_avgCoelutionScore);
        }

        double m_avgCoelutionScore = double.NaN;
        /// <summary>
        /// Only version 1 is accepted. A missing version leaves -1, which is then rejected, so
        /// streams written without a version fail to load.
        /// </summary>
        protected FragAllIonsResultList(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
            base(info, context)
        {
            try
            {
                // Set up prefix to be used when reading field names in "info".
                const string pfx = "FragAllIonsResultList+";
                // The "version" of the information will be useful.
                int iVer = -1;
                try
                {
                    iVer = info.GetInt32(pfx + "m_version");
                }
                catch { }   // old versions did not store this.
                if (iVer != m_version)
                {
                    throw new SerializationException("Unrecognized m_version for FbfREsultList deserialization: " + iVer.ToString());
                }
                // Now, deserialize its private members.
                m_delayTime = info.GetDouble(pfx + "m_delayTime");
                // Optional field. If it is absent the flag stays false.
                try
                {
                    m_bParentCpdConfirmed = info.GetBoolean(pfx + "m_bParentCpdConfirmed");
                }
                catch { } // this was added later.
                // Optional field. If it is absent the score stays NaN.
                try
                {
                    m_avgCoelutionScore = info.GetDouble(pfx + "m_avgCoelutionScore");
                }
                catch { } // this was added later
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region Constructors
        public FragAllIonsResultList() :
            base()
        {
            m_delayTime = 0.0;
            m_bParentCpdConfirmed = false;
        }

        /// <summary>
        /// Moves the fragment data out of an FbfResultList. A null argument, or one that is not an
        /// FbfResultList, yields an empty list with zero delay.
        /// </summary>
        public FragAllIonsResultList(IFbfResultList fbfResultList) :
            base()
        {
            m_delayTime = 0.0;
            if (fbfResultList == null)
            {
                return;
            }
            FbfResultList resList = fbfResultList as FbfResultList;
            if (resList == null)
            {
                return;
            }
            foreach (IFragmentIonInfo frgIon in resList.FragmentIonInfoList)
            {
                // Ion objects are shared, not cloned, so the two lists refer to the same instances
                // until the source list is cleared below.
                this.Add(frgIon);
            }

            // Now, move information from converted FbfResultList to this.
            m_bParentCpdConfirmed = resList.FragmentConfirmed;
            m_avgCoelutionScore = resList.FragmentCoelutionScore;
            m_delayTime = resList.DelayTime;

            // Now, remove fragment-ion-specific info from the FbfResultList object.
            resList.FragmentIonInfoList = null;
            resList.FragmentConfirmed = false;
            resList.FragmentCoelutionScore = 0.0;
        }

        /// <summary>
        /// Expects src to be a FragAllIonsResultList. Any other implementation, or null, makes the
        /// field copies throw.
        /// </summary>
        public FragAllIonsResultList(IFragAllIonsResultList src) :
            base(src as CoreList<IFragmentIonInfo>)
        {
            FragAllIonsResultList fragList = src as FragAllIonsResultList;
            m_delayTime = fragList.m_delayTime;
            m_bParentCpdConfirmed = fragList.m_bParentCpdConfirmed;
            m_avgCoelutionScore = fragList.m_avgCoelutionScore;
        }

        protected override object VMakeClone()
        {
            return new FragAllIonsResultList(this);
        }

        #endregion //Constructors

        #region IFragAllIonsResultList Members
        bool IFragAllIonsResultList.ParentCpdConfirmed
        {
            get
            {
                return m_bParentCpdConfirmed;
            }
            set
            {
                m_bParentCpdConfirmed = value;
            }
        }

        int IFragAllIonsResultList.NumFragIonEvaluated
        {
            get 
            {
                // Counts every ion in the list, confirmed or not.
                return (this as ICollection<IFragmentIonInfo>).Count;
            }
        }

        int IFragAllIonsResultList.NumFragConfirmed
        {
            get
            {
                int numFound = 0;
                foreach (IFragmentIonInfo frgIon in this as ICollection<IFragmentIonInfo>)
                {
                    if (frgIon.IonConfirmed)
                    {
                        numFound++;
                    }
                }
                return numFound;
            }
        }

        double IFragAllIonsResultList.AvgFragCoelutionScore
        {
            get
            {
                return m_avgCoelutionScore;
            }
            set
            {
                m_avgCoelutionScore = value;
            }
        }
        #endregion //IFragAllIonsResultList Members

        #region IResult Members
        /// <summary>
        /// Clears all compound-result-specific values from this result.
        /// </summary>
        /// <param name="cpd"></param>
        void IResult.ClearCompoundResultAttributes(ICompound cpd)
        {
            // we don't have anything to do.
        }

        /// <summary>
        /// Always reports that it contains an ID result.
        /// </summary>
        bool IResult.ContainIDResult()
        {
            return true;
        }

        void IResult.SynchronizeCompoundResultAttributes(ICompound cpd)
        {
            // we don't have anything to do.
        }
        #endregion

        #region IConvertibleValueContainer Members
        /// <summary>
        /// Changes the units of every ion. The result is true if any ion changed. The
        /// non-short-circuit |= makes sure every ion is still visited.
        /// </summary>
        bool IConvertibleValueContainer.ConvertUnits(IPSetUnits units, IUnitsConverter converter)
        {
            bool changed = false;
            foreach (IFragmentIonInfo frgIonInfo in this as ICollection<IFragmentIonInfo>)
            {
                changed |= (frgIonInfo as IConvertibleValueContainer).ConvertUnits(units, converter);
            }
            return changed;
        }

        bool IConvertibleValueContainer.UpdatePrecision()
        {
            bool changed = false;
            foreach (IFragmentIonInfo frgIonInfo in this as ICollection<IFragmentIonInfo>)
            {
                changed |= (frgIonInfo as IConvertibleValueContainer).UpdatePrecision();
            }
            return changed;
        }
        #endregion

        #region IDelayTimeContainer Members
        /// <summary>
        /// Gets and sets the delay time built into RT-stamps of attributes found in objects
        /// using this interface.
        /// </summary>
        public double DelayTime
        {
            get
            {
                return m_delayTime;
            }
            // Values are shifted to the new delay before m_delayTime changes. Setting the same
            // value is ignored inside AdjustToDelay, but the list is still marked as changed.
            set
            {
                (this as IDelayTimeContainer).AdjustToDelay(value);
                this.MarkAsChanged();
            }
        }
        
        /// <summary>
        /// This container object must support adjusting all RT-stamped attributes by a specified delay value.  Set to true
        /// if this affects results in the container in any way.  Otherwise, return false.
        /// </summary>
        bool IDelayTimeContainer.AdjustToDelay(double newDelay)
        {
            // When the delay is unchanged, nothing happens.
            if (m_delayTime == newDelay)
            {
                return false;
            }
            // With no items, only the stored delay is recorded, because no stored time needs
            // shifting.
            if (this.Count == 0)
            {
                m_delayTime = newDelay;
                return false; // because our results did not change.
            }
            DataUnit rtUnits = DataUnit.RetentionTimeMinutes;
            bool bChanged = false;
            double rtOrig;
            // Each element is cast to IFbfResult during enumeration. An element that does not
            // implement it throws InvalidCastException.
            foreach(IFbfResult frgResult in this)
            {
                if (frgResult.HasDbValues && !double.IsNaN(frgResult.DbRT))
                {
                    rtOrig = frgResult.DbRT;
                    // DelayCalculator shifts the time from the old delay to the new one, in
                    // minutes. Entries without database values, or with a NaN RT, are left as they
                    // are.
                    frgResult.DbRT = DelayCalculator.Adjust(m_delayTime, newDelay, rtUnits,  rtOrig);
                    bChanged = true;
                }
            }
            // Recorded after the loop, so every adjustment above uses the old delay as its
            // starting point.
            m_delayTime = newDelay;
            return bChanged;
        }

        /// <summary>
        /// This container object must support extracting the Acquisition Delay value from a PSetDeviceDelayInfo object
        /// and then making any adjusts to RT-stamped attributes related to a change in this value.
        /// set to true if this affects results in the container in any way.  Otherwise, return false.
        /// </summary>
        /// <returns></returns>
        bool IDelayTimeContainer.AdjustToDelay(IPSetDeviceDelayInfo delayTimes)
        {
            if (delayTimes == null)
            {
                throw new ArgumentNullException("PSetDeviceDelay is null.");
            }
            // Uses 0 when the MS1 entry is present but not an IDeviceDelayInfoParameter, or is
            // marked as not used. An MS1 entry that is missing altogether throws instead.
            double newDelayMS1 = 0.0;
            // we need a ParameterSet to use GetParameter
            ParameterSet pSet = delayTimes as ParameterSet;
            // Assumes delayTimes is a ParameterSet. Any other implementation makes pSet null, and
            // this call then throws NullReferenceException.
            if (pSet.GetParameter("MS1") != null)
            {
                IDeviceDelayInfoParameter delayInfo = (delayTimes as IParameterSet)["MS1"] as IDeviceDelayInfoParameter;
                if (delayInfo != null)
                {
                    if (delayInfo.Used)
                    {
                        newDelayMS1 = delayInfo.Delay;
                    }
                }
            }
            else
            {
                throw new ArgumentNullException(" No delay time found for MS1 device.");
            }
            return (this as IDelayTimeContainer).AdjustToDelay(newDelayMS1);
        }
        #endregion
    }

}
