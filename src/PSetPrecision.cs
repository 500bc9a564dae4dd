/*
 * Keeps, for each pairing of a data-value type and a unit, how numbers should be displayed: a
 * precision type and a digit count, stored as parameters under a string key built by Key. The
 * constructor seeds a table of defaults, and GetPrecisionInfo and SetPrecisionInfo read and write
 * those entries by (type, unit). Reads hand back p.Value.Clone(), so the typed properties work in
 * three steps: read, change the copy, then write it back through SetPrecisionInfo. VGetParameter
 * also answers a few fixed names with parameters built on the fly from the stored entries, and
 * ParseKey splits a built key back into its two enum values.
 */
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
/// <summary>
/// PSetPrecision is the parameter set that determines precision to which numeric values should be displayed for various
/// attributes. For example, if the minutes of a retention time is desired to be displayed to 
/// four digits after the decimal point, this parameter may be configured to do that.
/// </summary>
[Serializable]
public class PSetPrecision : ParameterSet, IPSetPrecision
{
	#region members to track affected entities

	private  readonly int m_version;

	#endregion

	#region internal ids


	/// <summary>
	/// These names do not use the Key_ format and are never stored. VGetParameter answers the
	/// XChrom and XMsMz names by building a parameter from the matching stored entry. A name
	/// without Digits maps to the precision type, and one ending in Digits maps to the digit count.
	/// </summary>
	public static readonly string KeyXChromMinutes          = "XChromMinutes";
	public static readonly string KeyXChromMinutesDigits    = "XChromMinutesDigits";
	public static readonly string KeyXChromSeconds          = "XChromSeconds";
	public static readonly string KeyXChromSecondsDigits    = "XChromSecondsDigits";
	public static readonly string KeyXChromScanNumber       = "XChromScanNumber";
	public static readonly string KeyXChromScanNumberDigits	= "XChromScanNumberDigits";
	public static readonly string KeyXMsMz                  = "XMsMz";
	public static readonly string KeyXMsMzDigits            = "XMsMzDigits";
	public static readonly string KeyXMsMass                = "XMsMass";
	public static readonly string KeyXMsMassDigits          = "XMsMassDigits";

	/// <summary>
	/// Builds the storage key as "Key_{type}_{unit}" from the two enums' ToString text. For
	/// example, (XChrom, Minutes) gives "Key_XChrom_Minutes". ParseKey splits this text at the
	/// first underscore after the prefix, so the two parts must keep that shape for the round trip
	/// to work. Every lookup, default and setter in the class goes through this one format.
	/// </summary>
	public static String Key(DataValueType dvType, DataUnit unit)
	{
		string s = string.Format(System.Globalization.CultureInfo.CurrentUICulture, "Key_{0}_{1}", dvType.ToString(), unit.ToString());
		return s;
	}

	#endregion
	
	#region constructors

	/// <summary>
	/// Seeds the default table, one PrecisionParameter per (type, unit) pair, all of the Digits
	/// kind. A pair left out of this table is not an error: GetPrecisionInfo falls back to Digits
	/// with 0 digits for it.
	/// </summary>
	public PSetPrecision()
	{
		//	set parameter types and initial values
		string key		  = Key(DataValueType.XChrom, DataUnit.Minutes);
		// The XChrom/Minutes default is 3 digits after the decimal point, so a retention time of
		// 1.23456 minutes is shown as 1.235. The same variable p is reused for each following
		// entry, and every entry gets a new object.
		PrecisionParameter p  = new PrecisionParameter(DisplayPrecisionType.Digits, 3);

		SetParameter(key, p);
		
		// Seconds and scan numbers on the same XChrom axis get their own entries, with 1 and 0
		// digits. The unit is part of the key, so every unit must be set separately.
		key				= Key(DataValueType.XChrom, DataUnit.Seconds);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 1);
		SetParameter(key, p);

		key				= Key(DataValueType.XChrom, DataUnit.ScanNumber);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 0);
		SetParameter(key, p);

		key				= Key(DataValueType.XMsSpectrum, DataUnit.Minutes);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 3);
		SetParameter(key, p);

		key				= Key(DataValueType.XMsSpectrum, DataUnit.Seconds);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 1);
		SetParameter(key, p);

		key				= Key(DataValueType.XMs, DataUnit.Unspecified);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

		key				= Key(DataValueType.XScanStatistics, DataUnit.ScanRange);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

		key				= Key(DataValueType.XProfileScanStatistics, DataUnit.ScanRange);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

		key				= Key(DataValueType.XPeakScanStatistics, DataUnit.ScanRange);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

		key				= Key(DataValueType.XProfileDataStatistics, DataUnit.Unspecified);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

		key				= Key(DataValueType.YCounts, DataUnit.Counts);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 0);
		SetParameter(key, p);

		key				= Key(DataValueType.Difference, DataUnit.Daltons);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

		// YCounts appears twice because the unit is part of the key. Counts shows 0 digits, while
		// CountsPerSecond shows 1 digit.
		key				= Key(DataValueType.YCounts, DataUnit.CountsPerSecond);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 1);
		SetParameter(key, p);

		// Mass and m/z get 5 digits, while ppm on the same XMsMorZ type gets only 2, again because
		// each unit is its own entry.
		key				= Key(DataValueType.XMsMass, DataUnit.Daltons);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 5);
		SetParameter(key, p);

		key				= Key(DataValueType.XMsMorZ, DataUnit.MassOverCharge);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 5);
		SetParameter(key, p);

		key				= Key(DataValueType.XMsMorZ, DataUnit.Ppm);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

		key				= Key(DataValueType.YElsdChromatogram, DataUnit.Unspecified);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

		// These entries take their type from DataValueTypeEx, yet go through the same
		// Key(DataValueType, DataUnit) method as all the others.
		key				= Key(DataValueTypeEx.XSpectralImage, DataUnit.MassOverCharge);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 5);
		SetParameter(key, p);

		key				= Key(DataValueTypeEx.XSpectralImage, DataUnit.Intensity);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

		key				= Key(DataValueType.Resolution, DataUnit.Resolution);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

		key				= Key(DataValueType.Resolution, DataUnit.Daltons);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

        key             = Key(DataValueType.ContributionX, DataUnit.Percent);
        p               = new PrecisionParameter(DisplayPrecisionType.Digits, 2);
        SetParameter(key, p);

		key				= Key(DataValueType.XWavelength, DataUnit.Unspecified);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 0);
		SetParameter(key, p);

		key				= Key(DataValueType.XPeakDataStatistics, DataUnit.Abundance);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 0);
		SetParameter(key, p);

		key				= Key(DataValueType.XScanStatistics, DataUnit.Abundance);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 0);
		SetParameter(key, p);

		key				= Key(DataValueType.XProfileScanStatistics, DataUnit.Abundance);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

		key				= Key(DataValueType.XPeakScanStatistics, DataUnit.Abundance);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

		key				= Key(DataValueType.XScanStatistics, DataUnit.RelativeAbundance);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 3);
		SetParameter(key, p);

		key				= Key(DataValueType.XProfileScanStatistics, DataUnit.RelativeAbundance);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

		key				= Key(DataValueType.XPeakScanStatistics, DataUnit.RelativeAbundance);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

		key				= Key(DataValueType.XDad, DataUnit.Wavelength);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

		key				= Key(DataValueType.XPeakDataStatistics, DataUnit.RelativeAbundance);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

		key				= Key(DataValueType.XScanStatistics, DataUnit.MassRange);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

		key				= Key(DataValueType.XProfileScanStatistics, DataUnit.MassRange);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

		key				= Key(DataValueType.XPeakScanStatistics, DataUnit.MassRange);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

		key				= Key(DataValueType.XPeakDataStatistics, DataUnit.MassRange);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

		key				= Key(DataValueType.YXChrom, DataUnit.Unspecified);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 3);
		SetParameter(key, p);

		key				= Key(DataValueType.YXSpectrum, DataUnit.Unspecified);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 1);
		SetParameter(key, p);

		key				= Key(DataValueType.YMs1Profile, DataUnit.Unspecified);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

		key				= Key(DataValueType.XPeakDataStatistics, DataUnit.ScanRange);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

		key				= Key(DataValueType.YMathChrom, DataUnit.Unspecified);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 0);
		SetParameter(key, p);

		key				= Key(DataValueType.YDad, DataUnit.Unspecified);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

		key				= Key(DataValueType.YWavelength, DataUnit.Unspecified);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 1);
		SetParameter(key, p);

		key				= Key(DataValueType.XSimulatedNmrSpectrum, DataUnit.ChemicalShift);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

		key				= Key(DataValueType.XProfileScanStatistics, DataUnit.Unspecified);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

		key				= Key(DataValueType.XPeakScanStatistics, DataUnit.Unspecified);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 2);
		SetParameter(key, p);

		key				= Key(DataValueTypeEx.ImsTime, DataUnit.Unspecified);
		p				= new PrecisionParameter(DisplayPrecisionType.Digits, 0);
		SetParameter(key, p);
        
        // Runs after the whole default table is in place, so anything it reads or changes starts
        // from the full set of defaults.
        InitializeForAppFeatureConfiguration();
	}



	/// <summary>
	/// Adds no entries of its own. The contents come from the base copy constructor, and neither
	/// the default table nor InitializeForAppFeatureConfiguration runs again for a copy.
	/// </summary>
	public PSetPrecision(PSetPrecision source) : base(source)
	{}

	#endregion

	#region abstract methods




	/// <summary>
	/// Hands back the parameter already stored under internalID when there is one. Otherwise it
	/// returns a new PrecisionParameter built with its own defaults.
	/// </summary>
	protected override IParameter NewParameterForID(String internalID)
	{
		IParameter p = null;

		if (GetParameter(internalID) != null)		// if this ID is present already..
		{
			p = GetParameter(internalID);			// reuse what is there
		}
		else
		{
			p = new PrecisionParameter();			// make a new default one
		}
		return p;
	}

	#endregion

	#region MakeClone, Clone, Equals



	/// <summary>
	/// Uses the copy constructor, so a clone carries the source's current entries rather than the
	/// constructor defaults.
	/// </summary>
	protected override IParameter MakeClone()
	{
		return new PSetPrecision(this);
	}



	/// <summary>
	/// The new keyword hides the base Clone. Only callers that hold a PSetPrecision get this typed
	/// version, while a call through the base type runs the base method.
	/// </summary>
	public new IPSetPrecision Clone()
	{
		return MakeClone() as IPSetPrecision;
	}

	/// <summary>
	/// The comparison is left entirely to ParameterSet.Equals.
	/// </summary>
	public bool Equals(IPSetPrecision other)
	{
		return base.Equals(other);
	}

	#endregion


	#region override of VGetParameter

	//	This routine provides dynamic generation of some parameters
	//	rather than having them be static members of the collection.

	protected override IParameter VGetParameter(string key)
	{
		// Each call builds a new parameter from the current stored precision for the matching
		// (type, unit) pair. Nothing in this class writes a change to the returned object back
		// into the set. Any other key falls through to the base lookup.
		if (key == KeyXChromMinutesDigits)
		{
			return DigitParameter(DataValueType.XChrom, DataUnit.Minutes);
		}
		else if (key == KeyXChromScanNumberDigits)
		{
			return DigitParameter(DataValueType.XChrom, DataUnit.ScanNumber);
		}
		else if (key == KeyXChromSecondsDigits)
		{
			return DigitParameter(DataValueType.XChrom, DataUnit.Seconds);
		}
		else if (key == KeyXMsMzDigits)
		{
			return DigitParameter(DataValueType.XMsMorZ, DataUnit.MassOverCharge);
		}

		else if (key == KeyXChromMinutes)
		{
			return PrecisionTypeParameter(DataValueType.XChrom, DataUnit.Minutes);
		}
		else if (key == KeyXChromScanNumber)
		{
			return PrecisionTypeParameter(DataValueType.XChrom, DataUnit.ScanNumber);
		}
		else if (key == KeyXChromSeconds)
		{
			return PrecisionTypeParameter(DataValueType.XChrom, DataUnit.Seconds);
		}
		else if (key == KeyXMsMz)
		{
			return PrecisionTypeParameter(DataValueType.XMsMorZ, DataUnit.MassOverCharge);
		}

		return base.VGetParameter(key);
	}





	/// <summary>
	/// Wraps the stored digit count in a LongParameter limited strictly to 0 through 20. The count
	/// is read through GetPrecisionInfo, so a missing pair shows as 0.
	/// </summary>
	private IParameter DigitParameter(DataValueType dvType, DataUnit unit)
	{
		IPrecisionInfo pInfo = (this as IPSetPrecision).GetPrecisionInfo(dvType, unit);

		LongParameter p = new LongParameter(pInfo.Digits, pInfo.Digits);
		LongParameterLimit limits	= new LongParameterLimit(0, 20, LimitType.Strict, LimitType.Strict);

		// A count of 0 does not work for exponential display, so the lower limit is raised to 1.
		// For example, the Digits type allows 0 to 20, while Exponential allows 1 to 20.
		if (pInfo.PrecisionType == DisplayPrecisionType.Exponential)
		{
			limits.Minimum = 1L;		// exponential can't show 0 digits
		}
		
		p.SetLimits(limits);

		return p;
	}


	/// <summary>
	/// Exposes the stored precision type as an enum parameter, built fresh on each call just like
	/// DigitParameter.
	/// </summary>
	private IParameter PrecisionTypeParameter(DataValueType dvType, DataUnit unit)
	{
		IPrecisionInfo pInfo = (this as IPSetPrecision).GetPrecisionInfo(dvType, unit);

		EnumParameter<DisplayPrecisionType> p = new EnumParameter<DisplayPrecisionType>(
			pInfo.PrecisionType,
			pInfo.PrecisionType);
		return p;
	}




	#endregion

	#region IPSetPrecision interface implementation

	/// <summary>
	/// Splits a key made by Key. For "Key_XChrom_Minutes", IndexOf("_", 4) returns 10, s1 =
	/// Substring(4, 6) = "XChrom", and s2 = Substring(11, 7) = "Minutes". A key with no second
	/// underscore, or one that does not start with "Key_", throws ArgumentException. A key shorter
	/// than 4 characters throws from IndexOf before that check is reached.
	/// </summary>
	void IPSetPrecision.ParseKey(String key, out DataValueType dvType, out DataUnit unit)
	{
		int index = key.IndexOf("_", 4);		// find the end of the "Key_" prefix
		if ((index < 0) || (key.Substring(0, 4) != "Key_"))
		{
			throw new ArgumentException("Invalid format", "key");
		}

		string s1 = key.Substring(4, index - 4);	//	get the enum name here
		string s2 = key.Substring(index + 1, key.Length - index - 1);

		// Enum.Parse matches names case-sensitively and throws ArgumentException when a part is
		// not a name of the enum, so a well-formed key with unknown names still fails here.
		dvType = (DataValueType)Enum.Parse(typeof(DataValueType), s1);
		unit = (DataUnit)Enum.Parse(typeof(DataUnit), s2);
	}



	/// <summary>
	/// When the pair is stored, the entry must be an IPrecisionParameter, because the as cast would
	/// otherwise leave p null. A missing pair yields a Digits/0 value without adding it to the set.
	/// The result comes from Clone(), which is why the setters below go through SetPrecisionInfo
	/// instead of editing the value they read.
	/// </summary>
	IPrecisionInfo IPSetPrecision.GetPrecisionInfo(DataValueType dvType, DataUnit unit)
	{
		string key = Key(dvType, unit);

		IPrecisionParameter p = null;
		if (this.ContainsKey(key))
		{
			p= this[key] as IPrecisionParameter;
		}
		else
		{
			p= new PrecisionParameter(DisplayPrecisionType.Digits, 0);	// make a default
		}

		return p.Value.Clone();
	}

	/// <summary>
	/// Changes an existing entry in place, keeping the same parameter object under the key, and
	/// inserts a new PrecisionParameter only when the pair is absent. Both fields of info are
	/// copied, so info must not be null.
	/// </summary>
	void IPSetPrecision.SetPrecisionInfo(DataValueType dvType, DataUnit unit, IPrecisionInfo info)
	{
		string key = Key(dvType, unit);

		IPrecisionParameter p = null;
		if (this.ContainsKey(key))
		{
			p = this[key] as IPrecisionParameter;
			p.Value.PrecisionType = info.PrecisionType;
			p.Value.Digits = info.Digits;
		}
		else
		{
			PrecisionParameter pIns = new PrecisionParameter(info.PrecisionType, info.Digits);
			SetParameter(key, pIns);
		}
	}

	#endregion

	#region public properties

	/// <summary>
	/// Read-modify-write over the XChrom/Minutes entry. Setting 4 keeps the stored precision type
	/// and stores 4 digits. If the entry is missing, the setter creates it with the Digits type.
	/// The 0 to 20 limits belong only to the parameter that DigitParameter builds and are not
	/// applied on this path.
	/// </summary>
	public long XChromMinutesPrecisionDigits
	{
		get
		{
			IPrecisionInfo pInfo = (this as IPSetPrecision).GetPrecisionInfo(DataValueType.XChrom, DataUnit.Minutes);
			return pInfo.Digits;
		}
		set
		{
			IPrecisionInfo pInfo = (this as IPSetPrecision).GetPrecisionInfo(DataValueType.XChrom, DataUnit.Minutes);
			pInfo.Digits = value;
			(this as IPSetPrecision).SetPrecisionInfo(DataValueType.XChrom, DataUnit.Minutes, pInfo);
		}
	}

	/// <summary>
	/// Same pattern for the precision type: the stored digit count is kept, and only the type
	/// changes.
	/// </summary>
	public DisplayPrecisionType XChromMinutesPrecisionType
	{
		get
		{
			IPrecisionInfo pInfo = (this as IPSetPrecision).GetPrecisionInfo(DataValueType.XChrom, DataUnit.Minutes);
			return pInfo.PrecisionType;
		}
		set
		{
			IPrecisionInfo pInfo = (this as IPSetPrecision).GetPrecisionInfo(DataValueType.XChrom, DataUnit.Minutes);
			pInfo.PrecisionType = value;
			(this as IPSetPrecision).SetPrecisionInfo(DataValueType.XChrom, DataUnit.Minutes, pInfo);
		}
	}



	/// <summary>
	/// The scan-number pair follows the same read-modify-write pattern, with a default of 0 digits.
	/// </summary>
	public long XChromScanNumbersPrecisionDigits
	{
		get
		{
			IPrecisionInfo pInfo = (this as IPSetPrecision).GetPrecisionInfo(DataValueType.XChrom, DataUnit.ScanNumber);
			return pInfo.Digits;
		}
		set
		{
			IPrecisionInfo pInfo = (this as IPSetPrecision).GetPrecisionInfo(DataValueType.XChrom, DataUnit.ScanNumber);
			pInfo.Digits = value;
			(this as IPSetPrecision).SetPrecisionInfo(DataValueType.XChrom, DataUnit.ScanNumber, pInfo);
		}
	}

	public DisplayPrecisionType XChromScanNumbersPrecisionType
	{
		get
		{
			IPrecisionInfo pInfo = (this as IPSetPrecision).GetPrecisionInfo(DataValueType.XChrom, DataUnit.ScanNumber);
			return pInfo.PrecisionType;
		}
		set
		{
			IPrecisionInfo pInfo = (this as IPSetPrecision).GetPrecisionInfo(DataValueType.XChrom, DataUnit.ScanNumber);
			pInfo.PrecisionType = value;
			(this as IPSetPrecision).SetPrecisionInfo(DataValueType.XChrom, DataUnit.ScanNumber, pInfo);
		}
	}



	/// <summary>
	/// The seconds pair follows the same read-modify-write pattern, with a default of 1 digit.
	/// </summary>
	public long XChromSecondsPrecisionDigits
	{
		get
		{
			IPrecisionInfo pInfo = (this as IPSetPrecision).GetPrecisionInfo(DataValueType.XChrom, DataUnit.Seconds);
			return pInfo.Digits;
		}
		set
		{
			IPrecisionInfo pInfo = (this as IPSetPrecision).GetPrecisionInfo(DataValueType.XChrom, DataUnit.Seconds);
			pInfo.Digits = value;
			(this as IPSetPrecision).SetPrecisionInfo(DataValueType.XChrom, DataUnit.Seconds, pInfo);
		}
	}

	public DisplayPrecisionType XChromSecondsPrecisionType
	{
		get
		{
			IPrecisionInfo pInfo = (this as IPSetPrecision).GetPrecisionInfo(DataValueType.XChrom, DataUnit.Seconds);
			return pInfo.PrecisionType;
		}
		set
		{
			IPrecisionInfo pInfo = (this as IPSetPrecision).GetPrecisionInfo(DataValueType.XChrom, DataUnit.Seconds);
			pInfo.PrecisionType = value;
			(this as IPSetPrecision).SetPrecisionInfo(DataValueType.XChrom, DataUnit.Seconds, pInfo);
		}
	}

	/// <summary>
	/// Uses XMsMorZ/MassOverCharge, the same pair that VGetParameter maps for KeyXMsMz and
	/// KeyXMsMzDigits, so both routes see the same value.
	/// </summary>
	public long XMsMzPrecisionDigits
	{
		get
		{
			IPrecisionInfo pInfo = (this as IPSetPrecision).GetPrecisionInfo(DataValueType.XMsMorZ, DataUnit.MassOverCharge);
			return pInfo.Digits;
		}
		set
		{
			IPrecisionInfo pInfo = (this as IPSetPrecision).GetPrecisionInfo(DataValueType.XMsMorZ, DataUnit.MassOverCharge);
			pInfo.Digits = value;
			(this as IPSetPrecision).SetPrecisionInfo(DataValueType.XMsMorZ, DataUnit.MassOverCharge, pInfo);
		}
	}

	public DisplayPrecisionType XMsMzPrecisionType
	{
		get
		{
			IPrecisionInfo pInfo = (this as IPSetPrecision).GetPrecisionInfo(DataValueType.XMsMorZ, DataUnit.MassOverCharge);
			return pInfo.PrecisionType;
		}
		set
		{
			IPrecisionInfo pInfo = (this as IPSetPrecision).GetPrecisionInfo(DataValueType.XMsMorZ, DataUnit.MassOverCharge);
			pInfo.PrecisionType = value;
			(this as IPSetPrecision).SetPrecisionInfo(DataValueType.XMsMorZ, DataUnit.MassOverCharge, pInfo);
		}
	}


    /// <summary>
    /// Reads and writes the XMsMass/Daltons entry, seeded with 5 digits. VGetParameter has no
    /// generated parameter for this pair.
    /// </summary>
    public long XMsMassPrecisionDigits
    {
        get
        {
            IPrecisionInfo pInfo = (this as IPSetPrecision).GetPrecisionInfo(DataValueType.XMsMass, DataUnit.Daltons);
            return pInfo.Digits;
        }
        set
        {
            IPrecisionInfo pInfo = (this as IPSetPrecision).GetPrecisionInfo(DataValueType.XMsMass, DataUnit.Daltons);
            pInfo.Digits = value;
            (this as IPSetPrecision).SetPrecisionInfo(DataValueType.XMsMass, DataUnit.Daltons, pInfo);
        }
    }

    public DisplayPrecisionType XMsMassPrecisionType
    {
        get
        {
            IPrecisionInfo pInfo = (this as IPSetPrecision).GetPrecisionInfo(DataValueType.XMsMass, DataUnit.Daltons);
            return pInfo.PrecisionType;
        }
        set
        {
            IPrecisionInfo pInfo = (this as IPSetPrecision).GetPrecisionInfo(DataValueType.XMsMass, DataUnit.Daltons);
            pInfo.PrecisionType = value;
            (this as IPSetPrecision).SetPrecisionInfo(DataValueType.XMsMass, DataUnit.Daltons, pInfo);
        }
    }

	#endregion

	#region precision type/digits of dotNetClient interface

    /// <summary>
    /// The return value tells whether the pair is actually stored, but the out values are filled
    /// either way. For a missing pair they come from the Digits/0 fallback, so callers that care
    /// whether the pair is stored must check the result. Digits is a long and is narrowed to int
    /// with a cast.
    /// </summary>
    bool IPSetPrecision.GetPrecision(DataValueType dvType, DataUnit units, out DisplayPrecisionType pType, out int pDigits)
    {
        string key		  = Key(dvType, units);
        bool has = ContainsKey(key);
        IPrecisionInfo pInfo = (this as IPSetPrecision).GetPrecisionInfo(dvType, units);
        
        pType			= pInfo.PrecisionType;
        pDigits			= (int)pInfo.Digits;
        
        return has;
    }

	#endregion
}
}
