namespace Agilent.MassSpectrometry.DataAnalysis
{
    using System;
    using System.Drawing;

    /// <summary>
    /// Line definitions for MS/MS spectra.
    /// </summary>
    public class PSetMsMsFragmentLineDefinitions : PSetLineDefinitions, ICloneable
    {
        private readonly int m_version;

        #region Overrides of PSetLineDefinitions

        /// <summary>
        /// Replaces this object's list of line definitions with the default list.
        /// </summary>
        protected override void VSetDefaultLineDefinitionList()
        {
            // The list is cleared first so repeated calls replace the defaults rather than adding
            // to them.
            ClearList();

            ILineDefinition lineDef;

            // Six solid lines, each 1.0 wide, in this fixed order; the position in the list sets
            // which colour a line receives.
            lineDef = new LineDefinition(Color.Green, LinePattern.Solid, 1.0);
            this.Append(lineDef);

            lineDef = new LineDefinition(Color.MediumBlue, LinePattern.Solid, 1.0);
            this.Append(lineDef);

            lineDef = new LineDefinition(Color.Purple, LinePattern.Solid, 1.0);
            this.Append(lineDef);

            lineDef = new LineDefinition(Color.Brown, LinePattern.Solid, 1.0);
            this.Append(lineDef);

            lineDef = new LineDefinition(Color.DodgerBlue, LinePattern.Solid, 1.0);
            this.Append(lineDef);

            lineDef = new LineDefinition(Color.Red, LinePattern.Solid, 1.0);
            this.Append(lineDef);
        }

        #endregion

        /// <summary>
        /// Default constructor.  Initializes base with the default list. 
        /// </summary>
        public PSetMsMsFragmentLineDefinitions()
        {
        }

        /// <summary>
        /// Constructs the PSetMsMsFragmentLineDefinitions object by cloning one.
        /// </summary>
        /// <param name="source">Source for PSetMsMsFragmentLineDefinitions.</param>
        public PSetMsMsFragmentLineDefinitions(PSetMsMsFragmentLineDefinitions source)
            : base(source)
        {
        }

        #region ICollectionElement Members

        /// <summary>
        /// Gets a deep memberwise clone.
        /// </summary>
        /// <returns>Returns the clone of this object.</returns>
        protected override IParameter MakeClone()
        {
            // Copying goes through the copy constructor, so the copy is made by the base copy
            // rather than rebuilt from the defaults.
            return new PSetMsMsFragmentLineDefinitions(this);
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Gets a deep memberwise clone.
        /// </summary>
        /// <returns>Returns the clone of this object.</returns>
        object ICloneable.Clone()
        {
            // Same copy path as MakeClone, so both clone routes give an equal result.
            return new PSetMsMsFragmentLineDefinitions(this);
        }
        #endregion
    }
}
