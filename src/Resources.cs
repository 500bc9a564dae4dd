/*
 * Exposes localized text as static, read-only string properties. Each property looks up one named
 * entry through the class's ResourceManager, passing resourceCulture. No property keeps state of
 * its own: every getter sends a fixed key literal to GetString on each read, so the text it
 * returns follows whatever culture and resource sets are in effect at that moment. The entries
 * fall into families by prefix: peak result attributes, peak-list attributes, scan types, a sign
 * entry, and two families of messages for values that are absent. No call order is needed, beyond
 * ResourceManager and resourceCulture being usable when a property is first read.
 */
using System.Text;
using System.Resources;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>Strongly typed wrapper for resource finder</summary>
  internal partial class Resources
  {

    /// <summary>
    /// Every getter below has the same shape. It passes a string literal identical to the
    /// property's own name, along with resourceCulture, to ResourceManager.GetString and returns
    /// the result unchanged. Only convention ties the name to the literal, so renaming the property
    /// leaves the lookup intact, while editing only the literal changes which entry is fetched.
    /// This first key exists only in its _D form: there is no plain or _A Difference property
    /// beside it.
    /// </summary>
    internal static string MsPeak_ResultAttribute_Difference_D
    {
      // Nothing is cached at this level; each read performs a fresh lookup. Reading the property
      // inside a loop repeats the resource search every time, so a caller that needs one stable
      // string for an operation can read it once and hold it.
      get
      {
        // GetString resolves a culture chain. When resourceCulture is null it uses the calling
        // thread's CurrentUICulture; otherwise it uses the given culture. For example, with fr-CA
        // it tries fr-CA, then fr, then the neutral resources, and returns the first match. If no
        // entry of this name exists anywhere along that chain, the result is null rather than an
        // exception.
        return ResourceManager.GetString("MsPeak_ResultAttribute_Difference_D", resourceCulture);
      }
    }

    /// <summary>
    /// EndX, EndX_A and EndX_D are three independent entries fetched by three different literals. A
    /// translation may supply one and omit another, and each then falls back through the culture
    /// chain on its own, so three strings shown side by side can come from different cultures.
    /// </summary>
    internal static string MsPeak_ResultAttribute_EndX
    {
      get
      {
        // GetString throws InvalidOperationException when an entry with this name exists but holds
        // an object that is not a string. The entry behind every property here must therefore be
        // stored as a string resource.
        return ResourceManager.GetString("MsPeak_ResultAttribute_EndX", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_EndX_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_EndX_A", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_EndX_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_EndX_D", resourceCulture);
      }
    }

    /// <summary>
    /// The X and Y families mirror each other key for key (StartX/StartY and EndX/EndY, each with
    /// _A and _D variants), but no code links them. Adding a variant on one side does not create it
    /// on the other; each needs its own resource entry and its own property.
    /// </summary>
    internal static string MsPeak_ResultAttribute_EndY
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_EndY", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_EndY_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_EndY_A", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_EndY_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_EndY_D", resourceCulture);
      }
    }

    /// <summary>
    /// The GeneratedFormula, Reference, Target and Summary entries below share the MolecularFormula
    /// or IonSpecies stem, yet each is looked up by its full literal. GetString never substitutes a
    /// near-identical key when one is missing; the missing one simply yields null.
    /// </summary>
    internal static string MsPeak_ResultAttribute_GeneratedFormulaIonSpecies
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_GeneratedFormulaIonSpecies", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_GeneratedFormulaIonSpecies_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_GeneratedFormulaIonSpecies_A", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_GeneratedFormulaIonSpecies_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_GeneratedFormulaIonSpecies_D", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_GeneratedMolecularFormula
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_GeneratedMolecularFormula", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_GeneratedMolecularFormula_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_GeneratedMolecularFormula_A", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_GeneratedMolecularFormula_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_GeneratedMolecularFormula_D", resourceCulture);
      }
    }

    /// <summary>
    /// Lookup matches the whole entry name, not a prefix. MsPeak_ResultAttribute_Height therefore
    /// never returns the text stored under MsPeak_ResultAttribute_HeightPercent or Height_A, even
    /// if its own entry is absent.
    /// </summary>
    internal static string MsPeak_ResultAttribute_Height
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_Height", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_Height_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_Height_A", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_Height_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_Height_D", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_HeightPercent
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_HeightPercent", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_HeightPercent_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_HeightPercent_A", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_HeightPercent_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_HeightPercent_D", resourceCulture);
      }
    }

    /// <summary>
    /// These are static and internal: no Resources instance is needed, and any code in the same
    /// assembly can read them, but code outside it cannot. The ResourceManager loads
    /// culture-specific resource sets on demand, so the first read in a new culture may take longer
    /// than later reads.
    /// </summary>
    internal static string MsPeak_ResultAttribute_IonDetectorMode
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_IonDetectorMode", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_IonDetectorMode_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_IonDetectorMode_A", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_IonDetectorMode_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_IonDetectorMode_D", resourceCulture);
      }
    }

    /// <summary>
    /// This stem exists only as the _D entry. There is no plain MsPeak_ResultAttribute_IonSpecies
    /// or _A property next to it, so code that builds a name from a stem plus a suffix finds just
    /// this one member for IonSpecies.
    /// </summary>
    internal static string MsPeak_ResultAttribute_IonSpecies_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_IonSpecies_D", resourceCulture);
      }
    }

    /// <summary>
    /// If the ResourceManager finds no usable resource set at all, not even neutral resources,
    /// GetString raises MissingManifestResourceException instead of returning null. That failure
    /// surfaces from whichever property happens to be read first.
    /// </summary>
    internal static string MsPeak_ResultAttribute_IsotopeCluster
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_IsotopeCluster", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_IsotopeCluster_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_IsotopeCluster_A", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_IsotopeCluster_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_IsotopeCluster_D", resourceCulture);
      }
    }

    /// <summary>
    /// Fallback works per entry, not per family. If the de resources define LowestIsotopeMz but not
    /// LowestIsotopeMz_A, then with a de-DE culture the first property returns the German text and
    /// the second returns the neutral text.
    /// </summary>
    internal static string MsPeak_ResultAttribute_LowestIsotopeMz
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_LowestIsotopeMz", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_LowestIsotopeMz_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_LowestIsotopeMz_A", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_LowestIsotopeMz_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_LowestIsotopeMz_D", resourceCulture);
      }
    }

    /// <summary>
    /// The literal is compared with the entry names as stored. A typo, such as a dropped suffix,
    /// compiles without error and only shows up at run time as a null return, so check the literal
    /// against the resource entry whenever a property is added or edited.
    /// </summary>
    internal static string MsPeak_ResultAttribute_MaxY
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_MaxY", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_MaxY_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_MaxY_A", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_MaxY_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_MaxY_D", resourceCulture);
      }
    }

    /// <summary>
    /// The properties are get-only. Changing the displayed text means editing the resource entry
    /// for the relevant culture rather than this code, and callers pick up the new text without any
    /// change on their side.
    /// </summary>
    internal static string MsPeak_ResultAttribute_MonoisotopicMz
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_MonoisotopicMz", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_MonoisotopicMz_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_MonoisotopicMz_A", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_MonoisotopicMz_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_MonoisotopicMz_D", resourceCulture);
      }
    }

    /// <summary>
    /// A single entry with no _A or _D companion, unlike most of the stems around it.
    /// </summary>
    internal static string MsPeak_ResultAttribute_None
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_None", resourceCulture);
      }
    }

    /// <summary>
    /// This stem has the plain entry and an _A entry below, but no _D property. A caller that
    /// expects a full set of three for every stem would not find a _D member here.
    /// </summary>
    internal static string MsPeak_ResultAttribute_NormalizedHeightPct
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_NormalizedHeightPct", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_NormalizedHeightPct_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_NormalizedHeightPct_A", resourceCulture);
      }
    }

    /// <summary>
    /// The returned value can be null when the entry is missing. String concatenation treats null
    /// as empty, but calling a method on the result, such as Length or Format on it, throws
    /// NullReferenceException, so formatting callers must allow for the missing-entry case.
    /// </summary>
    internal static string MsPeak_ResultAttribute_PeakNumber
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_PeakNumber", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_PeakNumber_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_PeakNumber_A", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_PeakNumber_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_PeakNumber_D", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_ReferenceIonSpecies
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_ReferenceIonSpecies", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_ReferenceIonSpecies_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_ReferenceIonSpecies_A", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_ReferenceIonSpecies_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_ReferenceIonSpecies_D", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_ReferenceMolecularFormula
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_ReferenceMolecularFormula", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_ReferenceMolecularFormula_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_ReferenceMolecularFormula_A", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_ReferenceMolecularFormula_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_ReferenceMolecularFormula_D", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_RejectionFlag
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_RejectionFlag", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_RejectionFlag_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_RejectionFlag_A", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_RejectionFlag_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_RejectionFlag_D", resourceCulture);
      }
    }

    /// <summary>
    /// RelativeDifference has its own plain, _A and _D entries. It is unrelated to the lone
    /// Difference_D at the top of the class, and the two stems share no lookup.
    /// </summary>
    internal static string MsPeak_ResultAttribute_RelativeDifference
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_RelativeDifference", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_RelativeDifference_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_RelativeDifference_A", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_RelativeDifference_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_RelativeDifference_D", resourceCulture);
      }
    }

    /// <summary>
    /// Both MsPeak_ResultAttribute_Resolution and, further down, No_Value_For_ChromPeak_Resolution
    /// exist as distinct keys served by distinct properties. Changing one text leaves the other
    /// untouched.
    /// </summary>
    internal static string MsPeak_ResultAttribute_Resolution
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_Resolution", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_Resolution_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_Resolution_A", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_Resolution_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_Resolution_D", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_SaturationWarning
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_SaturationWarning", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_SaturationWarning_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_SaturationWarning_A", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_SaturationWarning_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_SaturationWarning_D", resourceCulture);
      }
    }

    /// <summary>
    /// GetString finds entries by name alone, so where a property sits in this class has no effect
    /// on its lookup. That is why StartX and StartY can follow SaturationWarning while EndX and
    /// EndY sit near the top, and a new property can go anywhere.
    /// </summary>
    internal static string MsPeak_ResultAttribute_StartX
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_StartX", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_StartX_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_StartX_A", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_StartX_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_StartX_D", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_StartY
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_StartY", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_StartY_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_StartY_A", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_StartY_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_StartY_D", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_SummaryMolecularFormula
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_SummaryMolecularFormula", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_SummaryMolecularFormula_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_SummaryMolecularFormula_A", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_SummaryMolecularFormula_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_SummaryMolecularFormula_D", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_TargetCpdIonSpecies
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_TargetCpdIonSpecies", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_TargetCpdIonSpecies_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_TargetCpdIonSpecies_A", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_TargetCpdIonSpecies_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_TargetCpdIonSpecies_D", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_TargetMolecularFormula
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_TargetMolecularFormula", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_TargetMolecularFormula_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_TargetMolecularFormula_A", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_TargetMolecularFormula_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_TargetMolecularFormula_D", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_Volume
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_Volume", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_Volume_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_Volume_A", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_Volume_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_Volume_D", resourceCulture);
      }
    }

    /// <summary>
    /// Width and Width2D are separate stems, each a full set of plain, _A and _D entries. The digit
    /// and letter stay inside the stem, before the suffix, exactly as the literals show.
    /// </summary>
    internal static string MsPeak_ResultAttribute_Width
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_Width", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_Width_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_Width_A", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_Width_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_Width_D", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_Width2D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_Width2D", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_Width2D_A
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_Width2D_A", resourceCulture);
      }
    }

    internal static string MsPeak_ResultAttribute_Width2D_D
    {
      get
      {
        return ResourceManager.GetString("MsPeak_ResultAttribute_Width2D_D", resourceCulture);
      }
    }

    /// <summary>
    /// The MsPeakList family holds two sets of three, MaxArea and MaxHeight. Their prefix is
    /// MsPeakList_, not MsPeak_, so they are not variants of the single-peak Height entries above
    /// and resolve independently of them.
    /// </summary>
    internal static string MsPeakList_ResultAttribute_MaxArea
    {
      get
      {
        return ResourceManager.GetString("MsPeakList_ResultAttribute_MaxArea", resourceCulture);
      }
    }

    internal static string MsPeakList_ResultAttribute_MaxArea_A
    {
      get
      {
        return ResourceManager.GetString("MsPeakList_ResultAttribute_MaxArea_A", resourceCulture);
      }
    }

    internal static string MsPeakList_ResultAttribute_MaxArea_D
    {
      get
      {
        return ResourceManager.GetString("MsPeakList_ResultAttribute_MaxArea_D", resourceCulture);
      }
    }

    internal static string MsPeakList_ResultAttribute_MaxHeight
    {
      get
      {
        return ResourceManager.GetString("MsPeakList_ResultAttribute_MaxHeight", resourceCulture);
      }
    }

    internal static string MsPeakList_ResultAttribute_MaxHeight_A
    {
      get
      {
        return ResourceManager.GetString("MsPeakList_ResultAttribute_MaxHeight_A", resourceCulture);
      }
    }

    internal static string MsPeakList_ResultAttribute_MaxHeight_D
    {
      get
      {
        return ResourceManager.GetString("MsPeakList_ResultAttribute_MaxHeight_D", resourceCulture);
      }
    }

    /// <summary>
    /// The scan-type entries spell their prefix MSScanType, with an upper-case S, while the peak
    /// families use Ms. The literal must keep that exact casing, because names are matched
    /// case-sensitively unless the ResourceManager is set to ignore case. None of the eleven
    /// scan-type entries has an _A or _D variant.
    /// </summary>
    internal static string MSScanType_All
    {
      get
      {
        return ResourceManager.GetString("MSScanType_All", resourceCulture);
      }
    }

    /// <summary>
    /// All, AllMS and AllMSN are three separate keys. Whole-name matching means each returns only
    /// its own entry, or null, never the text of the shorter or longer neighbour.
    /// </summary>
    internal static string MSScanType_AllMS
    {
      get
      {
        return ResourceManager.GetString("MSScanType_AllMS", resourceCulture);
      }
    }

    internal static string MSScanType_AllMSN
    {
      get
      {
        return ResourceManager.GetString("MSScanType_AllMSN", resourceCulture);
      }
    }

    internal static string MSScanType_HighResolutionScan
    {
      get
      {
        return ResourceManager.GetString("MSScanType_HighResolutionScan", resourceCulture);
      }
    }

    internal static string MSScanType_MultipleReaction
    {
      get
      {
        return ResourceManager.GetString("MSScanType_MultipleReaction", resourceCulture);
      }
    }

    internal static string MSScanType_NeutralGain
    {
      get
      {
        return ResourceManager.GetString("MSScanType_NeutralGain", resourceCulture);
      }
    }

    internal static string MSScanType_NeutralLoss
    {
      get
      {
        return ResourceManager.GetString("MSScanType_NeutralLoss", resourceCulture);
      }
    }

    internal static string MSScanType_PrecursorIon
    {
      get
      {
        return ResourceManager.GetString("MSScanType_PrecursorIon", resourceCulture);
      }
    }

    internal static string MSScanType_ProductIon
    {
      get
      {
        return ResourceManager.GetString("MSScanType_ProductIon", resourceCulture);
      }
    }

    internal static string MSScanType_Scan
    {
      get
      {
        return ResourceManager.GetString("MSScanType_Scan", resourceCulture);
      }
    }

    internal static string MSScanType_SelectedIon
    {
      get
      {
        return ResourceManager.GetString("MSScanType_SelectedIon", resourceCulture);
      }
    }

    /// <summary>
    /// A standalone key that belongs to no prefix family. Like the rest, it returns null if the
    /// entry is absent from every culture along the chain.
    /// </summary>
    internal static string MSSign
    {
      get
      {
        return ResourceManager.GetString("MSSign", resourceCulture);
      }
    }

    /// <summary>
    /// Messages for absent values begin here. The chromatographic peak entries use the
    /// No_Value_For_ prefix, and a later group uses No_Value_Set_For_. Both spellings coexist and
    /// are looked up by their exact literal, so a key copied from one group into the other yields
    /// null.
    /// </summary>
    internal static string No_Value_For_ChromPeak_Area
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_ChromPeak_Area", resourceCulture);
      }
    }

    /// <summary>
    /// AreaPercent and AreaSumPercent here, together with Area above and No_Value_Set_For_Area
    /// further down, make four area-related keys. Each is resolved on its own and can be translated
    /// or left out independently.
    /// </summary>
    internal static string No_Value_For_ChromPeak_AreaPercent
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_ChromPeak_AreaPercent", resourceCulture);
      }
    }

    internal static string No_Value_For_ChromPeak_AreaSumPercent
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_ChromPeak_AreaSumPercent", resourceCulture);
      }
    }

    internal static string No_Value_For_ChromPeak_BaselineType
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_ChromPeak_BaselineType", resourceCulture);
      }
    }

    internal static string No_Value_For_ChromPeak_BasePeakMz
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_ChromPeak_BasePeakMz", resourceCulture);
      }
    }

    internal static string No_Value_For_ChromPeak_CapacityFactor
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_ChromPeak_CapacityFactor", resourceCulture);
      }
    }

    /// <summary>
    /// No_Value_For_ChromPeak_CompoundName and the later No_Value_Set_For_CompoundName are
    /// different entries, and the same holds for CompoundNumber. A wording change meant for both
    /// messages has to be made in both resource entries.
    /// </summary>
    internal static string No_Value_For_ChromPeak_CompoundName
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_ChromPeak_CompoundName", resourceCulture);
      }
    }

    internal static string No_Value_For_ChromPeak_CompoundNumber
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_ChromPeak_CompoundNumber", resourceCulture);
      }
    }

    internal static string No_Value_For_ChromPeak_EndBaselineY
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_ChromPeak_EndBaselineY", resourceCulture);
      }
    }

    internal static string No_Value_For_ChromPeak_EndX
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_ChromPeak_EndX", resourceCulture);
      }
    }

    internal static string No_Value_For_ChromPeak_EndY
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_ChromPeak_EndY", resourceCulture);
      }
    }

    internal static string No_Value_For_ChromPeak_HeightPercent
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_ChromPeak_HeightPercent", resourceCulture);
      }
    }

    internal static string No_Value_For_ChromPeak_NormalizedHeightPct
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_ChromPeak_NormalizedHeightPct", resourceCulture);
      }
    }

    internal static string No_Value_For_ChromPeak_PeakType
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_ChromPeak_PeakType", resourceCulture);
      }
    }

    internal static string No_Value_For_ChromPeak_Plates
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_ChromPeak_Plates", resourceCulture);
      }
    }

    internal static string No_Value_For_ChromPeak_PlatesPerMeter
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_ChromPeak_PlatesPerMeter", resourceCulture);
      }
    }

    internal static string No_Value_For_ChromPeak_Resolution
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_ChromPeak_Resolution", resourceCulture);
      }
    }

    internal static string No_Value_For_ChromPeak_SignalToNoise
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_ChromPeak_SignalToNoise", resourceCulture);
      }
    }

    internal static string No_Value_For_ChromPeak_StartBaselineY
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_ChromPeak_StartBaselineY", resourceCulture);
      }
    }

    internal static string No_Value_For_ChromPeak_StartX
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_ChromPeak_StartX", resourceCulture);
      }
    }

    internal static string No_Value_For_ChromPeak_StartY
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_ChromPeak_StartY", resourceCulture);
      }
    }

    internal static string No_Value_For_ChromPeak_Symmetry
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_ChromPeak_Symmetry", resourceCulture);
      }
    }

    internal static string No_Value_For_ChromPeak_TailingFactor
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_ChromPeak_TailingFactor", resourceCulture);
      }
    }

    internal static string No_Value_For_ChromPeak_Width
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_ChromPeak_Width", resourceCulture);
      }
    }

    /// <summary>
    /// The five DeconvolutedIonSetMsPeak entries start here. CalculatedMass appears both in this
    /// family and, as No_Value_Set_For_CalculatedMass, in the later group; the two are unrelated
    /// lookups.
    /// </summary>
    internal static string No_Value_For_DeconvolutedIonSetMsPeak_AbsoluteMzDifference
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_DeconvolutedIonSetMsPeak_AbsoluteMzDifference", resourceCulture);
      }
    }

    internal static string No_Value_For_DeconvolutedIonSetMsPeak_CalculatedMass
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_DeconvolutedIonSetMsPeak_CalculatedMass", resourceCulture);
      }
    }

    internal static string No_Value_For_DeconvolutedIonSetMsPeak_Mass
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_DeconvolutedIonSetMsPeak_Mass", resourceCulture);
      }
    }

    internal static string No_Value_For_DeconvolutedIonSetMsPeak_MassDifference
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_DeconvolutedIonSetMsPeak_MassDifference", resourceCulture);
      }
    }

    internal static string No_Value_For_DeconvolutedIonSetMsPeak_RelativeMzDifference
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_DeconvolutedIonSetMsPeak_RelativeMzDifference", resourceCulture);
      }
    }

    /// <summary>
    /// FitScore and Width form the DeconvolutedMsPeak family. This Width message is distinct from
    /// No_Value_For_ChromPeak_Width and from MsPeak_ResultAttribute_Width.
    /// </summary>
    internal static string No_Value_For_DeconvolutedMsPeak_FitScore
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_DeconvolutedMsPeak_FitScore", resourceCulture);
      }
    }

    internal static string No_Value_For_DeconvolutedMsPeak_Width
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_DeconvolutedMsPeak_Width", resourceCulture);
      }
    }

    /// <summary>
    /// A No_Value_For_ entry with no peak-type segment between the prefix and the stem. It stands
    /// alone, and no chromatographic or deconvoluted variant of it is exposed here.
    /// </summary>
    internal static string No_Value_For_FullWidthAtHalfMaximum
    {
      get
      {
        return ResourceManager.GetString("No_Value_For_FullWidthAtHalfMaximum", resourceCulture);
      }
    }

    /// <summary>
    /// The No_Value_Set_For_ group starts here. Its entries carry no peak-type segment, so a name
    /// like No_Value_Set_For_BasePeakMz is separate from No_Value_For_ChromPeak_BasePeakMz above.
    /// </summary>
    internal static string No_Value_Set_For_Abundance
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_Abundance", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_Algorithm_Name
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_Algorithm_Name", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_Area
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_Area", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_BasePeakMz
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_BasePeakMz", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_BioMatchDeltaMass
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_BioMatchDeltaMass", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_BioMatchDeltaPPM
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_BioMatchDeltaPPM", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_BioMatchHitCount
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_BioMatchHitCount", resourceCulture);
      }
    }

    /// <summary>
    /// CalculatedHeight, CalculatedHeightPercent and CalculatedHeightSumPercent are three
    /// whole-name keys, so a missing Percent entry never falls back to the plain CalculatedHeight
    /// text.
    /// </summary>
    internal static string No_Value_Set_For_CalculatedHeight
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_CalculatedHeight", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_CalculatedHeightPercent
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_CalculatedHeightPercent", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_CalculatedHeightSumPercent
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_CalculatedHeightSumPercent", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_CalculatedMass
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_CalculatedMass", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_CalculatedMz
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_CalculatedMz", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_CasId
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_CasId", resourceCulture);
      }
    }

    /// <summary>
    /// The literal keeps the all-capital CCS spelling. An entry stored under a different casing
    /// would not be found while names are matched case-sensitively.
    /// </summary>
    internal static string No_Value_Set_For_CCSDifference
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_CCSDifference", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_ChargeState
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_ChargeState", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_CommonHitCount
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_CommonHitCount", resourceCulture);
      }
    }

    /// <summary>
    /// When resourceCulture is null, two threads with different CurrentUICulture values that read
    /// this same property at the same time can each receive text in their own language.
    /// </summary>
    internal static string No_Value_Set_For_CompoundName
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_CompoundName", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_CompoundNumber
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_CompoundNumber", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_Coverage
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_Coverage", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_CpdsInGroup
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_CpdsInGroup", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_CrossSpeciesScore
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_CrossSpeciesScore", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_DataFileName
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_DataFileName", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_DbMatchScore
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_DbMatchScore", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_Description
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_Description", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_Difference
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_Difference", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_DigestEnzyme
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_DigestEnzyme", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_DoubleBondEquivalent
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_DoubleBondEquivalent", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_EndTime
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_EndTime", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_FormulaDifference
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_FormulaDifference", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_FragmentMatchScore
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_FragmentMatchScore", resourceCulture);
      }
    }

    internal static string No_Value_Set_For_GeneratedFormulaScore
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_GeneratedFormulaScore", resourceCulture);
      }
    }

    /// <summary>
    /// This is the last property. Adding a string means adding a resource entry, at least to the
    /// neutral resources, plus a getter in this same shape whose literal matches it. Cultures
    /// lacking the entry then fall back to the neutral text instead of getting null.
    /// </summary>
    internal static string No_Value_Set_For_GeneratedMassDifference
    {
      get
      {
        return ResourceManager.GetString("No_Value_Set_For_GeneratedMassDifference", resourceCulture);
      }
    }
  }
}
