using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Reflection;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Resource text lookup, number formatting and scan type helpers shared by the library.
    /// Resource names are "[prefix_]key[suffix]", the suffix "_A" for abbreviations and "_D" for
    /// descriptions; enum texts are looked up under "EnumType_Value".
    /// </summary>
    public static class BaseUtilities
    {
        #region Resource strings

        /// <summary>
        /// The resource text of the key, or null when there is none.
        /// </summary>
        public static string GetResourceString(string key)
        {
            return GetResourceString(key, true);
        }

        /// <summary>
        /// The resource text of the key in the user interface culture (or, if not, the invariant
        /// culture); null when there is none.
        /// </summary>
        public static string GetResourceString(string key, bool useUICulture)
        {
            return Lookup(key, useUICulture);
        }

        /// <summary>
        /// The resource text "prefix_key" of the string type, cased as asked; null when there is
        /// none.
        /// </summary>
        public static string GetResourceString(string key, string prefix, StringType stringType,
            StringCasing casing, bool useUICulture)
        {
            return ApplyCasing(LookupTyped(Prefixed(prefix, key), stringType, useUICulture), casing);
        }

        /// <summary>
        /// The resource text "prefix_resourceBase" of the string type, cased as asked; null when
        /// there is none. assemblyUsed is set to the assembly named when the text was found.
        /// </summary>
        public static string GetResourceStringForAssemblyEx(Assembly assembly, string resourceBase, string prefix,
            StringType stringType, StringCasing casing, bool useUICulture, ref string assemblyUsed)
        {
            string text = LookupTyped(Prefixed(prefix, resourceBase), stringType, useUICulture);
            if (text != null)
            {
                assemblyUsed = (assembly ?? typeof(BaseUtilities).Assembly).GetName().Name;
            }
            return ApplyCasing(text, casing);
        }

        /// <summary>
        /// The display text of an enum value; the value's name when there is no resource text.
        /// </summary>
        public static string GetEnumString(object enumValue)
        {
            return GetEnumString(enumValue, true);
        }

        /// <summary>
        /// The display text of an enum value; the value's name when there is no resource text.
        /// </summary>
        public static string GetEnumString(object enumValue, bool useUICulture)
        {
            string text = Lookup(EnumKey(enumValue), useUICulture);
            return text ?? Convert.ToString(enumValue, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The text of the string type of an enum value; the value's name when there is no
        /// resource text.
        /// </summary>
        public static string GetEnumString(object enumValue, DataValueType dvType, StringType stringType)
        {
            return GetEnumString(enumValue, dvType, stringType, StringCasing.Unchanged, true);
        }

        /// <summary>
        /// The text of the string type of an enum value, cased as asked; the value's name when
        /// there is no resource text.
        /// </summary>
        public static string GetEnumString(object enumValue, DataValueType dvType, StringType stringType,
            StringCasing casing)
        {
            return GetEnumString(enumValue, dvType, stringType, casing, true);
        }

        /// <summary>
        /// The text of the string type of an enum value, cased as asked; the value's name when
        /// there is no resource text.
        /// </summary>
        public static string GetEnumString(object enumValue, DataValueType dvType, StringType stringType,
            StringCasing casing, bool useUICulture)
        {
            string text = LookupTyped(EnumKey(enumValue), stringType, useUICulture);
            return ApplyCasing(text ?? Convert.ToString(enumValue, CultureInfo.InvariantCulture), casing);
        }

        /// <summary>
        /// The text of the string type of an enum value, cased as asked; null when there is no
        /// resource text. Both assembly names are set to the assembly holding the text.
        /// </summary>
        public static string GetEnumStringEx(object enumValue, DataValueType dvType, StringType stringType,
            StringCasing casing, bool useUICulture, ref string assemblyUsed, ref string resourceAssembly)
        {
            string text = LookupTyped(EnumKey(enumValue), stringType, useUICulture);
            if (text != null)
            {
                assemblyUsed = typeof(BaseUtilities).Assembly.GetName().Name;
                resourceAssembly = assemblyUsed;
            }
            return ApplyCasing(text, casing);
        }

        /// <summary>
        /// The names of an enum value in declaration order; ToString gives any one of them.
        /// </summary>
        internal static IEnumerable<string> EnumNames(object enumValue)
        {
            Type type = enumValue.GetType();
            foreach (string name in Enum.GetNames(type))
            {
                if (Enum.Parse(type, name).Equals(enumValue))
                {
                    yield return name;
                }
            }
        }

        /// <summary>
        /// "EnumType_Name" under the first name of the value that has a resource text; its
        /// ToString name when none has.
        /// </summary>
        private static string EnumKey(object enumValue)
        {
            string typeName = enumValue.GetType().Name;
            foreach (string name in EnumNames(enumValue))
            {
                if (Lookup(typeName + "_" + name, false) != null)
                {
                    return typeName + "_" + name;
                }
            }
            return typeName + "_" + Convert.ToString(enumValue, CultureInfo.InvariantCulture);
        }

        private static string Prefixed(string prefix, string key)
        {
            return string.IsNullOrEmpty(prefix) ? key : prefix + "_" + key;
        }

        private static string Lookup(string key, bool useUICulture)
        {
            CultureInfo culture = useUICulture ? Resources.Culture : CultureInfo.InvariantCulture;
            return Resources.ResourceManager.GetString(key, culture);
        }

        /// <summary>
        /// Looks the key up with the suffix of the string type, then without it.
        /// </summary>
        private static string LookupTyped(string key, StringType stringType, bool useUICulture)
        {
            string suffix = string.Empty;
            if (stringType == StringType.Abbreviated || stringType == StringType.Abbreviation ||
                stringType == StringType.ShortString || stringType == StringType.ShortDescription)
            {
                suffix = "_A";
            }
            else if (stringType == StringType.Description || stringType == StringType.FullyExpanded ||
                stringType == StringType.LongString)
            {
                suffix = "_D";
            }
            string text = null;
            if (suffix.Length > 0)
            {
                text = Lookup(key + suffix, useUICulture);
            }
            return text ?? Lookup(key, useUICulture);
        }

        private static string ApplyCasing(string text, StringCasing casing)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            CultureInfo culture = CultureInfo.CurrentCulture;
            if (casing == StringCasing.Upper || casing == StringCasing.UpperCase)
            {
                return text.ToUpper(culture);
            }
            if (casing == StringCasing.Lower || casing == StringCasing.LowerCase || casing == StringCasing.NoCapital)
            {
                return text.ToLower(culture);
            }
            if (casing == StringCasing.FirstUpper || casing == StringCasing.FirstLetterCapital || casing == StringCasing.Sentence)
            {
                return char.ToUpper(text[0], culture) + text.Substring(1);
            }
            if (casing == StringCasing.Title || casing == StringCasing.TitleCase || casing == StringCasing.AllFirstUpper)
            {
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    if (i == 0 || char.IsWhiteSpace(chars[i - 1]))
                    {
                        chars[i] = char.ToUpper(chars[i], culture);
                    }
                }
                return new string(chars);
            }
            return text;
        }

        #endregion

        #region Number formatting

        /// <summary>
        /// The .NET format string of a display precision.
        /// </summary>
        public static string GetFormatString(DisplayPrecisionType precisionType, long digits)
        {
            int n = (int)Math.Max(0, Math.Min(digits, 99));
            if (precisionType == DisplayPrecisionType.Scientific || precisionType == DisplayPrecisionType.Exponential)
            {
                return "E" + n.ToString(CultureInfo.InvariantCulture);
            }
            if (precisionType == DisplayPrecisionType.SignificantDigits || precisionType == DisplayPrecisionType.USignificantDigits)
            {
                return "G" + Math.Max(1, n).ToString(CultureInfo.InvariantCulture);
            }
            if (precisionType == DisplayPrecisionType.DecimalPlaces || precisionType == DisplayPrecisionType.Digits ||
                precisionType == DisplayPrecisionType.Decimal || precisionType == DisplayPrecisionType.DecimalDigits ||
                precisionType == DisplayPrecisionType.Decimals || precisionType == DisplayPrecisionType.DigitsAfterDecimal ||
                precisionType == DisplayPrecisionType.NumberOfDigitsAfterDecimal || precisionType == DisplayPrecisionType.DecimalPoint ||
                precisionType == DisplayPrecisionType.DisplayDecimalDigits || precisionType == DisplayPrecisionType.Fixed ||
                precisionType == DisplayPrecisionType.FixedDigits)
            {
                return "F" + n.ToString(CultureInfo.InvariantCulture);
            }
            return "G";
        }

        /// <summary>
        /// Formats the value at the display precision in the current culture.
        /// </summary>
        public static string FormatDouble(double value, DisplayPrecisionType precisionType, long digits)
        {
            return FormatDouble(value, precisionType, digits, false);
        }

        /// <summary>
        /// Formats the value at the display precision, in the user interface culture for display
        /// or else the current culture.
        /// </summary>
        public static string FormatDouble(double value, DisplayPrecisionType precisionType, long digits, bool forUserInterface)
        {
            CultureInfo culture = forUserInterface ? CultureInfo.CurrentUICulture : CultureInfo.CurrentCulture;
            return value.ToString(GetFormatString(precisionType, digits), culture);
        }

        /// <summary>
        /// Formats the whole number; only scientific display uses the digits.
        /// </summary>
        public static string FormatLong(long value, DisplayPrecisionType precisionType, long digits)
        {
            if (precisionType == DisplayPrecisionType.Scientific || precisionType == DisplayPrecisionType.Exponential)
            {
                return value.ToString(GetFormatString(precisionType, digits), CultureInfo.CurrentCulture);
            }
            return value.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Rounds the value to the number of decimal places.
        /// </summary>
        public static double Round(int decimalPlaces, double value)
        {
            return Math.Round(value, Math.Max(0, Math.Min(15, decimalPlaces)));
        }

        #endregion

        #region Scan types

        private static readonly MSScanType[] s_msScanTypes =
        {
            MSScanType.Scan, MSScanType.SelectedIon, MSScanType.HighResolutionScan
        };

        private static readonly MSScanType[] s_msmsScanTypes =
        {
            MSScanType.ProductIon, MSScanType.PrecursorIon, MSScanType.NeutralLoss,
            MSScanType.NeutralGain, MSScanType.MultipleReaction
        };

        /// <summary>
        /// The MS (single stage) scan types contained in the scan type flags.
        /// </summary>
        public static List<MSScanType> GetMSScanTypes(MSScanType scanType)
        {
            return Contained(scanType, s_msScanTypes);
        }

        /// <summary>
        /// The MS/MS scan types contained in the scan type flags.
        /// </summary>
        public static List<MSScanType> GetMSMSScanTypes(MSScanType scanType)
        {
            return Contained(scanType, s_msmsScanTypes);
        }

        /// <summary>
        /// Splits the scan type flags into MS and MS/MS types; all is true when every scan type
        /// is set.
        /// </summary>
        public static void GetScanTypes(MSScanType scanType, out bool all,
            out List<MSScanType> msTypes, out List<MSScanType> msmsTypes)
        {
            msTypes = GetMSScanTypes(scanType);
            msmsTypes = GetMSMSScanTypes(scanType);
            all = msTypes.Count == s_msScanTypes.Length && msmsTypes.Count == s_msmsScanTypes.Length;
        }

        /// <summary>
        /// True when the flags hold MS scan types only.
        /// </summary>
        public static bool IsScanTypeMS(MSScanType scanType)
        {
            return GetMSScanTypes(scanType).Count > 0 && GetMSMSScanTypes(scanType).Count == 0;
        }

        /// <summary>
        /// True when the flags hold MS/MS scan types only.
        /// </summary>
        public static bool IsScanTypeMSMS(MSScanType scanType)
        {
            return GetMSScanTypes(scanType).Count == 0 && GetMSMSScanTypes(scanType).Count > 0;
        }

        /// <summary>
        /// True when the flags hold several MS scan types and no MS/MS type.
        /// </summary>
        public static bool IsScanTypeMixedMS(MSScanType scanType)
        {
            return GetMSScanTypes(scanType).Count > 1 && GetMSMSScanTypes(scanType).Count == 0;
        }

        /// <summary>
        /// True when the flags hold several MS/MS scan types and no MS type.
        /// </summary>
        public static bool IsScanTypeMixedMSMS(MSScanType scanType)
        {
            return GetMSScanTypes(scanType).Count == 0 && GetMSMSScanTypes(scanType).Count > 1;
        }

        /// <summary>
        /// True when the flags hold both MS and MS/MS scan types.
        /// </summary>
        public static bool IsScanTypeMixedMSMS_MS(MSScanType scanType)
        {
            return GetMSScanTypes(scanType).Count > 0 && GetMSMSScanTypes(scanType).Count > 0;
        }

        /// <summary>
        /// The MS level of the scan type flags: MS, MS/MS, or all when both are present.
        /// </summary>
        public static MSLevel MapScanTypeToMSLevel(MSScanType scanType)
        {
            if (IsScanTypeMS(scanType))
            {
                return MSLevel.MS;
            }
            if (IsScanTypeMSMS(scanType))
            {
                return MSLevel.MSMS;
            }
            return MSLevel.All;
        }

        private static List<MSScanType> Contained(MSScanType scanType, MSScanType[] candidates)
        {
            List<MSScanType> types = new List<MSScanType>();
            foreach (MSScanType candidate in candidates)
            {
                if ((scanType & candidate) == candidate)
                {
                    types.Add(candidate);
                }
            }
            return types;
        }

        /// <summary>
        /// True for chromatogram types of mass spectrometry data.
        /// </summary>
        public static bool IsMSChromType(ChromType chromType)
        {
            return !(chromType == ChromType.Undefined || chromType == ChromType.NoChromatogramType ||
                chromType == ChromType.Invalid || chromType == ChromType.DADChrom ||
                chromType == ChromType.VWDChrom || chromType == ChromType.ADCChrom ||
                chromType == ChromType.UVChrom || chromType == ChromType.BSChrom ||
                chromType == ChromType.TotalWavelength || chromType == ChromType.ExtractedWavelength);
        }

        /// <summary>
        /// Whether the device is a mass spectrometer, and whether it is a quadrupole mass filter.
        /// </summary>
        public static void GetDeviceTypeFlags(DeviceType deviceType, out bool isMassSpectrometer, out bool isMassFilter)
        {
            isMassFilter = deviceType == DeviceType.Quadrupole || deviceType == DeviceType.TripleQuad ||
                deviceType == DeviceType.SQScan || deviceType == DeviceType.MSD;
            isMassSpectrometer = isMassFilter || deviceType == DeviceType.QTOF ||
                deviceType == DeviceType.TimeOfFlight || deviceType == DeviceType.TOFScan ||
                deviceType == DeviceType.MSScan || deviceType == DeviceType.QuadrupoleLinearAccelerator;
        }

        #endregion

        #region Paths and settings

        /// <summary>
        /// The path up to and including the first path element ending with the extension; the
        /// path itself when there is none.
        /// </summary>
        public static string StripPathToExtension(string path, string extension)
        {
            int start = 0;
            while (true)
            {
                int index = path.IndexOf(extension, start, StringComparison.OrdinalIgnoreCase);
                if (index < 0)
                {
                    return path;
                }
                int end = index + extension.Length;
                if (end == path.Length || path[end] == System.IO.Path.DirectorySeparatorChar ||
                    path[end] == System.IO.Path.AltDirectorySeparatorChar)
                {
                    return path.Substring(0, end);
                }
                start = index + 1;
            }
        }

        /// <summary>
        /// The application setting of the key converted to T, or the default when it is missing
        /// or cannot be converted.
        /// </summary>
        public static T GetAppConfigSetting<T>(string key, T defaultValue)
        {
            try
            {
                string text = ConfigurationManager.AppSettings[key];
                if (string.IsNullOrEmpty(text))
                {
                    return defaultValue;
                }
                if (typeof(T).IsEnum)
                {
                    return (T)Enum.Parse(typeof(T), text, true);
                }
                return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException ||
                e is InvalidCastException || e is OverflowException || e is ConfigurationErrorsException)
            {
                return defaultValue;
            }
        }

        #endregion
    }
}
