// Stands in for the species notation writer of the outside chemistry calculator.
using System;
using System.Globalization;
using System.Text;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Writes an ion species in the notation SpeciesDefinition.Parse reads: "M", "M+", "(M+H)+",
    /// "(2M+Na)+", "(M+2H)+2", "(M-H)-[-H2O]".
    /// </summary>
    public static class ShorthandFormula
    {
        /// <summary>
        /// The shorthand text of the species.
        /// </summary>
        public static string Create(IIonSpeciesDetails species)
        {
            StringBuilder sb = new StringBuilder();
            if (species.BaseCount != 1) { sb.Append(species.BaseCount.ToString(CultureInfo.InvariantCulture)); }
            sb.Append('M');
            string modifier = species.ModifierFormula;
            if (species.ModifierCount != 0 && !string.IsNullOrEmpty(modifier))
            {
                sb.Insert(0, '(');
                AppendSigned(sb, species.ModifierCount);
                sb.Append(modifier).Append(')');
            }
            AppendSigned(sb, -species.ElectronCount);
            if (!string.IsNullOrEmpty(species.NeutralLoss))
            {
                sb.Append("[-").Append(species.NeutralLoss).Append(']');
            }
            return sb.ToString();
        }

        /// <summary>
        /// Appends the sign of a nonzero number, then its size when above 1.
        /// </summary>
        private static void AppendSigned(StringBuilder sb, int value)
        {
            if (value == 0) { return; }
            sb.Append(value > 0 ? '+' : '-');
            if (Math.Abs(value) > 1) { sb.Append(Math.Abs(value).ToString(CultureInfo.InvariantCulture)); }
        }
    }
}
