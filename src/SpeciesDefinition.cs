/*
 * Models an ion species as counts relative to a neutral molecule M: how many M units, how many
 * copies of a modifier group are added or removed, how many electrons, and an optional neutral
 * loss. Parse turns shorthand such as "2M+Na+" or "(M+H)+[-H2O]" into these fields, with
 * GetModifierString, ParseModifier and ParseSignedNumber each advancing a shared index through the
 * text. The fields then drive species classification, validity rules, the ion's elemental formula
 * via Molecule and the neutral mass from an observed m/z. Shorthand text is produced the other way
 * through IConsistency: setters raise a changed flag and the text is rebuilt on its next read.
 * Serialization writes version 2 with prefixed keys and reads versions 0 and 2.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Used to define an ion present in the isotope envelope for a generic means for
    /// the review of a unit mass specification for a mass spectrum 
    /// </summary>
    [Serializable]
    public class SpeciesDefinition : ISpeciesDefinition, IIonSpeciesDetails, System.ICloneable, IConsistency, System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// Written with every serialized instance; the deserializing constructor accepts only
        /// versions 0 and 2 and throws for any other.
        /// </summary>
        private int m_version = 2;
        /// <summary>
        /// Returns a SpeciesDefinition specified by 'speciesFormula', which must be in the form multiple*('fundamental')Modifier+Charge, where:
        ///     multiple    specifies how many molecule units are incorporated. e.g. 'M','2M','3M'; can be preceded by '(' if the fundamental
        ///                 molecule is parenthesized, i.e. ends with ')'
        ///     fundamental is a molecule unit, e.g. 'M','M+H','M-2H', 'M2'
        ///     modifier    specifies whether a group of atoms are added or removed from the base molecule, e.g.'+H','-H','+NH4'; must be enclosed by
        ///                 parentheses if it consists of multiple atom groups, e.g '(+H-H2)'
        ///     charge      specifies the electron count of the point.
        ///     For example, M+H+ is a SpeciesDefinition of an ion formed by adding a hydrogen to the molecule, and losing one electron due to ionization by proton addition. 
        /// </summary>
        /// <param name="speciesFormula"> The species formula to use for the parsing.</param>
        public static SpeciesDefinition Parse(string speciesFormula)
        {
            // Starts from the parameterless defaults (base count 1, empty neutral loss, changed
            // flag set), so ToString later rebuilds the shorthand from the parsed fields rather
            // than echoing the input.
            SpeciesDefinition newSpeciesDef = new SpeciesDefinition();

            string str = speciesFormula.Trim();
            // A bracketed suffix names a neutral loss and is cut off before the species itself is
            // parsed, e.g. "M+H+[-H2O]" leaves "M+H+" in str and stores "H2O".
            int idxBracket = str.IndexOf("[");
            if (idxBracket >= 0)
            {
                string neutralLossStr = str.Substring(idxBracket + 1);
                str = str.Substring(0, idxBracket);

                // Only the text after the first '-' inside the bracket is kept, so the sign of the
                // loss is dropped; without a later ']' no loss is stored.
                int minus = neutralLossStr.IndexOf("-");
                if (minus >= 0)
                {
                    neutralLossStr = neutralLossStr.Substring(minus + 1);
                }

                idxBracket = neutralLossStr.IndexOf("]");
                if (idxBracket > 0)
                {
                    newSpeciesDef.m_neutralLoss = neutralLossStr.Substring(0, idxBracket);
                }
            }

            bool specStartsWithParen = false;
            int idx = 0;
            int specStrLen = str.Length;
            // An empty or all-blank formula is rejected here, before any character is read.
            if (idx >= specStrLen) { throw new System.ArgumentException("Invalid formula " + speciesFormula); }

            // First handle things like (M+0Na+1H)+2H based on the first character as '('
            if (str.Substring(idx, 1) == "(")
            {
                // A leading '(' means the modifier is closed by a matching ')', e.g. "(M+H)+";
                // GetModifierString needs this flag to choose how it scans.
                idx++;
                specStartsWithParen = true;
            }

            if (idx >= specStrLen) { throw new System.ArgumentException("Invalid formula " + speciesFormula); }

            // Any digits between the start (or the '(') and the first 'M' are the multiple, e.g.
            // "2M+Na+" gives base count 2; with none it stays 1, and non-digit text there makes
            // Convert.ToInt32 throw a FormatException.
            int idxM = str.IndexOf("M", idx);
            if (idxM < 0) { throw new System.ArgumentException("Invalid formula (no 'M')" + speciesFormula); }
            int idxBaseCount = idxM - idx;
            newSpeciesDef.m_baseCount = 1;
            if (idxBaseCount > 0)
            {
                newSpeciesDef.m_baseCount = Convert.ToInt32(str.Substring(idx, idxBaseCount), CultureInfo.CurrentUICulture);
            }
            // idx now points just past the 'M' and is advanced by each helper below, which share
            // it by ref.
            idx = idxM + 1;

            // check if we are done:
            if (idx >= specStrLen)
            {
                // A bare "M" or "2M" is a neutral molecule with no modifier.
                newSpeciesDef.m_electronCount = 0;
                return newSpeciesDef;
            }

            // Example "M+2H+2": the modifier "+2H" is cut out and idx moves to the final "+2";
            // ParseModifier then stores count 2 with formula H.
            string modifierString = GetModifierString(str, ref idx, specStartsWithParen);
            ParseModifier(modifierString, newSpeciesDef);

            // skip radical markers and blanks before the charge
            if (idx < str.Length)
            {
                // A '*' radical marker or blanks between modifier and charge are consumed here; in
                // "M*+" the modifier is empty and this loop moves idx onto the '+'.
                string elecDesStr = "* ";
                bool processed = elecDesStr.Contains(str.Substring(idx, 1));
                while (processed)
                {
                    idx++;
                    processed = idx < str.Length && elecDesStr.Contains(str.Substring(idx, 1));
                }
            }

            // When nothing follows, the default of 1 applies, so "M+H" is read as singly charged
            // just like "M+H+".
            int defaultElectron = 1;
            int electronCount = ParseSignedNumber(str, ref idx, defaultElectron);
            // The stored electron count is the negative of the charge: "M+H+" gives -1, "M-H-"
            // gives 1, "M+2H+2" gives -2.
            newSpeciesDef.m_electronCount = -electronCount;

            return newSpeciesDef;
        }

        /// <summary>
        /// Splits a modifier such as "+H", "-2H", "(H)" or "+(H)" into a signed count and a formula
        /// and writes both into speciesDef.
        /// </summary>
        private static void ParseModifier(string modifier, SpeciesDefinition speciesDef)
        {
            string str = modifier.Trim();
            string bracketedChars = string.Empty;
            bool hasParens = false;
            bool hasSign = false;

            // discriminate between forms '(+H)' '(H)' and '+H'
            int idxLBrace = str.IndexOf("(", 0);
            if (idxLBrace >= 0)
            {
                // A closing parenthesis is recognized only as the last character, so parentheses
                // count only when they enclose the tail of the modifier.
                int idxRBrace = str.IndexOf(")", str.Length - 1);
                if (idxRBrace > idxLBrace)
                {
                    hasParens = true;
                    bracketedChars = str.Substring(idxLBrace + 1, idxRBrace - idxLBrace - 1);
                    if (bracketedChars.Contains("+") || bracketedChars.Contains("-"))
                    {
                        hasSign = true;
                    }
                }
            }

            int modifierCount = 0;
            string modifierChars = string.Empty;
            if (str.Length > 0)
            {
                if (hasParens)
                {
                    // The count is read from the very start; for "(-H+H2)" that is '(' so the
                    // count is the default 1, and the whole text including the parentheses becomes
                    // the formula.
                    if (hasSign) //   (-H+H2)
                    {
                        int i = 0;
                        modifierCount = ParseSignedNumber(str, ref i, defaultValue: 1);
                        modifierChars = str.Substring(i);
                    }
                    else  //  (H)
                    {
                        // Any sign and digits before the parenthesis give the count and the
                        // enclosed text gives the formula: "+(H)" yields 1 and H, "-2(H)" yields
                        // -2 and H.
                        int i = 0;
                        modifierCount = ParseSignedNumber(str, ref i, defaultValue: 1);
                        modifierChars = bracketedChars;
                    }

                }
                else  //  +H
                {
                    // "-2H" gives count -2 and formula H; "+NH4" gives 1 and NH4.
                    int i = 0;
                    modifierCount = ParseSignedNumber(str, ref i, defaultValue: 1);
                    modifierChars = str.Substring(i);

                    // A formula still holding a sign combines several groups, e.g. "+H-H2O"; its
                    // count is reduced to 1 or -1 by its sign and the formula keeps all groups
                    // with only a leading sign removed, here "H-H2O".
                    if (modifierChars.Contains("+") || modifierChars.Contains("-"))
                    {
                        if (modifierCount > 0)
                        {
                            modifierCount = 1;
                        }
                        else
                        {
                            modifierCount = -1;
                        }

                        string firstChar = str.Substring(0, 1);
                        if (firstChar == "+" || firstChar == "-")
                        {
                            modifierChars = str.Substring(1);
                        }
                        else
                        {
                            modifierChars = str;
                        }
                    }
                }
            }

            // An empty modifier string leaves count 0 and an empty formula, which together mean no
            // modifier.
            speciesDef.m_modifierCount = modifierCount;
            speciesDef.m_modifierFormula = Molecule.CompactFormula(modifierChars);
            speciesDef.CheckSpecialModifiers();
        }

        /// <summary>
        /// Cuts the modifier text out of speciesFormula starting at idx and moves idx past it,
        /// leaving the charge part for the caller.
        /// </summary>
        private static string GetModifierString(string speciesFormula, ref int idx, bool speciesStartsWithParen)
        {
            string modifierString = string.Empty;

            if (speciesStartsWithParen)
            {
                // find the string enclosed in the matching parentheses.
                int numLParens = 1;
                // The leading '(' counts as one; every further '(' from idx to the end of the
                // string adds one.
                int pIdx = idx - 1;
                while (pIdx > 0)
                {
                    pIdx = speciesFormula.IndexOf("(", pIdx + 1);
                    if (pIdx > 0) { numLParens++; }
                }

                // Walks forward through as many ')' as '(' were counted; the last one found ends
                // the modifier, so "(M+(H))+" yields the modifier "+(H)".
                pIdx = idx - 1;
                int numRParens = 0;
                while ((pIdx > 0) && (numRParens < numLParens))
                {
                    pIdx = speciesFormula.IndexOf(")", pIdx + 1);
                    if (pIdx > 0) { numRParens++; }
                }

                // Running out of ')' leaves pIdx at -1 with fewer closers than openers, so e.g.
                // "(M+H+" throws here.
                if (numLParens != numRParens) { throw new System.ArgumentException("Invalid formula (mismatched parentheses)" + speciesFormula); }
                int rParenIdx = pIdx;
                modifierString = speciesFormula.Substring(idx, rParenIdx - idx);
                idx = rParenIdx + 1;
            }
            else
            {
                int lastIdx = speciesFormula.Length - 1;
                // Trailing digits, then the signs and '*' before them, belong to the charge, e.g.
                // "M+NH4+" yields the modifier "+NH4" and leaves "+" at idx.
                string insignificantChars = "*+-0123456789";
                // Walks back from the end over charge characters until another character appears
                // or a digit directly precedes a non-digit; for "M+2H+2" it stops at 'H', giving
                // "+2H" and the charge "+2".
                for (; lastIdx > idx; lastIdx--)
                {
                    if (!insignificantChars.Contains(speciesFormula.Substring(lastIdx, 1))) { break; }
                    if (char.IsDigit(speciesFormula[lastIdx - 1]) && !char.IsDigit(speciesFormula[lastIdx])) { lastIdx--; break; }
                }

                // When only charge characters follow the 'M', as in "M+" or "M*+", the modifier is
                // empty and idx stays where it was.
                if (lastIdx > idx)
                {
                    modifierString = speciesFormula.Substring(idx, lastIdx - idx + 1);
                    idx = lastIdx + 1;
                }
            }

            return modifierString;
        }

        /// <summary>
        /// Reads an optional '+' or '-' followed by a run of digits and blanks at startIdx and
        /// moves startIdx past it. A sign alone means 1, no sign and no digits means defaultValue:
        /// "-3" gives -3, "+" gives 1, "H" gives the default with startIdx unchanged; at or past
        /// the end the default is returned without moving.
        /// </summary>
        private static int ParseSignedNumber(string speciesFormula, ref int startIdx, int defaultValue)
        {
            int maxIdx = speciesFormula.Length;
            if (startIdx >= maxIdx) { return defaultValue; }

            bool isNeg = false;
            int num = defaultValue;
            if (speciesFormula.Substring(startIdx, 1) == "+")
            {
                startIdx = startIdx + 1;
                isNeg = false;
                num = 1;
            }
            else if (speciesFormula.Substring(startIdx, 1) == "-")
            {
                startIdx = startIdx + 1;
                isNeg = true;
                num = 1;
            }

            int numIdx = startIdx;
            // Blanks are accepted inside the run, but digits split by a blank, such as "1 2", make
            // Convert.ToInt32 throw.
            string significantChars = " 0123456789";
            for (; numIdx < maxIdx; numIdx++)
            {
                if (!significantChars.Contains(speciesFormula.Substring(numIdx, 1))) { break; }
            }

            int numChars = numIdx - startIdx;
            if (numChars > 0)
            {
                string numString = speciesFormula.Substring(startIdx, numIdx - startIdx).Trim();
                // A run made only of blanks falls back to defaultValue, even after a sign.
                if (numString.Length == 0)
                {
                    num = defaultValue;
                }
                else
                {
                    num = Convert.ToInt32(numString, CultureInfo.CurrentUICulture);
                }
            }

            if (isNeg)
            {
                num = 0 - num;
            }

            startIdx = numIdx;
            return num;
        }

        #region ISerializable Members

        /// <summary>
        /// Each value is stored under a key prefixed with "SpeciesDefinition+"; the cached
        /// shorthand text is not stored and is rebuilt after loading.
        /// </summary>
        void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            string mName = "SpeciesDefinition+";

            info.AddValue(mName + "m_version", m_version);
            info.AddValue(mName + "m_baseCount", m_baseCount);
            info.AddValue(mName + "m_electronCount", m_electronCount);
            info.AddValue(mName + "m_active", m_active);
            info.AddValue(mName + "m_neutralLoss", m_neutralLoss);
            info.AddValue(mName + "m_modifierCount", m_modifierCount);
            info.AddValue(mName + "m_modifierFormula", m_modifierFormula);
        }

        private SpeciesDefinition(SerializationInfo info, StreamingContext context)
        {
            string mName = "SpeciesDefinition+";

            int version = 0;
            try
            {
                try
                {
                    // Data without the prefixed version key is read with unprefixed keys
                    // throughout.
                    version = info.GetInt32(mName + "m_version");
                }
                catch
                {
                    mName = string.Empty;       // for backward compatibility
                    version = info.GetInt32("m_version");
                }

                switch (version)
                {
                    case 0:
                    case 2:
                        // Version 0 keys are unprefixed and carry no neutral loss; its stored
                        // shorthand is read, yet the changed flag set below forces a rebuild on
                        // first use.
                        if (version == 0)   // deprecated; backward compatibility
                        {
                            m_baseCount = info.GetInt32("m_baseCount");
                            m_electronCount = info.GetInt32("m_electronCount");
                            m_active = info.GetBoolean("m_active");
                            m_modifierCount = info.GetInt32("m_modifierCount");
                            m_modifierFormula = info.GetString("m_modifierFormula");
                            m_neutralLoss = string.Empty;
                            m_speciesFormula = info.GetString("m_speciesFormula");
                        }

                        if (version == 2)
                        {
                            m_baseCount = info.GetInt32(mName + "m_baseCount");
                            m_electronCount = info.GetInt32(mName + "m_electronCount");
                            m_active = info.GetBoolean(mName + "m_active");
                            m_modifierCount = info.GetInt32(mName + "m_modifierCount");
                            m_modifierFormula = info.GetString(mName + "m_modifierFormula");
                            m_neutralLoss = info.GetString(mName + "m_neutralLoss");
                            m_speciesFormula = string.Empty;
                        }

                        // Stored modifier formulas get the same special-name clearing as those set
                        // through constructors and properties.
                        CheckSpecialModifiers();

                        // Forces the shorthand text to be rebuilt from the loaded fields at its
                        // next read.
                        m_hasChanged = true;
                        m_checkingSuspended = false;
                        break;
                    default:
                        /* throw an exception for unknown version */
                        throw new SerializationException("Unrecognized m_version for SpeciesDefinition deserialization: " + version.ToString());
                }
            }
            catch { throw; }
        }
        #endregion

        /// <summary>
        /// A default species is one plain neutral molecule: base count 1, charge 0, no modifier, no
        /// loss, inactive.
        /// </summary>
        public SpeciesDefinition()
        {
            m_baseCount = 1;
            m_electronCount = 0;
            m_active = false;
            m_modifierCount = 0;
            m_modifierFormula = string.Empty;
            m_neutralLoss = string.Empty;
            m_speciesFormula = string.Empty;
            m_hasChanged = true;
        }

        /// <summary>
        /// The modifier formula is compacted and cleared if it names a radical or electron, but
        /// modifierCount is kept as given, so a count with an empty formula can result and IsValid
        /// then returns false.
        /// </summary>
        public SpeciesDefinition(int baseCount, int electronCount, int modifierCount, string modifierFormula, bool active)
        {
            m_baseCount = baseCount;
            m_electronCount = electronCount;
            m_active = active;

            if (modifierFormula == null)
            {
                m_modifierFormula = string.Empty;
            }
            else
            {
                m_modifierFormula = Molecule.CompactFormula(modifierFormula);
                CheckSpecialModifiers();
            }
            m_modifierCount = modifierCount;

            m_neutralLoss = string.Empty;
            m_speciesFormula = string.Empty;
            m_hasChanged = true;
        }

        /// <summary>
        /// Copies every detail and keeps the source's Active flag; Clone reaches this constructor
        /// by casting to ISpeciesDefinition, since this class implements both interfaces.
        /// </summary>
        public SpeciesDefinition(ISpeciesDefinition iSrc)
        {
            m_speciesFormula = string.Empty;
            m_hasChanged = true;
            m_active = iSrc.Active;
            m_baseCount = ((IIonSpeciesDetails)iSrc).BaseCount;
            m_electronCount = ((IIonSpeciesDetails)iSrc).ElectronCount;
            m_neutralLoss = ((IIonSpeciesDetails)iSrc).NeutralLoss;
            m_modifierCount = ((IIonSpeciesDetails)iSrc).ModifierCount;
            m_modifierFormula = Molecule.CompactFormula(((IIonSpeciesDetails)iSrc).ModifierFormula);
            CheckSpecialModifiers();
        }

        /// <summary>
        /// Unlike the ISpeciesDefinition copy, this one marks the new species active.
        /// </summary>
        public SpeciesDefinition(IIonSpeciesDetails iSrc)
        {
            m_speciesFormula = string.Empty;
            m_hasChanged = true;
            m_active = true;
            m_baseCount = iSrc.BaseCount;
            m_electronCount = iSrc.ElectronCount;
            m_neutralLoss = iSrc.NeutralLoss;
            m_modifierFormula = Molecule.CompactFormula(iSrc.ModifierFormula);
            m_modifierCount = iSrc.ModifierCount;
            CheckSpecialModifiers();
        }

        /// <summary>
        /// The tests run in order and the first match wins. Cation and anion are told apart by the
        /// sign of the modifier count: "M+H+" (count 1, electrons -1) is a cation, "M-H-" (count
        /// -1, electrons 1) an anion. A charged species with a neutral loss, or any base count of 0
        /// or less, falls through to Indeterminate.
        /// </summary>
        private SpeciesType GetSpeciesType()
        {
            int modifierCount = (this as IIonSpeciesDetails).ModifierCount;

            if (m_electronCount != 0 && m_modifierCount > 0 && m_baseCount == 1 && m_modifierFormula != string.Empty && m_neutralLoss == string.Empty)
            {
                // cation 1
                return SpeciesType.Cation;
            }
            if (m_electronCount != 0 && m_modifierCount < 0 && m_baseCount == 1 && m_modifierFormula != string.Empty && m_neutralLoss == string.Empty)
            {
                // anion 1
                return SpeciesType.Anion;
            }
            if (m_electronCount == 0 && m_modifierCount == 0 && m_baseCount == 1 && m_neutralLoss == string.Empty)
            {
                // neutral molecule 1
                return SpeciesType.Molecule;
            }
            if (m_electronCount == 0 && m_modifierCount == 0 && m_baseCount == 1 && m_neutralLoss != string.Empty)
            {
                // neutral loss 1
                return SpeciesType.Loss;
            }
            // A charged species without modifier, such as "M*+", is a radical; the same with base
            // count above 1, such as "2M+", is a multicharge.
            if (m_electronCount != 0 && m_modifierCount == 0 && m_baseCount == 1 && m_neutralLoss == string.Empty)
            {
                // radical 1
                return SpeciesType.Radical;
            }
            if (m_electronCount != 0 && m_modifierCount == 0 && m_baseCount > 1 && m_neutralLoss == string.Empty)
            {
                // mol multicharge
                return SpeciesType.Multicharge;
            }
            if (m_electronCount != 0 && m_modifierCount != 0 && m_baseCount > 1 && m_neutralLoss == string.Empty)
            {
                // mol multicomplex charge
                return SpeciesType.MulticomplexCharge;
            }
            return SpeciesType.Indeterminate;
        }

        /// <summary>
        /// Treats the formulas "*", "electron" and "radical", in any letter case, as no modifier;
        /// the modifier count is left unchanged.
        /// </summary>
        private void CheckSpecialModifiers()
        {
            string fl_modifierFormula = m_modifierFormula.Trim().ToLower(CultureInfo.InvariantCulture);
            if ((fl_modifierFormula == "*") || (fl_modifierFormula == "electron") || (fl_modifierFormula == "radical"))
            {
                m_modifierFormula = string.Empty;
            }
        }

        /// <summary>
        /// Changing Active also marks the shorthand as needing a rebuild.
        /// </summary>
        bool ISpeciesDefinition.Active
        {
            get { return m_active; }

            set { m_active = value; m_hasChanged = true; }
        }

        ISpeciesDefinition ISpeciesDefinition.Clone()
        {
            return new SpeciesDefinition(this as ISpeciesDefinition);
        }

        /// <summary>
        /// Compares all six stored values; the other species' formula is compacted before
        /// comparing, while this side's is used as stored.
        /// </summary>
        bool ISpeciesDefinition.Equals(ISpeciesDefinition other)
        {
            if (other == null)
                return false;
            // The == on interface types compares references, so this catches the same instance.
            if (this == other)
                return true;
            if (m_baseCount != ((IIonSpeciesDetails)other).BaseCount ||
                m_electronCount != ((IIonSpeciesDetails)other).ElectronCount ||
                m_active != other.Active ||
                m_neutralLoss != ((IIonSpeciesDetails)other).NeutralLoss)
                return false;
            if (m_modifierCount != ((IIonSpeciesDetails)other).ModifierCount || m_modifierFormula != Molecule.CompactFormula(((IIonSpeciesDetails)other).ModifierFormula))
                return false;
            return true;
        }

        /// <summary>
        /// Determines value based equality between SpeciesDefinition objects. See this.Equals(ISpeciesDefinition other)
        /// </summary>
        /// <param name="other">The other object to compare.</param>
        public override bool Equals(object other)
        {
            // Holds this instance's monitor during the comparison; the other instance is not
            // locked.
            lock (this)
            {
                return (this as ISpeciesDefinition).Equals(other as ISpeciesDefinition);
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Every rule is checked and none ends early; e.g. "2M+2H" fails because a modifier count
        /// above 1 in magnitude is allowed only with base count 1, while "2M+H" and "M+2H" pass
        /// that rule.
        /// </summary>
        bool ISpeciesDefinition.IsValid()
        {
            bool validSpecDef = true;

            // reject some invalid combinations, but don't prevent consistency. This is just a quick check
            // instead of checking again everywhere
            if (m_baseCount <= 0)
            {
                // this is an error because it breaks the consistency.
                validSpecDef = false;
            }
            if (m_modifierCount != 0 && m_modifierFormula == string.Empty)
            {
                // this is an error because it breaks the consistency.
                validSpecDef = false;
            }
            if (m_modifierCount == 0 && m_modifierFormula != string.Empty)
            {
                // this is an error because it breaks the consistency.
                validSpecDef = false;
            }
            if (Math.Abs(m_modifierCount) > 1 && m_baseCount > 1)
            {
                // this is an error because it breaks the consistency but this one needs special handling because we do allow multiples of 1 base count.
                validSpecDef = false;
            }
            if (m_modifierCount != 0 && Molecule.Parse(m_modifierFormula) == null)
            {
                // this is an error because it breaks the consistency.
                validSpecDef = false;
            }
            if (m_neutralLoss != string.Empty && Molecule.Parse(m_neutralLoss) == null)
            {
                // this is an error because it breaks the consistency.
                validSpecDef = false;
            }
            // Parentheses left in the formula, as ParseModifier keeps for forms like "(-H+H2)",
            // make the species invalid.
            if (m_modifierCount != 0 && !string.IsNullOrEmpty(m_modifierFormula))
            {
                int lParenIdx = m_modifierFormula.IndexOf('(');
                int rParenIdx = m_modifierFormula.IndexOf(')');

                if (lParenIdx >= 0 || rParenIdx >= 0)
                {
                    // this is an optional error for fussy formatting.
                    validSpecDef = false;
                }
            }
            return validSpecDef;
        }

        /// <summary>
        /// Builds the ion's elemental formula from baseFormula: the molecule is scaled by the base
        /// count, the modifier added modifierCount times (removed when negative) and the neutral
        /// loss removed once; electrons do not enter the formula.
        /// </summary>
        string ISpeciesDefinition.MolecularFormula(string baseFormula)
        {
            string retVal = baseFormula;

            Molecule score = Molecule.Parse(baseFormula);
            if (m_baseCount > 1)
            {
                // Add one copy of the molecule for each extra base unit.
                Molecule nmore = score.Clone();
                score.Add(nmore, m_baseCount - 1);
            }

            if (m_modifierCount > 0)
            {
                Molecule expansion = Molecule.Parse(m_modifierFormula);
                // A failure while adding a positive modifier, or while removing the loss below, is
                // ignored and the formula is returned without that part; a failure with a negative
                // modifier is rethrown.
                try { score.Add(expansion, m_modifierCount); }
                catch { }
            }
            else if (m_modifierCount < 0)
            {
                Molecule copy = Molecule.Parse(m_modifierFormula);
                try { score.Add(copy, m_modifierCount); }  // ok to add with negative value
                catch { throw; }
            }

            if (m_neutralLoss != string.Empty)
            {
                Molecule copy = Molecule.Parse(m_neutralLoss);
                try { score.Add(copy, -1); }
                catch { }
            }

            retVal = score.Formula;

            return retVal;
        }

        SpeciesType ISpeciesDefinition.SpeciesType
        {
            get { return GetSpeciesType(); }
        }

        /// <summary>
        /// Utility function to handle a formula made of '+'-separated parts, e.g. "H+H",
        /// by combining the parts into a single molecule and returning its Hill formula.
        /// </summary>
        /// <param name="formula"></param>
        /// <returns></returns>
        private string SafeModifierFormula(string formula)
        {
            // Only '+' separates groups: for "H+Na" the parts are parsed, summed and returned as
            // one Hill formula, a part that does not parse is left out, and a formula without '+'
            // is returned as is.
            char[] splitChars = { '+' };
            string[] fParts = formula.Split(splitChars);
            if (fParts.Length <= 1)
            {
                return formula;
            }

            Molecule mSub = new Molecule();
            for (int i = 0; i < fParts.Length; i++)
            {
                Molecule sub = Molecule.Parse(fParts[i]);
                if (sub != null)
                {
                    mSub.Add(sub, 1);
                }
            }

            return mSub.HillFormula;
        }

        //
        // Mass calculation function.
        //
        // Solves m/z = (n*M + k*mod - Q*e)/|Q| for the neutral molecule mass M,
        // given the species coefficients and 'ionMz'.
        double ISpeciesDefinition.NeutralMassOfM(double ionMz)
        {
            // With the charge Q = -m_electronCount: for "M+H+" Q is 1, the modifier mass is H
            // minus one electron, and M = (m/z·1 − 1·(H − e))/1. For "2M+H+" the same numerator is
            // divided by 2; for "M+2H+2" M = 2·m/z − 2·(H − e).
            long modifierCount = m_modifierCount;
            long electronCount = -m_electronCount;
            double electronMass = Biochemistry.Constants.ElectronMass;
            double modifierMass = 0;
            // A species without modifier is computed as a gain or loss of electrons, with modifier
            // mass e and count -Q, so for "M*+" (Q = 1) M = m/z + e.
            if (m_modifierFormula == string.Empty && electronCount != 0)
            {
                // no modifier -> calculate as a radical
                modifierMass = electronMass;
                modifierCount = -electronCount;
            }
            else
            {
                double modifierComponent = MSCalculator.CalculateLowestIsotopeMass(SafeModifierFormula(m_modifierFormula));
                // For a negative ion with a hydrogen modifier, as in "M-H-" (Q = -1, count -1),
                // the modifier mass is H − e, giving M = m/z + (H − e).
                if (electronCount < 0 && (m_modifierFormula == "H" || m_modifierFormula == "-H"))
                {
                    modifierMass = modifierComponent - electronMass;
                }
                else if (electronCount != 0)
                {
                    // either cations or anions
                    double sign = electronCount / Math.Abs(electronCount);
                    // Long division of Q by |Q| gives exactly 1 or -1, so a cation's modifier mass
                    // loses one electron mass and an anion's gains one, e.g. "M+Cl-" gives M = m/z
                    // − (Cl + e).
                    modifierMass = modifierComponent - sign * electronMass;
                }
            }

            double neutralLoss = 0.0;
            if (m_neutralLoss != string.Empty)
            {
                neutralLoss = MSCalculator.CalculateLowestIsotopeMass(m_neutralLoss);
            }

            // The neutral loss mass is added back to m/z first; for a neutral species (Q = 0) this
            // sum is returned as is, with no modifier mass subtracted and no division by the base
            // count.
            double m = ionMz + neutralLoss;
            if (electronCount != 0)
            {
                m *= Math.Abs(electronCount);
                m -= modifierCount * modifierMass;
                m /= m_baseCount;
            }
            return m;
        }

        /// <summary>
        /// Each detail setter raises the changed flag so the shorthand is rebuilt on its next read.
        /// </summary>
        int IIonSpeciesDetails.BaseCount
        {
            get { return m_baseCount; }

            set { m_baseCount = value; m_hasChanged = true; }
        }
        int IIonSpeciesDetails.ElectronCount
        {
            get { return m_electronCount; }

            set { m_electronCount = value; m_hasChanged = true; }
        }
        int IIonSpeciesDetails.ModifierCount
        {
            get { return m_modifierCount; }

            set { m_modifierCount = value; m_hasChanged = true; }
        }
        string IIonSpeciesDetails.ModifierFormula
        {
            get
            {
                if (m_modifierFormula == null) { return string.Empty; }
                return m_modifierFormula;
            }

            // Applies the same compaction and special-name clearing as the constructors; null
            // becomes an empty string.
            set
            {
                if (value == null)
                {
                    m_modifierFormula = string.Empty;
                }
                else
                {
                    m_modifierFormula = Molecule.CompactFormula(value);
                    CheckSpecialModifiers();
                }
                m_hasChanged = true;
            }
        }
        /// <summary>
        /// Rebuilt lazily: ShorthandFormula.Create runs only when the changed flag is set and
        /// checking is not suspended; otherwise the cached text is returned, which can lag behind
        /// changes made while suspended.
        /// </summary>
        string IIonSpeciesDetails.ShorthandSpeciesFormula
        {
            get
            {
                if (((IConsistency)this).HasChanged)
                {
                    ((IConsistency)this).MakeConsistent();
                }
                return m_speciesFormula;
            }
        }

        string IIonSpeciesDetails.NeutralLoss
        {
            get { return m_neutralLoss; }
            // Stored as given, without the compaction or null replacement that ModifierFormula
            // applies.
            set { m_neutralLoss = value; m_hasChanged = true; }
        }

        #region ICloneable Members
        object System.ICloneable.Clone()
        {
            return MakeClone();
        }

        /// <summary>
        /// Goes through the ISpeciesDefinition copy constructor, so Active is kept and the clone
        /// starts with its shorthand marked for rebuild.
        /// </summary>
        private SpeciesDefinition MakeClone()
        {
            SpeciesDefinition rSpecies = new SpeciesDefinition(this as ISpeciesDefinition);
            return (SpeciesDefinition)rSpecies;
        }
        #endregion

        #region IConsistency Members

        /// <summary>
        /// While true, HasChanged reports false, so ShorthandSpeciesFormula keeps returning the
        /// cached text; the deserializing constructor resets it to false.
        /// </summary>
        bool IConsistency.CheckingSuspended
        {
            get { return m_checkingSuspended; }
            set { m_checkingSuspended = value; }
        }
        bool IConsistency.HasChanged
        {
            get
            {
                if (m_checkingSuspended) { return false; }
                return m_hasChanged;
            }
        }
        /// <summary>
        /// Regenerates the cached shorthand from the current details and clears the changed flag.
        /// </summary>
        void IConsistency.MakeConsistent()
        {
            m_speciesFormula = ShorthandFormula.Create((IIonSpeciesDetails)this);
            m_hasChanged = false;
        }

        #endregion

        /// <summary>
        /// Returns the (verbatim) shorthand representation of this species.
        /// </summary>
        public override string ToString()
        {
            // The text is generated from the stored details, so it need not match the string that
            // was given to Parse.
            IIonSpeciesDetails fl_this = this as IIonSpeciesDetails;
            return fl_this.ShorthandSpeciesFormula;
        }

        /// <summary>
        /// Number of molecule units, the n in nM; 1 unless a multiple precedes 'M'.
        /// </summary>
        int m_baseCount;
        /// <summary>
        /// Negative of the charge: -1 for a singly charged cation, 1 for a singly charged anion, 0
        /// when neutral.
        /// </summary>
        int m_electronCount;
        bool m_active;
        /// <summary>
        /// Cached shorthand text, current only while m_hasChanged is false.
        /// </summary>
        string m_speciesFormula;
        /// <summary>
        /// Signed number of modifier groups, negative for removal; IsValid requires it to be 0
        /// exactly when the formula is empty.
        /// </summary>
        int m_modifierCount;
        string m_modifierFormula;
        string m_neutralLoss;
        /// <summary>
        /// Raised by every constructor and detail setter; cleared only by MakeConsistent.
        /// </summary>
        bool m_hasChanged;
        bool m_checkingSuspended;
    }
}
