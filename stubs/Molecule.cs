// Stands in for the molecule type of the outside chemistry calculator: parses formulas into atom
// counts and gives their formulas and masses from the element table.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Atom counts of a formula such as "C6H12O6", "C5[13C]H12O6" or "(CH3)2CO".
    /// </summary>
    public class Molecule
    {
        private readonly Dictionary<string, int> m_counts = new Dictionary<string, int>();

        /// <summary>
        /// Creates an empty molecule.
        /// </summary>
        public Molecule()
        {
        }

        /// <summary>
        /// Parses a formula without signs; returns null when the text is not a formula.
        /// </summary>
        public static Molecule Parse(string formula)
        {
            if (formula == null) { return null; }
            string text = CompactFormula(formula);
            if (text.Length == 0) { return null; }
            Molecule molecule = new Molecule();
            int idx = 0;
            if (!ParseGroup(text, ref idx, molecule, 1) || idx != text.Length) { return null; }
            return molecule;
        }

        /// <summary>
        /// Parses signed groups such as "+H-H2", "-H" or "(+H-H2)", each group optionally led by a
        /// count ("-2H"); counts may end up negative. An empty text gives an empty molecule, text
        /// that is not a formula gives null.
        /// </summary>
        public static Molecule ParseComplex(string formula)
        {
            string text = CompactFormula(formula);
            if (text.StartsWith("(", StringComparison.Ordinal) && text.EndsWith(")", StringComparison.Ordinal))
            {
                text = text.Substring(1, text.Length - 2);
            }
            Molecule molecule = new Molecule();
            int idx = 0;
            while (idx < text.Length)
            {
                int sign = 1;
                if (text[idx] == '+' || text[idx] == '-')
                {
                    sign = text[idx] == '-' ? -1 : 1;
                    idx++;
                }
                int multiple = ReadNumber(text, ref idx, 1);
                int end = idx;
                while (end < text.Length && text[end] != '+' && text[end] != '-') { end++; }
                Molecule group = Parse(text.Substring(idx, end - idx));
                if (group == null) { return null; }
                foreach (KeyValuePair<string, int> atom in group.m_counts)
                {
                    molecule.AddCount(atom.Key, sign * multiple * atom.Value);
                }
                idx = end;
            }
            return molecule;
        }

        /// <summary>
        /// The formula with all blanks removed.
        /// </summary>
        public static string CompactFormula(string formula)
        {
            if (formula == null) { return string.Empty; }
            StringBuilder sb = new StringBuilder(formula.Length);
            foreach (char c in formula)
            {
                if (!char.IsWhiteSpace(c)) { sb.Append(c); }
            }
            return sb.ToString();
        }

        /// <summary>
        /// The formula in Hill order with a blank between elements ("C6 H12 O6"); text that is not
        /// a formula is returned as given.
        /// </summary>
        public static string SpacedFormula(string formula)
        {
            Molecule molecule = Parse(formula);
            return molecule == null ? formula : molecule.Write(" ");
        }

        /// <summary>
        /// Adds count copies of another molecule; a negative count removes them. Throws, leaving
        /// this molecule unchanged, when an atom count would go negative.
        /// </summary>
        public void Add(Molecule other, int count)
        {
            foreach (KeyValuePair<string, int> atom in other.m_counts)
            {
                if (GetAtomCountOf(atom.Key) + count * atom.Value < 0)
                {
                    UserMessage msg = new UserMessage(UserMessageType.Error, 0, "Molecule", "Negative atom count", atom.Key);
                    throw new MSDAApplicationException(msg);
                }
            }
            foreach (KeyValuePair<string, int> atom in new List<KeyValuePair<string, int>>(other.m_counts))
            {
                AddCount(atom.Key, count * atom.Value);
            }
        }

        /// <summary>
        /// A copy of this molecule.
        /// </summary>
        public Molecule Clone()
        {
            Molecule copy = new Molecule();
            foreach (KeyValuePair<string, int> atom in m_counts)
            {
                copy.m_counts[atom.Key] = atom.Value;
            }
            return copy;
        }

        /// <summary>
        /// The element symbols present, in Hill order.
        /// </summary>
        public string[] Elememts
        {
            get
            {
                List<string> symbols = new List<string>(m_counts.Keys);
                bool hasCarbon = m_counts.ContainsKey("C");
                symbols.Sort((a, b) => CompareSymbols(a, b, hasCarbon));
                return symbols.ToArray();
            }
        }

        /// <summary>
        /// The number of atoms of a symbol; 0 when absent.
        /// </summary>
        public int GetAtomCountOf(string symbol)
        {
            int count;
            return m_counts.TryGetValue(symbol, out count) ? count : 0;
        }

        /// <summary>
        /// Whether every atom count is at most that of the other molecule.
        /// </summary>
        public bool IsSubsetOf(Molecule other)
        {
            foreach (KeyValuePair<string, int> atom in m_counts)
            {
                if (atom.Value > other.GetAtomCountOf(atom.Key)) { return false; }
            }
            return true;
        }

        /// <summary>
        /// The formula in Hill order ("C6H12O6").
        /// </summary>
        public string Formula
        {
            get { return Write(string.Empty); }
        }

        /// <summary>
        /// The formula in Hill order ("C6H12O6").
        /// </summary>
        public string HillFormula
        {
            get { return Write(string.Empty); }
        }

        /// <summary>
        /// Sum of the lightest isotope masses.
        /// </summary>
        public double LowestIsotopeMass
        {
            get
            {
                double mass = 0;
                foreach (KeyValuePair<string, int> atom in m_counts)
                {
                    mass += atom.Value * ElementTable.Find(atom.Key).LowestMass;
                }
                return mass;
            }
        }

        /// <summary>
        /// Sum of the most abundant isotope masses.
        /// </summary>
        public double MonoisotopicMass
        {
            get
            {
                double mass = 0;
                foreach (KeyValuePair<string, int> atom in m_counts)
                {
                    mass += atom.Value * ElementTable.Find(atom.Key).MonoisotopicMass;
                }
                return mass;
            }
        }

        /// <summary>
        /// Atom counts by symbol, for the calculator.
        /// </summary>
        internal IDictionary<string, int> Counts
        {
            get { return m_counts; }
        }

        private void AddCount(string symbol, int count)
        {
            int total = GetAtomCountOf(symbol) + count;
            if (total == 0)
            {
                m_counts.Remove(symbol);
            }
            else
            {
                m_counts[symbol] = total;
            }
        }

        private string Write(string separator)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string symbol in Elememts)
            {
                if (sb.Length > 0) { sb.Append(separator); }
                sb.Append(symbol);
                int count = m_counts[symbol];
                if (count != 1) { sb.Append(count.ToString(CultureInfo.InvariantCulture)); }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Hill order: with carbon, C then H first; the rest by symbol; an isotope label follows
        /// its element.
        /// </summary>
        private static int CompareSymbols(string a, string b, bool hasCarbon)
        {
            string baseA = ElementTable.Find(a).BaseSymbol;
            string baseB = ElementTable.Find(b).BaseSymbol;
            int rank = HillRank(baseA, hasCarbon).CompareTo(HillRank(baseB, hasCarbon));
            if (rank == 0) { rank = string.CompareOrdinal(baseA, baseB); }
            if (rank == 0) { rank = (a == baseA ? 0 : 1).CompareTo(b == baseB ? 0 : 1); }
            if (rank == 0) { rank = string.CompareOrdinal(a, b); }
            return rank;
        }

        private static int HillRank(string symbol, bool hasCarbon)
        {
            if (!hasCarbon) { return 2; }
            if (symbol == "C") { return 0; }
            return symbol == "H" ? 1 : 2;
        }

        /// <summary>
        /// Reads symbols with counts and parenthesized groups up to a ')' or the end.
        /// </summary>
        private static bool ParseGroup(string text, ref int idx, Molecule molecule, int multiple)
        {
            while (idx < text.Length && text[idx] != ')')
            {
                if (text[idx] == '(')
                {
                    idx++;
                    Molecule group = new Molecule();
                    if (!ParseGroup(text, ref idx, group, 1) || idx >= text.Length) { return false; }
                    idx++;
                    int groupCount = ReadNumber(text, ref idx, 1);
                    foreach (KeyValuePair<string, int> atom in group.m_counts)
                    {
                        molecule.AddCount(atom.Key, multiple * groupCount * atom.Value);
                    }
                    continue;
                }
                string symbol = ReadSymbol(text, ref idx);
                if (symbol == null || ElementTable.Find(symbol) == null) { return false; }
                molecule.AddCount(symbol, multiple * ReadNumber(text, ref idx, 1));
            }
            return true;
        }

        private static string ReadSymbol(string text, ref int idx)
        {
            int start = idx;
            if (text[idx] == '[')
            {
                int close = text.IndexOf(']', idx);
                if (close < 0) { return null; }
                idx = close + 1;
                return text.Substring(start, idx - start);
            }
            if (!char.IsUpper(text[idx])) { return null; }
            idx++;
            while (idx < text.Length && char.IsLower(text[idx])) { idx++; }
            return text.Substring(start, idx - start);
        }

        private static int ReadNumber(string text, ref int idx, int defaultValue)
        {
            int start = idx;
            while (idx < text.Length && char.IsDigit(text[idx])) { idx++; }
            if (idx == start) { return defaultValue; }
            return int.Parse(text.Substring(start, idx - start), CultureInfo.InvariantCulture);
        }
    }
}
