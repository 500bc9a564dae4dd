using System;
using System.Collections;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The display precision of each kind of value and unit, shared by the whole process. It
    /// starts from the defaults of PSetPrecision and takes the settings of each method that
    /// becomes current; the time of each change lets objects know when to update.
    /// </summary>
    public static class PrecisionLibrary
    {
        private static readonly object s_lock = new object();
        private static Dictionary<string, IPrecisionInfo> s_precisions;
        private static readonly Dictionary<string, DateTime> s_changes = new Dictionary<string, DateTime>();
        private static DateTime s_lastChangeOfAny = DateTime.MinValue;

        /// <summary>
        /// Takes the precision settings given; entries that differ are marked as changed now.
        /// </summary>
        public static void UpdatePrecisions(IPSetPrecision settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }
            Dictionary<string, IPrecisionInfo> precisions = new Dictionary<string, IPrecisionInfo>();
            foreach (IParameter parameter in (IEnumerable)settings)
            {
                DataValueType dvType;
                DataUnit unit;
                try
                {
                    settings.ParseKey(parameter.UsageKey, out dvType, out unit);
                }
                catch (ArgumentException)
                {
                    continue;
                }
                precisions[parameter.UsageKey] = settings.GetPrecisionInfo(dvType, unit);
            }

            lock (s_lock)
            {
                DateTime now = DateTime.Now;
                if (s_precisions != null)
                {
                    foreach (KeyValuePair<string, IPrecisionInfo> entry in precisions)
                    {
                        IPrecisionInfo old;
                        if (!s_precisions.TryGetValue(entry.Key, out old) || !old.Equals(entry.Value))
                        {
                            s_changes[entry.Key] = now;
                            s_lastChangeOfAny = now;
                        }
                    }
                    foreach (string key in s_precisions.Keys)
                    {
                        if (!precisions.ContainsKey(key))
                        {
                            s_changes[key] = now;
                            s_lastChangeOfAny = now;
                        }
                    }
                }
                s_precisions = precisions;
            }
        }

        /// <summary>
        /// The precision of the kind of value in the unit, or null when none is set. A pair without
        /// an entry of its own takes the first entry of its kind of value (m/z in Daltons takes the
        /// m/z digits), else the first entry in its unit, when it has one (a time held as Float takes
        /// the digits of times in that unit).
        /// </summary>
        public static IPrecisionInfo GetPrecision(DataValueType dvType, DataUnit unit)
        {
            Dictionary<string, IPrecisionInfo> precisions = Precisions;
            IPrecisionInfo info;
            if (precisions.TryGetValue(PSetPrecision.Key(dvType, unit), out info))
            {
                return info.Clone();
            }
            info = null;
            foreach (KeyValuePair<string, IPrecisionInfo> entry in precisions)
            {
                if (entry.Key.StartsWith("Key_" + dvType + "_", StringComparison.Ordinal))
                {
                    return entry.Value.Clone();
                }
                if (info == null && unit != DataUnit.None && entry.Key.EndsWith("_" + unit, StringComparison.Ordinal))
                {
                    info = entry.Value;
                }
            }
            return info == null ? null : info.Clone();
        }

        /// <summary>
        /// The number of digits of the kind of value in the unit, for rounding (0 to 15); 15 when
        /// none is set.
        /// </summary>
        public static int GetPrecisionDigits(DataValueType dvType, DataUnit unit)
        {
            IPrecisionInfo info = GetPrecision(dvType, unit);
            if (info == null)
            {
                return 15;
            }
            return (int)Math.Max(0, Math.Min(15, info.Digits));
        }

        /// <summary>
        /// Formats the value at the precision of its kind and unit.
        /// </summary>
        public static string Format(double value, DataValueType dvType, DataUnit unit)
        {
            IPrecisionInfo info = GetPrecision(dvType, unit);
            if (info == null)
            {
                return value.ToString(System.Globalization.CultureInfo.CurrentCulture);
            }
            return BaseUtilities.FormatDouble(value, info.PrecisionType, info.Digits, false);
        }

        /// <summary>
        /// Time of the last change of any precision.
        /// </summary>
        public static DateTime LastChangeOfAny
        {
            get
            {
                lock (s_lock)
                {
                    return s_lastChangeOfAny;
                }
            }
        }

        /// <summary>
        /// Time of the last change of the precision of the kind of value in the unit.
        /// </summary>
        public static DateTime LastChange(DataValueType dvType, DataUnit unit)
        {
            lock (s_lock)
            {
                DateTime time;
                if (s_changes.TryGetValue(PSetPrecision.Key(dvType, unit), out time))
                {
                    return time;
                }
                return DateTime.MinValue;
            }
        }

        private static Dictionary<string, IPrecisionInfo> Precisions
        {
            get
            {
                if (s_precisions == null)
                {
                    UpdatePrecisions(new PSetPrecision());
                }
                return s_precisions;
            }
        }
    }
}
