using System;
using System.Drawing;
using System.Globalization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// An ordered list of line definitions, held as line definition parameters keyed by their
    /// index ("0", "1", ...). Subclasses supply their own default list.
    /// </summary>
    [Serializable]
    public class PSetLineDefinitions : ParameterSet, IPSetLineDefinitions
    {
        /// <summary>The colors of the default list, in order.</summary>
        private static readonly Color[] s_defaultColors =
        {
            Color.Blue, Color.Red, Color.Green, Color.Magenta, Color.DarkCyan, Color.Black
        };

        /// <summary>
        /// Creates the set with the default list.
        /// </summary>
        public PSetLineDefinitions()
        {
            VSetDefaultLineDefinitionList();
        }

        /// <summary>
        /// Creates the set with the given number of lines, taking the default colors in turn.
        /// </summary>
        public PSetLineDefinitions(int lineCount)
        {
            for (int i = 0; i < lineCount; i++)
            {
                Append(new LineDefinition(s_defaultColors[i % s_defaultColors.Length], LinePattern.Solid, 1.0));
            }
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public PSetLineDefinitions(PSetLineDefinitions source)
            : base(source)
        {
        }

        /// <summary>Number of line definitions.</summary>
        public int ListCount
        {
            get { return Count; }
        }

        /// <summary>The line definition at the index.</summary>
        public ILineDefinition GetLineDefinition(int index)
        {
            return ((ILineDefinitionParameter)GetParameter(index.ToString(CultureInfo.InvariantCulture))).Value;
        }

        /// <summary>Adds a line definition at the end of the list.</summary>
        protected void Append(ILineDefinition lineDefinition)
        {
            AddParameter(ListCount.ToString(CultureInfo.InvariantCulture),
                new LineDefinitionParameter(lineDefinition.Color, lineDefinition.Pattern, lineDefinition.Weight));
        }

        /// <summary>Removes every line definition.</summary>
        protected void ClearList()
        {
            ClearParameters();
        }

        /// <summary>Replaces the list with the default one: solid lines of width 1 in the default colors.</summary>
        protected virtual void VSetDefaultLineDefinitionList()
        {
            ClearList();
            foreach (Color color in s_defaultColors)
            {
                Append(new LineDefinition(color, LinePattern.Solid, 1.0));
            }
        }

        /// <summary>Line definitions read from XML are created here.</summary>
        protected override IParameter NewParameterForID(string internalID)
        {
            return new LineDefinitionParameter();
        }

        /// <summary>Makes a deep copy of the set.</summary>
        protected override IParameter MakeClone()
        {
            return new PSetLineDefinitions(this);
        }

        /// <summary>Makes a deep copy of the set.</summary>
        public new IPSetLineDefinitions Clone()
        {
            return MakeClone() as IPSetLineDefinitions;
        }
    }
}
