// Stands in for the element table of the outside chemistry calculator: isotope masses (u) and
// natural abundances and usual valences of the elements the formulas, species and element limits
// name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Element symbols with their isotopes. "D" and labels such as "[13C]" name one isotope.
    /// </summary>
    internal static class ElementTable
    {
        /// <summary>
        /// One element or isotope label: its isotopes, lightest first.
        /// </summary>
        internal sealed class Entry
        {
            public string Symbol;
            public string BaseSymbol;
            public int[] MassNumbers;
            public double[] Masses;
            public double[] Abundances;
            public int Valence;

            /// <summary>Mass of the lightest isotope.</summary>
            public double LowestMass { get { return Masses[0]; } }

            /// <summary>Mass of the most abundant isotope.</summary>
            public double MonoisotopicMass
            {
                get
                {
                    int best = 0;
                    for (int i = 1; i < Abundances.Length; i++)
                    {
                        if (Abundances[i] > Abundances[best]) { best = i; }
                    }
                    return Masses[best];
                }
            }
        }

        private static readonly Dictionary<string, Entry> s_elements = new Dictionary<string, Entry>();

        static ElementTable()
        {
            Add("H", new int[] { 1, 2 }, new double[] { 1.00782503207, 2.0141017778 }, new double[] { 0.999885, 0.000115 });
            Add("Li", new int[] { 6, 7 }, new double[] { 6.015122795, 7.01600455 }, new double[] { 0.0759, 0.9241 });
            Add("B", new int[] { 10, 11 }, new double[] { 10.0129370, 11.0093054 }, new double[] { 0.199, 0.801 });
            Add("C", new int[] { 12, 13 }, new double[] { 12.0, 13.0033548378 }, new double[] { 0.9893, 0.0107 });
            Add("N", new int[] { 14, 15 }, new double[] { 14.0030740048, 15.0001088982 }, new double[] { 0.99636, 0.00364 });
            Add("O", new int[] { 16, 17, 18 }, new double[] { 15.99491461956, 16.99913170, 17.9991610 }, new double[] { 0.99757, 0.00038, 0.00205 });
            Add("F", new int[] { 19 }, new double[] { 18.99840322 }, new double[] { 1.0 });
            Add("Na", new int[] { 23 }, new double[] { 22.9897692809 }, new double[] { 1.0 });
            Add("Mg", new int[] { 24, 25, 26 }, new double[] { 23.985041700, 24.98583692, 25.982592929 }, new double[] { 0.7899, 0.1000, 0.1101 });
            Add("Al", new int[] { 27 }, new double[] { 26.98153863 }, new double[] { 1.0 });
            Add("Si", new int[] { 28, 29, 30 }, new double[] { 27.9769265325, 28.976494700, 29.97377017 }, new double[] { 0.92223, 0.04685, 0.03092 });
            Add("P", new int[] { 31 }, new double[] { 30.97376163 }, new double[] { 1.0 });
            Add("S", new int[] { 32, 33, 34, 36 }, new double[] { 31.97207100, 32.97145876, 33.96786690, 35.96708076 }, new double[] { 0.9499, 0.0075, 0.0425, 0.0001 });
            Add("Cl", new int[] { 35, 37 }, new double[] { 34.96885268, 36.96590259 }, new double[] { 0.7576, 0.2424 });
            Add("K", new int[] { 39, 40, 41 }, new double[] { 38.96370668, 39.96399848, 40.96182576 }, new double[] { 0.932581, 0.000117, 0.067302 });
            Add("Ca", new int[] { 40, 42, 43, 44, 46, 48 }, new double[] { 39.96259098, 41.95861801, 42.9587666, 43.9554818, 45.9536926, 47.952534 }, new double[] { 0.96941, 0.00647, 0.00135, 0.02086, 0.00004, 0.00187 });
            Add("Fe", new int[] { 54, 56, 57, 58 }, new double[] { 53.9396105, 55.9349375, 56.9353940, 57.9332756 }, new double[] { 0.05845, 0.91754, 0.02119, 0.00282 });
            Add("Cu", new int[] { 63, 65 }, new double[] { 62.9295975, 64.9277895 }, new double[] { 0.6915, 0.3085 });
            Add("Zn", new int[] { 64, 66, 67, 68, 70 }, new double[] { 63.9291422, 65.9260334, 66.9271273, 67.9248442, 69.9253193 }, new double[] { 0.48268, 0.27975, 0.04102, 0.19024, 0.00631 });
            Add("As", new int[] { 75 }, new double[] { 74.9215965 }, new double[] { 1.0 });
            Add("Se", new int[] { 74, 76, 77, 78, 80, 82 }, new double[] { 73.9224764, 75.9192136, 76.9199140, 77.9173091, 79.9165213, 81.9166994 }, new double[] { 0.0089, 0.0937, 0.0763, 0.2377, 0.4961, 0.0873 });
            Add("Br", new int[] { 79, 81 }, new double[] { 78.9183371, 80.9162906 }, new double[] { 0.5069, 0.4931 });
            Add("I", new int[] { 127 }, new double[] { 126.904473 }, new double[] { 1.0 });

            Entry deuterium = Label("[2H]");
            s_elements["D"] = new Entry { Symbol = "D", BaseSymbol = "H", MassNumbers = deuterium.MassNumbers, Masses = deuterium.Masses, Abundances = deuterium.Abundances, Valence = 1 };
        }

        private static void Add(string symbol, int[] massNumbers, double[] masses, double[] abundances)
        {
            int valence = 2;
            if ("H Li F Na Cl K Br I".Split(' ').Contains(symbol)) { valence = 1; }
            else if ("B N Al P As".Split(' ').Contains(symbol)) { valence = 3; }
            else if (symbol == "C" || symbol == "Si") { valence = 4; }
            s_elements[symbol] = new Entry { Symbol = symbol, BaseSymbol = symbol, MassNumbers = massNumbers, Masses = masses, Abundances = abundances, Valence = valence };
        }

        /// <summary>
        /// The entry of a symbol such as "C", "D" or "[13C]", or null when it is not known.
        /// </summary>
        public static Entry Find(string symbol)
        {
            if (string.IsNullOrEmpty(symbol)) { return null; }
            Entry entry;
            lock (s_elements)
            {
                if (s_elements.TryGetValue(symbol, out entry)) { return entry; }
                entry = Label(symbol);
                if (entry != null) { s_elements[symbol] = entry; }
            }
            return entry;
        }

        /// <summary>
        /// Builds the single-isotope entry of a label "[nX]" from the isotope n of element X.
        /// </summary>
        private static Entry Label(string symbol)
        {
            if (symbol.Length < 4 || symbol[0] != '[' || symbol[symbol.Length - 1] != ']') { return null; }
            int i = 1;
            while (i < symbol.Length && char.IsDigit(symbol[i])) { i++; }
            if (i == 1) { return null; }
            int massNumber = int.Parse(symbol.Substring(1, i - 1), System.Globalization.CultureInfo.InvariantCulture);
            Entry element;
            if (!s_elements.TryGetValue(symbol.Substring(i, symbol.Length - 1 - i), out element) || element.Symbol != element.BaseSymbol) { return null; }
            int index = Array.IndexOf(element.MassNumbers, massNumber);
            if (index < 0) { return null; }
            return new Entry { Symbol = symbol, BaseSymbol = element.Symbol, MassNumbers = new int[] { massNumber }, Masses = new double[] { element.Masses[index] }, Abundances = new double[] { 1.0 }, Valence = element.Valence };
        }
    }
}
