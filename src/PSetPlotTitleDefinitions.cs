/*
 * Groups three child parameter sets, holding title definitions for MS chromatogram, MS spectrum
 * and other chromatogram plots, with a boolean switch that turns plot titles on or off. The
 * constructor stores each child under its public key and then adds the switch. The properties read
 * children back by key and accept a replacement only if it is of the matching concrete type and
 * validates. The switch is created on demand whenever EnablePlotTitles is read or written, so a
 * set that lacks it still works.
 */
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Parameter Set to store the plot title definitions.
    /// </summary>
    [Serializable]
    public class PSetPlotTitleDefinitions : ParameterSet, IPSetPlotTitleDefinitions
    {
        // Key for Parameters
        public static readonly string KeyEnablePlotTitles = "EnablePlotTitles";
        /// <summary>
        /// Keys under which the child parameter sets are stored and read back by the matching
        /// properties.
        /// </summary>
        public static readonly string KeyMSChromPlotDef = "MSChromPlotTitleDef";
        public static readonly string KeyMSSpectrumPlotDef = "MSSpectrumPlotTitleDef";
        public static readonly string KeyOtherChromPlotDef = "OtherChromPlotTitleDef";

        int m_version = 000;

        ///<summary>
        ///Constructor
        ///</summary>
        public PSetPlotTitleDefinitions() : base()
        {
            PSetMSChromPlotTitleDef msChromPlotDef = new PSetMSChromPlotTitleDef();
            SetParameter(KeyMSChromPlotDef, msChromPlotDef);

            PSetMSSpectrumPlotTitleDef msSpectrumPlotDef = new PSetMSSpectrumPlotTitleDef();
            SetParameter(KeyMSSpectrumPlotDef, msSpectrumPlotDef);

            PSetOtherChromPlotTitleDef otherChromPlotDef = new PSetOtherChromPlotTitleDef();
            SetParameter(KeyOtherChromPlotDef, otherChromPlotDef);

            // The switch is added after the three children, and
            // InitializeForAppFeatureConfiguration runs last, once all parameters exist.
            this.AddEnablePlotTitleParameter();

            InitializeForAppFeatureConfiguration();
        }

        ///<summary>
        /// Copy constructor
        ///</summary>
        /// <param name="source">source PSetPlotTitleDefinitions</param>
        public PSetPlotTitleDefinitions(IPSetPlotTitleDefinitions source)
            : base(source)
        {
        }

        // Overrides Parameter.MakeClone();
        protected override IParameter MakeClone()
        {
            return new PSetPlotTitleDefinitions(this);
        }

        // Overrides Parameter.Validate();
        public override bool Validate()
        {
            // Adds no checks beyond the base validation, which runs while holding the lock on this
            // set.
            lock (this)
            {
                bool isValid = base.Validate();

                return isValid;
            }
        }

        ///<summary>
        /// Creates and returns a clone of the parameter set
        ///</summary>
        public IPSetPlotTitleDefinitions Clone()
        {
            return this.MakeClone() as IPSetPlotTitleDefinitions;
        }

        ///<summary>
        /// Returns whether this parameter set is equal to another parameter set
        ///</summary>
        public bool Equals(IPSetPlotTitleDefinitions other)
        {
            // Delegates to the IParameterSet overload of Equals.
            return this.Equals(other as IParameterSet);
        }

        ///<summary>
        /// Gets or sets whether plot titles are enabled
        ///</summary>
        public bool EnablePlotTitles
        {
            // Both accessors first make sure the switch exists. Reading a set that has no switch
            // yet creates it with the value true and returns true.
            get
            {
                this.AddEnablePlotTitleParameter();
                BoolParameter p = this.GetParameter(KeyEnablePlotTitles) as BoolParameter;
                return p.Value;
            }
            set
            {
                this.AddEnablePlotTitleParameter();
                BoolParameter p = this.GetParameter(KeyEnablePlotTitles) as BoolParameter;
                p.Value = value;
            }
        }

        ///<summary>
        /// Gets or sets the PSet holding MSChrom title definition.
        ///</summary>
        public IPSetPlotTitleDef PSetMSChromPlotTitleDef
        {
            get
            {
                return this[PSetPlotTitleDefinitions.KeyMSChromPlotDef] as IPSetPlotTitleDef;
            }
            // Rejects null, or any implementation other than PSetMSChromPlotTitleDef, with
            // InvalidCastException, and a child that fails Validate with ArgumentException. Only
            // after both checks pass is the stored child replaced.
            set
            {
                // Data validation and setting
                PSetMSChromPlotTitleDef pSet = value as PSetMSChromPlotTitleDef;
                if (pSet == null)
                {
                    throw new InvalidCastException("Wrong type of Pset for ms chromatogram plot title definition.");
                }
                if (pSet.Validate() == false)
                {
                    throw new ArgumentException("Invalid PSet for setting MSChrom plot title.");
                }
                SetParameter(PSetPlotTitleDefinitions.KeyMSChromPlotDef, value);
            }
        }

        ///<summary>
        /// Gets or sets the PSet holding MSSpectrum title definition.
        ///</summary>
        public IPSetPlotTitleDef PSetMSSpectrumPlotTitleDef
        {
            get
            {
                return this[PSetPlotTitleDefinitions.KeyMSSpectrumPlotDef] as IPSetPlotTitleDef;
            }
            // Same checks as the MS chromatogram setter, but requires a
            // PSetMSSpectrumPlotTitleDef.
            set
            {
                // Data validation and setting
                PSetMSSpectrumPlotTitleDef pSet = value as PSetMSSpectrumPlotTitleDef;
                if (pSet == null)
                {
                    throw new InvalidCastException("Wrong type of Pset for ms spectrum plot title definition.");
                }
                if (pSet.Validate() == false)
                {
                    throw new ArgumentException("Invalid PSet for setting MSSpectrum plot title.");
                }
                SetParameter(PSetPlotTitleDefinitions.KeyMSSpectrumPlotDef, value);
            }
        }

        ///<summary>
        /// Gets or sets the PSet holding Other Chromatogram type title definition.
        ///</summary>
        public IPSetPlotTitleDef PSetOtherChromPlotTitleDef
        {
            get
            {
                return this[PSetPlotTitleDefinitions.KeyOtherChromPlotDef] as IPSetPlotTitleDef;
            }
            // Same checks as the other setters, but requires a PSetOtherChromPlotTitleDef.
            set
            {
                // Data validation and setting
                PSetOtherChromPlotTitleDef pSet = value as PSetOtherChromPlotTitleDef;
                if (pSet == null)
                {
                    throw new InvalidCastException("Wrong type of Pset for non-ms chromatogram plot title definition.");
                }
                if (pSet.Validate() == false)
                {
                    throw new ArgumentException("Invalid PSet for setting non-ms chromatogram plot title.");
                }
                SetParameter(PSetPlotTitleDefinitions.KeyOtherChromPlotDef, value);
            }
        }

        /// <summary>
        /// Does nothing when the switch is already present. Otherwise it adds a BoolParameter and
        /// configures the instance read back from the set: default and value true, the resource
        /// display name, and reportable.
        /// </summary>
        private void AddEnablePlotTitleParameter()
        {
            // Status Check
            if (this.ContainsKey(PSetPlotTitleDefinitions.KeyEnablePlotTitles) == true)
            {
                return;
            }
            BoolParameter p = new BoolParameter();
            SetParameter(PSetPlotTitleDefinitions.KeyEnablePlotTitles, p);
            BoolParameter defP = this.GetParameter(KeyEnablePlotTitles) as BoolParameter;
            defP.DefaultValue = true;
            defP.Value = true;
            defP.DisplayName = Resources.PSetPlotTitleDefinitions_DisplayPlotTitles;
            defP.IsReportable = true;
        }
    }
}
