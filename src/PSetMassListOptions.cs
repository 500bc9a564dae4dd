/*
 * Holds the settings that steer mass list building: how peaks are identified, which chromatogram
 * finds the spectra, which extra traces to extract, which non-MS signal to read and the m/z ranges
 * for the BPC. Each setting is a typed parameter kept in the base parameter set under one of 18
 * string keys. The constructor creates all of them in display order, and private Create helpers
 * build the eight that VGetParameter rebuilds when a key is missing. The typed properties read and
 * write the stored parameters through the indexer. UpdateReportableFlags derives which parameters
 * are reportable from the current choices; it runs from both constructors and from Validate, so
 * property changes show in the flags only after Validate.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Data;
using System.Linq;

namespace Agilent.MassSpectrometry.DataAnalysis
  {
  /// <summary>
  /// This class contains the options for building mass lists, including peak identification settings
  /// </summary>
  [Serializable]
  public class PSetMassListOptions : ParameterSet, IPSetMassListOptions
    {
    #region Constant Variables
    /// <summary>
    /// Key to IdentifyUsingWholeSpectrum
    /// </summary>
    public static readonly string KeyIdentifyUsingWholeSpectrum = "IdentifyUsingWholeSpectrum"; // Not Localizable
    /// <summary>
    /// Key to DoMfgIfNoLibrarySearchHit
    /// </summary>
    public static readonly string KeyDoMfgIfNoLibrarySearchHit = "DoMfgIfNoLibrarySearchHit"; // Not Localizable
    /// <summary>
    /// Key to IdentifyUsingIndividualPeaksInSpectrum
    /// </summary>
    public static readonly string KeyIdentifyUsingIndividualPeaksInSpectrum = "IdentifyUsingIndividualPeaksInSpectrum"; // Not Localizable
    /// <summary>
    /// Key to NoIdentification
    /// </summary>
    public static readonly string KeyNoIdentification = "NoIdentification"; // Not Localizable
    /// <summary>
    /// Key to SkipMfgForPeaksWithFormulas
    /// </summary>
    public static readonly string KeySkipMfgForPeaksWithFormulas = "SkipMfgForPeaksWithFormulas"; // Not Localizable
    /// <summary>
    /// Key to SignalDeviceType
    /// </summary>
    public static readonly string KeySignalDeviceType = "SignalDeviceType"; // Not Localizable
    /// <summary>
    /// Key to MaxPeaksPerSpectrum
    /// </summary>
    public static readonly string KeyMaxPeaksPerSpectrum = "MaxPeaksPerSpectrum"; // Not Localizable
    /// <summary>
    /// Key to DoMfg
    /// </summary>
    public static readonly string KeyDoMfg = "DoMfg"; // Not Localizable
    /// <summary>
    /// Key to DoDbSearch
    /// </summary>
    public static readonly string KeyDoDbSearch = "DoDbSearch"; // Not Localizable
    /// <summary>
    /// Key to ChromatogramType
    /// </summary>
    public static readonly string KeyChromatogramType = "ChromatogramType"; // Not Localizable
    /// <summary>
    /// Key to BpcMzRanges
    /// </summary>
    public static readonly string KeyBpcMzRanges = "BpcMzRanges"; // Not Localizable
    /// <summary>
    /// Key to AlsoExtractTWC
    /// </summary>
    public static readonly string KeyAlsoExtractTWC = "AlsoExtractTWC"; // Not Localizable
    /// <summary>
    /// Key to AlsoExtractTIC
    /// </summary>
    public static readonly string KeyAlsoExtractTIC = "AlsoExtractTIC"; // Not Localizable
    /// <summary>
    /// Key to AlsoExtractSignal
    /// </summary>
    public static readonly string KeyAlsoExtractSignal = "AlsoExtractSignal"; // Not Localizable
    /// <summary>
    /// Key to AlsoExtractBPC
    /// </summary>
    public static readonly string KeyAlsoExtractBPC = "AlsoExtractBPC"; // Not Localizable
    /// <summary>
    /// Key to SignalDisplayDeviceName
    /// </summary>
    public static readonly string KeySignalDeviceDisplayName = "SignalDisplayDeviceName"; // Not Localizable
    /// <summary>
    /// Key to SignalDeviceName
    /// </summary>
    public static readonly string KeySignalDeviceName = "SignalDeviceName"; // Not Localizable
    /// <summary>
    /// Key to SignalOrdinalNumber
    /// </summary>
    public static readonly string KeySignalOrdinalNumber = "SignalOrdinalNumber"; // Not Localizable
    #endregion

    /// <summary>
    /// Create a new object from scratch. For use on a data system.
    /// </summary>
    public PSetMassListOptions ()
      {
      // Make sure parameters are created in the proper order for typical user interfaces.
      this.CreateIdentifyUsingWholeSpectrumParameter (null);
      // The identification choices come first, in display order, and are built by the same helpers
      // VGetParameter uses, so a parameter rebuilt later gets the same defaults as one made here.
      this.CreateDoMfgIfNoLibrarySearchHitParameter (null);
      this.CreateIdentifyUsingIndividualPeaksInSpectrumParameter (null);
      this.CreateNoIdentificationParameter (null);

      // MaxPeaksPerSpectrum starts at 5 and has a hard limit of 1 to 5000. After SetParameter the
      // parameter is fetched back by key, so the limit and display name go on the object the set
      // holds under that key.
      LongParameter param = new LongParameter (5, 5);
      this.SetParameter (KeyMaxPeaksPerSpectrum, param);
      param = GetParameter (KeyMaxPeaksPerSpectrum) as LongParameter;
      LongParameterLimit lim = new LongParameterLimit (1, 5000, LimitType.HardLimit, LimitType.HardLimit);
      param.SetLimits (lim);
      param.DisplayName = Resources.PSetMassListOptions_MaxPeaksToIdentify;

      // The same store-then-fetch pattern is used for each parameter below, with Value and
      // DefaultValue set on the fetched object.
      BoolParameter boolParam = new BoolParameter (false);
      this.SetParameter (KeyDoDbSearch, boolParam);
      boolParam = GetParameter (KeyDoDbSearch) as BoolParameter;
      boolParam.Value = false;
      boolParam.DefaultValue = false;
      boolParam.DisplayName = Resources.PSetMassListOptions_SearchDbForEachPeak;

      boolParam = new BoolParameter (false);
      this.SetParameter (KeyDoMfg, boolParam);
      boolParam = GetParameter (KeyDoMfg) as BoolParameter;
      boolParam.DisplayName = Resources.PSetMassListOptions_GenFormulaForEachPeak;
      boolParam.Value = false;
      boolParam.DefaultValue = false;

      // SkipMfgForPeaksWithFormulas defaults to true, but it only affects reporting once DoMfg is
      // also true; see UpdateReportableFlags.
      boolParam = new BoolParameter (true);
      this.SetParameter (KeySkipMfgForPeaksWithFormulas, boolParam);
      boolParam = GetParameter (KeySkipMfgForPeaksWithFormulas) as BoolParameter;
      boolParam.DisplayName = Resources.PSetMassListOptions_GenFormulaNoDbHits;
      boolParam.Value = true;
      boolParam.DefaultValue = true;

      EnumParameter<ChromType> enumParam = new EnumParameter<ChromType> ();
      this.SetParameter (KeyChromatogramType, enumParam);
      enumParam = GetParameter (KeyChromatogramType) as EnumParameter<ChromType>;
      enumParam.DisplayName = Resources.PSetMassListOptions_ChromToFindMassSpec;
      // RestrictValueToChoices limits ChromatogramType to these four values. Each one pairs with
      // one AlsoExtract flag in UpdateReportableFlags, where the flag for the selected
      // chromatogram is hidden; for example, Undefined hides AlsoExtractSignal.
      enumParam.RestrictValueToChoices = true;
      enumParam.ValueChoices = new ChromType[]
        {
        ChromType.TotalIon,
        ChromType.BasePeak,
        ChromType.TotalWavelength,
        ChromType.Undefined
        };
      enumParam.DefaultValue = ChromType.TotalIon;
      enumParam.Value = ChromType.TotalIon;

      // All four AlsoExtract flags start false, so none of them is reportable on a new set.
      boolParam = new BoolParameter (false);
      this.SetParameter (KeyAlsoExtractTIC, boolParam);
      boolParam = GetParameter (KeyAlsoExtractTIC) as BoolParameter;
      boolParam.DisplayName = Resources.PSetMassListOptions_TIC;
      boolParam.Value = false;
      boolParam.DefaultValue = false;

      boolParam = new BoolParameter (false);
      this.SetParameter (KeyAlsoExtractBPC, boolParam);
      boolParam = GetParameter (KeyAlsoExtractBPC) as BoolParameter;
      boolParam.DisplayName = Resources.PSetMassListOptions_BPC;
      boolParam.Value = false;
      boolParam.DefaultValue = false;

      boolParam = new BoolParameter (false);
      this.SetParameter (KeyAlsoExtractTWC, boolParam);
      boolParam = GetParameter (KeyAlsoExtractTWC) as BoolParameter;
      boolParam.DisplayName = Resources.PSetMassListOptions_TWC;
      boolParam.Value = false;
      boolParam.DefaultValue = false;

      boolParam = new BoolParameter (false);
      this.SetParameter (KeyAlsoExtractSignal, boolParam);
      boolParam = GetParameter (KeyAlsoExtractSignal) as BoolParameter;
      boolParam.DisplayName = Resources.PSetMassListOptions_SignalA;
      boolParam.Value = false;
      boolParam.DefaultValue = false;

      this.CreateSignalDeviceTypeParameter (null);
      // The display name default is assigned on the parameter itself, not through the
      // SignalDeviceDisplayName property. So after construction SignalDeviceName stays empty and
      // SignalOrdinalNumber stays 1, even when a device name was found.
      this.CreateSignalDeviceDisplayNameParameter (null);
      this.CreateSignalDeviceName (null);
      this.CreateSignalOrdinalNumberParameter (null);

      RangeCollectionParameter rangeCollectionParam = new RangeCollectionParameter ();
      this.SetParameter (KeyBpcMzRanges, rangeCollectionParam);
      rangeCollectionParam = GetParameter (KeyBpcMzRanges) as RangeCollectionParameter;
      rangeCollectionParam.DisplayName = Resources.PSetMassListOptions_BPCMzRange;
      rangeCollectionParam.ConversionSupport = ConversionSupport.FormattingSupportOnly;
      DoubleParameterLimit limitLowerEndpoint = new DoubleParameterLimit (0, 0, LimitType.HardLimit, LimitType.NoLimit);
      DoubleParameterLimit limitUpperEndpoint = new DoubleParameterLimit (0, 0, LimitType.HardLimit, LimitType.NoLimit);
      RangeCollectionParameterLimit rangeCollectionLim = new RangeCollectionParameterLimit (limitLowerEndpoint, limitUpperEndpoint);
      rangeCollectionParam.SetLimits (rangeCollectionLim);

      // Value must get its units first, because SetUnitAndPrecision then copies them from Value to
      // DefaultValue. Both collections end up AbsoluteMass, Double, USignificantDigits with 1
      // digit; reversing the two calls would copy the units Value had before.
      SetAppropriateDataUnitAndType (rangeCollectionParam.Value);

      SetUnitAndPrecision (rangeCollectionParam.DefaultValue, rangeCollectionParam.Value);

      // Flags are computed last, after every key they read has been created. With the defaults
      // here (individual peaks on, DoMfg off), DoDbSearch, MaxPeaksPerSpectrum and DoMfg are
      // reportable and the whole-spectrum and no-identification keys are not.
      this.UpdateReportableFlags ();
      }

    /// <summary>
    /// Splits a display string into a device name and a one-digit ordinal. The last character is
    /// parsed as a number in the current UI culture and the rest becomes the name, so "Sig3" sets
    /// SignalDeviceName to "Sig" and SignalOrdinalNumber to 3. The string must be non-empty and end
    /// in a digit: an empty string fails on the index, and a trailing non-digit makes
    /// Convert.ToInt64 throw a FormatException. Only one digit is read, matching the 1 to 9 hard
    /// limit of the ordinal parameter.
    /// </summary>
    void SepAndAssignNameNum (string displayString)
      {
      string deviceName = null;
      long ordinalNum = Convert.ToInt64 (displayString[displayString.Length - 1].ToString (CultureInfo.CurrentUICulture.NumberFormat), CultureInfo.CurrentUICulture.NumberFormat);
      deviceName = displayString.Remove (displayString.Length - 1);
      SignalDeviceName = deviceName;
      SignalOrdinalNumber = ordinalNum;
      }

    /// <summary>
    /// This method retrieves the displayname and type of the non-MS devices.
    /// </summary>
    /// <param name="storedDataType">Type of Data of stored Data</param>
    /// <param name="displayNames">Array containing the display names of non-MS devices</param>
    /// <param name="deviceTypes">Array containing the non-MS devices Types</param>
    public void GetDeviceInformation (StoredDataType storedDataType, out string[] displayNames, out DeviceType[] deviceTypes)
      {
      // Whenever the method returns normally, both out arrays are non-null. The lists start empty
      // and become arrays at the end, so every path that finds nothing returns two empty arrays.
      List<string> displayNameList = new List<string> ();
      List<DeviceType> deviceTypeList = new List<DeviceType> ();
      displayNames = null;
      deviceTypes = null;

      // Device rows are read only when configuration information exists, non-MS data is present
      // and the requested type is TrimmedLCMSData; any other stored data type yields empty arrays.
      IBDAFileInformation deviceConfigInfo = DeviceConfigInfo.GetDeviceConfigInformation ();
      if (deviceConfigInfo != null)
        {
        if (deviceConfigInfo.IsNonMSDataPresent ())
          {
          DataTable devTable = null;
          if (storedDataType == StoredDataType.TrimmedLCMSData)
            {
            devTable = deviceConfigInfo.GetDeviceTable (storedDataType);
            if (devTable != null && devTable.Rows.Count > 0)
              {
              // Rows are read in table order, so displayNames[i] and deviceTypes[i] describe the
              // same device. The Type column is turned into text and parsed as an int before the
              // cast: a row holding 2 gives (DeviceType)2, and a non-numeric entry throws.
              for (int i = 0; i < devTable.Rows.Count; i++)
                {
                DataRow info = devTable.Rows[i];
                displayNameList.Add (info["DisplayName"].ToString ());
                deviceTypeList.Add ((DeviceType)Convert.ToInt32 (info["Type"].ToString ()));
                }
              }
            }
          }
        }
      displayNames = displayNameList.ToArray ();
      deviceTypes = deviceTypeList.ToArray ();
      }

    /// <summary>
    /// Copy constructor. Will perform a deep copy.
    /// </summary>
    /// <param name="source"> object to be copied.</param>
    public PSetMassListOptions (PSetMassListOptions source)
      : base (source)
      {
      // The base constructor copies the parameters from source, and the reportable flags are then
      // recomputed from the copied values instead of being taken as they were.
      this.UpdateReportableFlags ();
      }

    /// <summary>
    /// Method used by the .clone() functions to define how to make the clone.
    /// </summary>
    /// <returns> a clone, expressed as an IParameterSet that can be cast to type.</returns>
    protected override IParameter MakeClone ()
      {
      // This goes through the copy constructor, so a clone has its flags recomputed as well.
      return new PSetMassListOptions (this);
      }

    /// <summary>
    /// Clone with its current type.
    /// </summary>
    /// <returns> the clone</returns>
    public IPSetMassListOptions Clone ()
      {
      // MakeClone in this class returns a PSetMassListOptions, which implements
      // IPSetMassListOptions, so the as cast succeeds.
      return MakeClone () as IPSetMassListOptions;
      }

    /// <summary>
    /// Compare parameter sets
    /// </summary>
    /// <param name="other">parameter set to compare with</param>
    /// <returns>True if equal</returns>
    public bool Equals (IPSetMassListOptions other)
      {
      // Equality is decided entirely by the base parameter set comparison; this class adds no
      // rules of its own.
      return base.Equals (other);
      }

    /// <summary>
    /// Validate that this parameter set is in a valid start.
    /// That is, check that all parameter values are within limits.
    /// </summary>
    /// <returns> true if valid</returns>
    public override bool Validate ()
      {
      // Locking on this instance keeps two Validate calls on the same set from interleaving the
      // validity update and the flag recomputation.
      lock (this)
        {
        bool valid = base.Validate ();
        this.IsValid = valid;
        // Flags are recomputed on every Validate, valid or not, so code that changes properties
        // should call Validate before relying on IsReportable.
        this.UpdateReportableFlags ();
        return valid;
        }
      }

    /// <summary>
    /// Get a parameter, by key, create if needed.
    /// This is only useful as an internal virtual method.
    /// </summary>
    /// <param name="key">ID of parameter being sought.</param>
    /// <returns>The parameter.</returns>
    protected override IParameter VGetParameter (string key)
      {
      // For each of the eight keys built by a Create helper, a missing parameter is created with
      // its defaults before the base lookup runs. When the key exists, the helper receives the
      // stored parameter and changes nothing, except for SignalDeviceType, whose
      // RestrictValueToChoices is reset to false.
      if (key == PSetMassListOptions.KeyIdentifyUsingWholeSpectrum)
        {
        if (!this.ContainsKey (PSetMassListOptions.KeyIdentifyUsingWholeSpectrum))
          {
          this.CreateIdentifyUsingWholeSpectrumParameter (null);
          }
        else
          {
          BoolParameter param = GetParameter (PSetMassListOptions.KeyIdentifyUsingWholeSpectrum) as BoolParameter;
          this.CreateIdentifyUsingWholeSpectrumParameter (param);
          }
        }
      else if (key == PSetMassListOptions.KeyDoMfgIfNoLibrarySearchHit)
        {
        if (!this.ContainsKey (PSetMassListOptions.KeyDoMfgIfNoLibrarySearchHit))
          {
          this.CreateDoMfgIfNoLibrarySearchHitParameter (null);
          }
        else
          {
          BoolParameter param = GetParameter (PSetMassListOptions.KeyDoMfgIfNoLibrarySearchHit) as BoolParameter;
          this.CreateDoMfgIfNoLibrarySearchHitParameter (param);
          }
        }
      else if (key == PSetMassListOptions.KeyIdentifyUsingIndividualPeaksInSpectrum)
        {
        if (!this.ContainsKey (PSetMassListOptions.KeyIdentifyUsingIndividualPeaksInSpectrum))
          {
          this.CreateIdentifyUsingIndividualPeaksInSpectrumParameter (null);
          }
        else
          {
          BoolParameter param = GetParameter (PSetMassListOptions.KeyIdentifyUsingIndividualPeaksInSpectrum) as BoolParameter;
          this.CreateIdentifyUsingIndividualPeaksInSpectrumParameter (param);
          }
        }
      else if (key == PSetMassListOptions.KeyNoIdentification)
        {
        if (!this.ContainsKey (PSetMassListOptions.KeyNoIdentification))
          {
          this.CreateNoIdentificationParameter (null);
          }
        else
          {
          BoolParameter param = GetParameter (PSetMassListOptions.KeyNoIdentification) as BoolParameter;
          this.CreateNoIdentificationParameter (param);
          }
        }
      else if (key == PSetMassListOptions.KeySignalDeviceType)
        {
        if (!this.ContainsKey (PSetMassListOptions.KeySignalDeviceType))
          {
          this.CreateSignalDeviceTypeParameter (null);
          }
        else
          {
          EnumParameter<DeviceType> param = GetParameter (PSetMassListOptions.KeySignalDeviceType) as EnumParameter<DeviceType>;
          this.CreateSignalDeviceTypeParameter (param);
          }
        }
      else if (key == PSetMassListOptions.KeySignalDeviceDisplayName)
        {
        if (!this.ContainsKey (PSetMassListOptions.KeySignalDeviceDisplayName))
          {
          this.CreateSignalDeviceDisplayNameParameter (null);
          }
        else
          {
          // Even when the display name already exists, this branch calls GetDeviceInformation
          // through the helper, so device configuration is read on each such lookup.
          StringParameter param = GetParameter (PSetMassListOptions.KeySignalDeviceDisplayName) as StringParameter;
          this.CreateSignalDeviceDisplayNameParameter (param);
          }
        }
      else if (key == PSetMassListOptions.KeySignalDeviceName)
        {
        if (!this.ContainsKey (PSetMassListOptions.KeySignalDeviceName))
          {
          this.CreateSignalDeviceName (null);
          }
        else
          {
          StringParameter param = GetParameter (PSetMassListOptions.KeySignalDeviceName) as StringParameter;
          this.CreateSignalDeviceName (param);
          }
        }
      else if (key == PSetMassListOptions.KeySignalOrdinalNumber)
        {
        if (!this.ContainsKey (PSetMassListOptions.KeySignalOrdinalNumber))
          {
          this.CreateSignalOrdinalNumberParameter (null);
          }
        else
          {
          LongParameter param = GetParameter (PSetMassListOptions.KeySignalOrdinalNumber) as LongParameter;
          this.CreateSignalOrdinalNumberParameter (param);
          }
        }
      // Every key, whether handled above or not, is finally resolved by the base implementation.
      return base.VGetParameter (key);
      }

    /// <summary>
    /// Given an existing parameter, this does nothing. Otherwise it stores a new one with value and
    /// default 1, no unit conversion, an empty display name and a hard limit of 1 to 9, which
    /// matches the single digit that SepAndAssignNameNum reads.
    /// </summary>
    private void CreateSignalOrdinalNumberParameter (LongParameter signalOrdinalNumber)
      {
      if (signalOrdinalNumber == null)
        {
        signalOrdinalNumber = new LongParameter (1, 1, DataValueType.Unspecified, DataUnit.Other, DisplayPrecisionType.USignificantDigits, 0);
        signalOrdinalNumber.ConversionSupport = ConversionSupport.None;
        this.SetParameter (PSetMassListOptions.KeySignalOrdinalNumber, signalOrdinalNumber);

        signalOrdinalNumber = GetParameter (PSetMassListOptions.KeySignalOrdinalNumber) as LongParameter;
        signalOrdinalNumber.DisplayName = string.Empty;

        LongParameterLimit limit = new LongParameterLimit (1, 9, LimitType.HardLimit, LimitType.HardLimit);
        signalOrdinalNumber.SetLimits (limit);
        }
      }

    /// <summary>
    /// Given null, this stores an empty-string parameter with an empty display name;
    /// SepAndAssignNameNum later fills it with the name part of the display string.
    /// </summary>
    private void CreateSignalDeviceName (StringParameter signalDeviceName)
      {
      if (signalDeviceName == null)
        {
        signalDeviceName = new StringParameter (string.Empty);
        this.SetParameter (PSetMassListOptions.KeySignalDeviceName, signalDeviceName);

        signalDeviceName = GetParameter (PSetMassListOptions.KeySignalDeviceName) as StringParameter;
        signalDeviceName.DisplayName = string.Empty;
        signalDeviceName.Value = string.Empty;
        signalDeviceName.DefaultValue = string.Empty;
        }
      }

    /// <summary>
    /// Device information is read whether or not a parameter is passed in, but it is used only when
    /// one is created. The new parameter then defaults to the display name of the first non-MS
    /// device from TrimmedLCMSData, and keeps its empty starting value when none is found.
    /// </summary>
    private void CreateSignalDeviceDisplayNameParameter (StringParameter signalDeviceDisplayName)
      {
      string[] displayNames = null;
      DeviceType[] deviceTypes = null;
      GetDeviceInformation (StoredDataType.TrimmedLCMSData, out displayNames, out deviceTypes);
      if (signalDeviceDisplayName == null)
        {
        signalDeviceDisplayName = new StringParameter (string.Empty);
        this.SetParameter (PSetMassListOptions.KeySignalDeviceDisplayName, signalDeviceDisplayName);

        signalDeviceDisplayName = GetParameter (PSetMassListOptions.KeySignalDeviceDisplayName) as StringParameter;
        signalDeviceDisplayName.DisplayName = Resources.PSetMassListOptions_GetSignalA;
        if (displayNames != null && displayNames.Length > 0)
          {
          signalDeviceDisplayName.Value = displayNames[0];
          signalDeviceDisplayName.DefaultValue = displayNames[0];
          }
        }
      }

    /// <summary>
    /// This is the only one of the three identification choices that defaults to true, which puts a
    /// new set in the individual-peak branch of UpdateReportableFlags.
    /// </summary>
    private void CreateIdentifyUsingIndividualPeaksInSpectrumParameter (BoolParameter doIdentifyUsingIndividualPeaks)
      {
      if (doIdentifyUsingIndividualPeaks == null)
        {
        doIdentifyUsingIndividualPeaks = new BoolParameter (true);
        this.SetParameter (PSetMassListOptions.KeyIdentifyUsingIndividualPeaksInSpectrum, doIdentifyUsingIndividualPeaks);
        doIdentifyUsingIndividualPeaks = GetParameter (PSetMassListOptions.KeyIdentifyUsingIndividualPeaksInSpectrum) as BoolParameter;
        doIdentifyUsingIndividualPeaks.Value = true;
        doIdentifyUsingIndividualPeaks.DefaultValue = true;
        doIdentifyUsingIndividualPeaks.DisplayName = Resources.PSetMassListOptions_IdentifyUsingIndividualPeaks;
        }
      }

    /// <summary>
    /// Defaults to false. UpdateReportableFlags never reads this value; it marks the key reportable
    /// only when neither of the other two modes is on.
    /// </summary>
    private void CreateNoIdentificationParameter (BoolParameter doNoIdentification)
      {
      if (doNoIdentification == null)
        {
        doNoIdentification = new BoolParameter (false);
        this.SetParameter (PSetMassListOptions.KeyNoIdentification, doNoIdentification);
        doNoIdentification = GetParameter (PSetMassListOptions.KeyNoIdentification) as BoolParameter;
        doNoIdentification.Value = false;
        doNoIdentification.DefaultValue = false;
        doNoIdentification.DisplayName = Resources.PSetMassListOptions_NoIdentification;
        }
      }

    /// <summary>
    /// Defaults to false, and the key is reported only in the whole-spectrum branch of
    /// UpdateReportableFlags.
    /// </summary>
    private void CreateDoMfgIfNoLibrarySearchHitParameter (BoolParameter doMfgIfNoLibrarySearch)
      {
      if (doMfgIfNoLibrarySearch == null)
        {
        doMfgIfNoLibrarySearch = new BoolParameter (false);
        this.SetParameter (PSetMassListOptions.KeyDoMfgIfNoLibrarySearchHit, doMfgIfNoLibrarySearch);
        doMfgIfNoLibrarySearch = GetParameter (PSetMassListOptions.KeyDoMfgIfNoLibrarySearchHit) as BoolParameter;
        doMfgIfNoLibrarySearch.Value = false;
        doMfgIfNoLibrarySearch.DefaultValue = false;
        doMfgIfNoLibrarySearch.DisplayName = Resources.PSetMassListOptions_MfgIfNoLibrarySearch;
        }
      }

    /// <summary>
    /// Defaults to false. Even when true, it is outranked by the individual-peak mode in
    /// UpdateReportableFlags.
    /// </summary>
    private void CreateIdentifyUsingWholeSpectrumParameter (BoolParameter doIdentifyUsingLibSearch)
      {
      if (doIdentifyUsingLibSearch == null)
        {
        doIdentifyUsingLibSearch = new BoolParameter (false);
        this.SetParameter (PSetMassListOptions.KeyIdentifyUsingWholeSpectrum, doIdentifyUsingLibSearch);
        doIdentifyUsingLibSearch = GetParameter (PSetMassListOptions.KeyIdentifyUsingWholeSpectrum) as BoolParameter;
        doIdentifyUsingLibSearch.Value = false;
        doIdentifyUsingLibSearch.DefaultValue = false;
        doIdentifyUsingLibSearch.DisplayName = Resources.PSetMassListOptions_IdentifyUsingLibSearch;
        }
      }

    /// <summary>
    /// New parameters default to DeviceType.None. RestrictValueToChoices is set to false on both
    /// new and existing parameters, so the value is not tied to a choice list.
    /// </summary>
    private void CreateSignalDeviceTypeParameter (EnumParameter<DeviceType> devType)
      {
      if (devType == null)
        {
        devType = new EnumParameter<DeviceType> ();
        this.SetParameter (PSetMassListOptions.KeySignalDeviceType, devType);
        devType = GetParameter (PSetMassListOptions.KeySignalDeviceType) as EnumParameter<DeviceType>;
        devType.DisplayName = Resources.PSetMassListOptions_GetSignalA;
        devType.Value = DeviceType.None;
        devType.DefaultValue = DeviceType.None;
        }
      devType.RestrictValueToChoices = false;
      }

    /// <summary>
    /// Identification modes are checked in order of precedence: individual peaks first, then whole
    /// spectrum, then neither. If both mode flags are true, only the individual-peak keys are
    /// reported. The device type, name and ordinal, the chromatogram type and the BPC ranges are
    /// always reported. The display name never is, since its content is reported through name and
    /// ordinal.
    /// </summary>
    private void UpdateReportableFlags ()
      {
      this[PSetMassListOptions.KeyBpcMzRanges].IsReportable = true;
      this[PSetMassListOptions.KeyChromatogramType].IsReportable = true;
      this[PSetMassListOptions.KeySignalDeviceType].IsReportable = true;
      this[PSetMassListOptions.KeySignalDeviceName].IsReportable = true;
      this[PSetMassListOptions.KeySignalOrdinalNumber].IsReportable = true;
      this[PSetMassListOptions.KeySignalDeviceDisplayName].IsReportable = false;
      if (DoIdentifyUsingIndividualPeaks)
        {
        this[PSetMassListOptions.KeyIdentifyUsingIndividualPeaksInSpectrum].IsReportable = true;
        this[PSetMassListOptions.KeyDoDbSearch].IsReportable = true;
        this[PSetMassListOptions.KeyMaxPeaksPerSpectrum].IsReportable = true;
        // Exactly one of DoMfg and SkipMfgForPeaksWithFormulas is reported. The skip flag is
        // reported only when DoMfg and the skip flag are both true, and DoMfg in the other three
        // cases; for example, DoMfg true with skip false reports DoMfg alone.
        if (this.DoMfg == false)
          {
          this[PSetMassListOptions.KeyDoMfg].IsReportable = true;
          this[PSetMassListOptions.KeySkipMfgForPeaksWithFormulas].IsReportable = false;
          }
        else
          {
          if (this.SkipMfgForPeaksWithFormulas == false)
            {
            this[PSetMassListOptions.KeyDoMfg].IsReportable = true;
            this[PSetMassListOptions.KeySkipMfgForPeaksWithFormulas].IsReportable = false;
            }
          else
            {
            this[PSetMassListOptions.KeyDoMfg].IsReportable = false;
            this[PSetMassListOptions.KeySkipMfgForPeaksWithFormulas].IsReportable = true;
            }
          }

        this[PSetMassListOptions.KeyIdentifyUsingWholeSpectrum].IsReportable = false;
        this[PSetMassListOptions.KeyDoMfgIfNoLibrarySearchHit].IsReportable = false;
        this[PSetMassListOptions.KeyNoIdentification].IsReportable = false;
        }
      else if (DoIdentifyWholeSpectrum)
        {
        this[PSetMassListOptions.KeyIdentifyUsingWholeSpectrum].IsReportable = true;
        this[PSetMassListOptions.KeyDoMfgIfNoLibrarySearchHit].IsReportable = true;
        this[PSetMassListOptions.KeyIdentifyUsingIndividualPeaksInSpectrum].IsReportable = false;
        this[PSetMassListOptions.KeyDoDbSearch].IsReportable = false;
        this[PSetMassListOptions.KeyMaxPeaksPerSpectrum].IsReportable = false;
        this[PSetMassListOptions.KeyDoMfg].IsReportable = false;
        this[PSetMassListOptions.KeySkipMfgForPeaksWithFormulas].IsReportable = false;
        this[PSetMassListOptions.KeyNoIdentification].IsReportable = false;
        }
      else
        {
        this[PSetMassListOptions.KeyNoIdentification].IsReportable = true;
        this[PSetMassListOptions.KeyIdentifyUsingIndividualPeaksInSpectrum].IsReportable = false;
        this[PSetMassListOptions.KeyDoDbSearch].IsReportable = false;
        this[PSetMassListOptions.KeyMaxPeaksPerSpectrum].IsReportable = false;
        this[PSetMassListOptions.KeyDoMfg].IsReportable = false;
        this[PSetMassListOptions.KeySkipMfgForPeaksWithFormulas].IsReportable = false;
        this[PSetMassListOptions.KeyIdentifyUsingWholeSpectrum].IsReportable = false;
        }
      // Each extra extraction is reported only when it is switched on, and the switch below then
      // hides the one paired with the chosen chromatogram. For example, TotalIon with
      // AlsoExtractTIC and AlsoExtractBPC both true reports only AlsoExtractBPC.
      this[PSetMassListOptions.KeyAlsoExtractSignal].IsReportable = this.AlsoExtractSignal;
      this[PSetMassListOptions.KeyAlsoExtractTIC].IsReportable = this.AlsoExtractTIC;
      this[PSetMassListOptions.KeyAlsoExtractTWC].IsReportable = this.AlsoExtractTWC;
      this[PSetMassListOptions.KeyAlsoExtractBPC].IsReportable = this.AlsoExtractBPC;

      switch (this.ChromatogramType)
        {
        case ChromType.BasePeak:
          this[PSetMassListOptions.KeyAlsoExtractBPC].IsReportable = false;
          break;
        case ChromType.TotalIon:
          this[PSetMassListOptions.KeyAlsoExtractTIC].IsReportable = false;
          break;
        case ChromType.TotalWavelength:
          this[PSetMassListOptions.KeyAlsoExtractTWC].IsReportable = false;
          break;
        // Undefined is paired with the signal flag, so choosing it hides AlsoExtractSignal.
        case ChromType.Undefined:
          this[PSetMassListOptions.KeyAlsoExtractSignal].IsReportable = false;
          break;
        // A ChromType value outside the four handled cases leaves all four flags as they were set
        // above.
        default:
          break;
        }
      }

    /// <summary>
    /// Sets the collection and each IRange in it to AbsoluteMass, Double and USignificantDigits
    /// precision with 1 digit; entries that are not IRange are left as they are.
    /// </summary>
    private void SetAppropriateDataUnitAndType (RangeCollection rangeCol)
      {
      rangeCol.DataUnit = DataUnit.AbsoluteMass;
      rangeCol.DataValueType = DataValueType.Double;
      rangeCol.PrecisionType = DisplayPrecisionType.USignificantDigits;
      rangeCol.PrecisionDigits = 1;

      for (int i = 0; i < rangeCol.Count; ++i)
        {
        IRange range = rangeCol[i] as IRange;
        if (range != null)
          {
          (range as IUnitsAndPrecision).DataValueType = DataValueType.Double;
          (range as IUnitsAndPrecision).DataUnit = DataUnit.AbsoluteMass;
          (range as IUnitsAndPrecision).PrecisionType = DisplayPrecisionType.USignificantDigits;
          (range as IUnitsAndPrecision).PrecisionDigits = 1;
          }
        }
      }

    /// <summary>
    /// Copies the unit, value type and precision from the collection-level settings of rangeFromSet
    /// onto rangeCollectionToSet and each of its entries. The entries of rangeFromSet are not read,
    /// and every target entry must implement IUnitsAndPrecision.
    /// </summary>
    private void SetUnitAndPrecision (RangeCollection rangeCollectionToSet, RangeCollection rangeFromSet)
      {
      rangeCollectionToSet.DataUnit = rangeFromSet.DataUnit;
      rangeCollectionToSet.DataValueType = rangeFromSet.DataValueType;
      rangeCollectionToSet.PrecisionDigits = rangeFromSet.PrecisionDigits;
      rangeCollectionToSet.PrecisionType = rangeFromSet.PrecisionType;

      for (int i = 0; i < rangeCollectionToSet.Count; ++i)
        {
        (rangeCollectionToSet[i] as IUnitsAndPrecision).DataUnit = rangeFromSet.DataUnit;
        (rangeCollectionToSet[i] as IUnitsAndPrecision).DataValueType = rangeFromSet.DataValueType;
        (rangeCollectionToSet[i] as IUnitsAndPrecision).PrecisionDigits = rangeFromSet.PrecisionDigits;
        (rangeCollectionToSet[i] as IUnitsAndPrecision).PrecisionType = rangeFromSet.PrecisionType;
        }
      }

    /// <summary>
    ///    Get / Set whether to also extract and save the BPC
    /// </summary>
    public bool AlsoExtractBPC
      {
      get
        {
        // Every accessor below looks up its parameter through the indexer by key and casts it to
        // the matching interface. Reading or writing a value does not refresh the reportable
        // flags.
        IBoolParameter param = this[KeyAlsoExtractBPC] as IBoolParameter;
        return param.Value;
        }
      set
        {
        IBoolParameter param = this[KeyAlsoExtractBPC] as IBoolParameter;
        // The reportable flag for this key follows the new value only after the next Validate, and
        // is forced off while ChromatogramType is BasePeak.
        param.Value = value;
        }
      }

    /// <summary>
    ///    Get / Set whether to also extract and save the selected signal
    /// </summary>
    public bool AlsoExtractSignal
      {
      get
        {
        IBoolParameter param = this[KeyAlsoExtractSignal] as IBoolParameter;
        return param.Value;
        }
      set
        {
        IBoolParameter param = this[KeyAlsoExtractSignal] as IBoolParameter;
        param.Value = value;
        }
      }

    /// <summary>
    ///    Get / Set whether to also extract and save the TIC
    /// </summary>
    public bool AlsoExtractTIC
      {
      get
        {
        IBoolParameter param = this[KeyAlsoExtractTIC] as IBoolParameter;
        return param.Value;
        }
      set
        {
        IBoolParameter param = this[KeyAlsoExtractTIC] as IBoolParameter;
        param.Value = value;
        }
      }

    /// <summary>
    ///    Get / Set whether to also extract and save the TWC
    /// </summary>
    public bool AlsoExtractTWC
      {
      get
        {
        IBoolParameter param = this[KeyAlsoExtractTWC] as IBoolParameter;
        return param.Value;
        }
      set
        {
        IBoolParameter param = this[KeyAlsoExtractTWC] as IBoolParameter;
        param.Value = value;
        }
      }

    /// <summary>
    ///    Get / Set m/z ranges to use for BPC
    /// </summary>
    public RangeCollection BpcMzRanges
      {
      get
        {
        IRangeCollectionParameter param = (this[KeyBpcMzRanges] as IRangeCollectionParameter);
        return param.Value;
        }
      set
        {
        // A collection set here does not pass through SetAppropriateDataUnitAndType, so it keeps
        // whatever units and precision it already carries.
        IRangeCollectionParameter param = (this[KeyBpcMzRanges] as IRangeCollectionParameter);
        param.Value = value;
        }
      }

    /// <summary>
    ///    Get / Set type of chromatogram to use to find MS spectra
    /// </summary>
    public ChromType ChromatogramType
      {
      get
        {
        IEnumParameter<ChromType> param = (this[KeyChromatogramType] as IEnumParameter<ChromType>);
        return param.Value;
        }
      set
        {
        // Changing the type changes which AlsoExtract flag is hidden from reporting, once the
        // flags are next recomputed.
        IEnumParameter<ChromType> param = (this[KeyChromatogramType] as IEnumParameter<ChromType>);
        param.Value = value;
        }
      }

    /// <summary>
    ///    Get / Set whether to identify using a library search of the whole spectrum
    /// </summary>
    public bool DoIdentifyWholeSpectrum
      {
      get
        {
        IBoolParameter param = (this[KeyIdentifyUsingWholeSpectrum] as IBoolParameter);
        return param.Value;
        }
      set
        {
        // Nothing here clears DoIdentifyUsingIndividualPeaks or DoNoIdentification, so all three
        // mode flags can be true at once; UpdateReportableFlags resolves them by precedence.
        IBoolParameter param = (this[KeyIdentifyUsingWholeSpectrum] as IBoolParameter);
        param.Value = value;
        }
      }

    /// <summary>
    ///    Get / Set if Library Search whole spectrum Identification does not find Hits within set threshold MFG must be done
    /// </summary>
    public bool DoMfgIfNoLibrarySearchHit
      {
      get
        {
        IBoolParameter param = (this[KeyDoMfgIfNoLibrarySearchHit] as IBoolParameter);
        return param.Value;
        }
      set
        {
        IBoolParameter param = (this[KeyDoMfgIfNoLibrarySearchHit] as IBoolParameter);
        param.Value = value;
        }
      }

    /// <summary>
    ///  Get / Set whether to identify based on individual peaks within the spectrum
    ///  This could mean both library search and MFG 
    /// </summary>
    public bool DoIdentifyUsingIndividualPeaks
      {
      get
        {
        IBoolParameter param = (this[KeyIdentifyUsingIndividualPeaksInSpectrum] as IBoolParameter);
        return param.Value;
        }
      set
        {
        // Setting this to true outranks the other two modes at the next flag update.
        IBoolParameter param = (this[KeyIdentifyUsingIndividualPeaksInSpectrum] as IBoolParameter);
        param.Value = value;
        }
      }

    /// <summary>
    ///    Gets / Sets if the user does not want to do any identification
    /// </summary>
    public bool DoNoIdentification
      {
      get
        {
        IBoolParameter param = (this[KeyNoIdentification] as IBoolParameter);
        return param.Value;
        }
      set
        {
        // The value is stored as given; the flag update chooses the no-identification branch from
        // the other two modes alone.
        IBoolParameter param = (this[KeyNoIdentification] as IBoolParameter);
        param.Value = value;
        }
      }

    /// <summary>
    ///    Get / Set whether to run library search (DB hit) on individual identified peaks
    /// </summary>
    public bool DoDbSearch
      {
      get
        {
        IBoolParameter param = (this[KeyDoDbSearch] as IBoolParameter);
        return param.Value;
        }
      set
        {
        // This key is reported only in the individual-peak branch.
        IBoolParameter param = (this[KeyDoDbSearch] as IBoolParameter);
        param.Value = value;
        }
      }

    /// <summary>
    ///    Get / Set whether to run Molecular Formula Generation on each individual peak
    /// </summary>
    public bool DoMfg
      {
      get
        {
        IBoolParameter param = (this[KeyDoMfg] as IBoolParameter);
        return param.Value;
        }
      set
        {
        // Together with SkipMfgForPeaksWithFormulas, this decides which of the two keys is
        // reported.
        IBoolParameter param = (this[KeyDoMfg] as IBoolParameter);
        param.Value = value;
        }
      }

    /// <summary>
    ///    Get / Set the maximum number of peaks per spectrum to perform library search and MFG on
    /// </summary>
    public long MaxPeaksPerSpectrum
      {
      get
        {
        ILongParameter param = (this[KeyMaxPeaksPerSpectrum] as ILongParameter);
        return param.Value;
        }
      set
        {
        // Bounded by the hard limit of 1 to 5000 set in the constructor.
        ILongParameter param = (this[KeyMaxPeaksPerSpectrum] as ILongParameter);
        param.Value = value;
        }
      }

    /// <summary>
    ///    Get / Set the device type of the signal to extract
    /// </summary>
    public DeviceType SignalDeviceType
      {
      get
        {
        IEnumParameter<DeviceType> param = (this[KeySignalDeviceType] as IEnumParameter<DeviceType>);
        return param.Value;
        }
      set
        {
        // Not limited to a choice list; see CreateSignalDeviceTypeParameter.
        IEnumParameter<DeviceType> param = (this[KeySignalDeviceType] as IEnumParameter<DeviceType>);
        param.Value = value;
        }
      }

    /// <summary>
    ///    Get / Set the display name of the signal device to extract; setting it also sets the device name and ordinal number
    /// </summary>
    public string SignalDeviceDisplayName
      {
      get
        {
        IStringParameter param = (this[KeySignalDeviceDisplayName] as IStringParameter);
        return param.Value;
        }
      set
        {
        IStringParameter param = (this[KeySignalDeviceDisplayName] as IStringParameter);
        // The value is stored before the split, and the split reads it back from the parameter, so
        // name and ordinal follow what the parameter holds. SepAndAssignNameNum needs a non-empty
        // value that ends in a digit.
        param.Value = value;
        SepAndAssignNameNum (param.Value);
        }
      }

    /// <summary>
    ///    Get / Set the name of the signal device to extract
    /// </summary>
    public string SignalDeviceName
      {
      get
        {
        IStringParameter param = (this[KeySignalDeviceName] as IStringParameter);
        return param.Value;
        }
      set
        {
        IStringParameter param = (this[KeySignalDeviceName] as IStringParameter);
        // Setting the name directly does not update SignalDeviceDisplayName; only a change to the
        // display name updates the name and ordinal.
        param.Value = value;
        }
      }

    /// <summary>
    ///    Get / Set the ordinal number of the signal device to extract
    /// </summary>
    public long SignalOrdinalNumber
      {
      get
        {
        ILongParameter param = (this[KeySignalOrdinalNumber] as ILongParameter);
        return param.Value;
        }
      set
        {
        // SepAndAssignNameNum sets this from the trailing digit of the display name.
        ILongParameter param = (this[KeySignalOrdinalNumber] as ILongParameter);
        param.Value = value;
        }
      }

    /// <summary>
    ///    Get / Set if User Want MFG should be skipped for peaks which get library hit
    /// </summary>
    public bool SkipMfgForPeaksWithFormulas
      {
      get
        {
        IBoolParameter param = (this[KeySkipMfgForPeaksWithFormulas] as IBoolParameter);
        return param.Value;
        }
      set
        {
        // Affects reporting only while DoMfg is true; with both true, this key is reported instead
        // of DoMfg.
        IBoolParameter param = (this[KeySkipMfgForPeaksWithFormulas] as IBoolParameter);
        param.Value = value;
        }
      }

    readonly int m_version;
    }
  }
