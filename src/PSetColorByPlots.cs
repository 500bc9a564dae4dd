/*
 * Holds three plot display settings as keyed entries of a ParameterSet: an ItemType choice, a
 * chromatogram/spectrum type string and a line definition. The default constructor creates all
 * three with their defaults through private Create helpers. The VGetParameter override calls the
 * same helpers whenever one of these keys is looked up. An absent entry is created, a present one
 * has its default reapplied, and then the base lookup runs. The typed properties read and write
 * the entries through the indexer.
 */
#region Using directives

using System;

#endregion Using directives

namespace Agilent.MassSpectrometry.DataAnalysis
{
    #region PSetColorByPlots
    public class PSetColorByPlots : ParameterSet, IPSetColorByPlots
    {

        #region Fields

        private readonly int m_version = 0;

        // key constants
        public static readonly string KeyPlotItemType = "PlotItemType";
        public static readonly string KeyChromSpecType = "ChromSpecType";
        public static readonly string KeyPlotLineDefinition = "PlotLineDefinition";

        #endregion Fields

        #region Ctors

        /// <summary>
        /// Passes null to each helper, which takes the path that creates and stores a new entry.
        /// </summary>
        public PSetColorByPlots()
        {
            this.CreatePlotItemType(null);
            this.CreateChromSpecType(null);
            this.CreatePlotLineDefinition(null);
        }

        public PSetColorByPlots(PSetColorByPlots source)
            : base(source)
        {
        }

        #endregion Ctors

        #region Methods
        /// <summary>
        /// Given null, creates the entry, stores it, fetches back the stored instance, limits its
        /// choices to ChromatogramSpectrum and RegressionPlot and sets the value. Given an existing
        /// entry, it only resets DefaultValue and leaves the current value and choices alone.
        /// </summary>
        private void CreatePlotItemType(EnumParameter<ItemType> plotItemType)
        {
            if (plotItemType == null)
            {
                plotItemType = new EnumParameter<ItemType>();
                base.SetParameter(KeyPlotItemType, plotItemType);
                plotItemType = base.GetParameter(KeyPlotItemType) as EnumParameter<ItemType>;
                plotItemType.ValueChoices = new ItemType[] { ItemType.ChromatogramSpectrum, ItemType.RegressionPlot };
                plotItemType.Value = ItemType.ChromatogramSpectrum;
            }
            plotItemType.DefaultValue = ItemType.ChromatogramSpectrum;
        }

        /// <summary>
        /// Follows the same pattern for the string entry. A new entry starts empty, and
        /// DefaultValue becomes the empty string on both paths.
        /// </summary>
        private void CreateChromSpecType(StringParameter chromspectype)
        {
            if (chromspectype == null)
            {
                chromspectype = new StringParameter();
                base.SetParameter(KeyChromSpecType, chromspectype);
                chromspectype = base.GetParameter(KeyChromSpecType) as StringParameter;
                chromspectype.Value = String.Empty;
            }
            chromspectype.DefaultValue = String.Empty;
        }

        /// <summary>
        /// Unlike the other two helpers, this one sets no DefaultValue. For an existing entry it
        /// does nothing, and a new entry starts as a black solid line with 1 as its third argument.
        /// </summary>
        private void CreatePlotLineDefinition(LineDefinitionParameter lineDef)
        {
            if (lineDef == null)
            {
                lineDef = new LineDefinitionParameter();
                base.SetParameter(KeyPlotLineDefinition, lineDef);
                lineDef = base.GetParameter(KeyPlotLineDefinition) as LineDefinitionParameter;
                lineDef.Value = new LineDefinition(System.Drawing.Color.Black, LinePattern.Solid, 1);
            }
        }

        protected override IParameter MakeClone()
        {
            return new PSetColorByPlots(this);
        }

        public override bool Validate()
        {
            lock (this)
            {
                bool retVal = base.Validate();
                base.IsValid = retVal;
                return retVal;
            }
        }

        /// <summary>
        /// Runs the matching helper before the base lookup whenever one of the three known keys is
        /// requested. A set lacking the key gets the entry created with defaults, and a present
        /// entry has its default reapplied. Any other key goes straight to the base. Example:
        /// looking up KeyChromSpecType on a set without it stores a new empty StringParameter, then
        /// the base call runs.
        /// </summary>
        protected override IParameter VGetParameter(string key)
        {
            if (key == PSetColorByPlots.KeyPlotItemType)
            {
                if (!this.ContainsKey(key))
                {
                    this.CreatePlotItemType(null);
                }
                else
                {
                    EnumParameter<ItemType> plotItemType = base.GetParameter(key) as EnumParameter<ItemType>;
                    this.CreatePlotItemType(plotItemType);
                }
            }
            else if (key == PSetColorByPlots.KeyChromSpecType)
            {
                if (!this.ContainsKey(key))
                {
                    this.CreateChromSpecType(null);
                }
                else
                {
                    StringParameter chromspectype = base.GetParameter(key) as StringParameter;
                    this.CreateChromSpecType(chromspectype);
                }
            }
            else if (key == PSetColorByPlots.KeyPlotLineDefinition)
            {
                if (!this.ContainsKey(key))
                {
                    this.CreatePlotLineDefinition(null);
                }
                else
                {
                    LineDefinitionParameter lineDef = base.GetParameter(key) as LineDefinitionParameter;
                    this.CreatePlotLineDefinition(lineDef);
                }
            }

            return base.VGetParameter(key);
        }

        #endregion Methods

        #region IPSetColorByPlots Members

        /// <summary>
        /// Builds the copy through MakeClone and the copy constructor, and returns it through the
        /// interface.
        /// </summary>
        public IPSetColorByPlots Clone()
        {
            return MakeClone() as IPSetColorByPlots;
        }

        public bool Equals(IPSetColorByPlots other)
        {
            return base.Equals(other);
        }

        /// <summary>
        /// Each property goes through the indexer and an as-cast to the interface type. A key
        /// holding another parameter type makes the cast null, and the access then throws
        /// NullReferenceException.
        /// </summary>
        public ItemType PlotItemType
        {
            get
            {
                IEnumParameter<ItemType> plotItemType = this[KeyPlotItemType] as IEnumParameter<ItemType>;
                return plotItemType.Value;
            }
            set
            {
                IEnumParameter<ItemType> plotItemType = this[KeyPlotItemType] as IEnumParameter<ItemType>;
                plotItemType.Value = value;
            }
        }

        public string ChromSpecType
        {
            get
            {
                IStringParameter chromspectype = this[KeyChromSpecType] as IStringParameter;
                return chromspectype.Value;
            }
            set
            {
                IStringParameter chromspectype = this[KeyChromSpecType] as IStringParameter;
                chromspectype.Value = value;
            }
        }

        /// <summary>
        /// Setting a value replaces the stored line definition. The black solid default is applied
        /// only when the entry is first created.
        /// </summary>
        public ILineDefinition PlotLineDefinition
        {
            get
            {
                ILineDefinitionParameter plotLineDef = this[KeyPlotLineDefinition] as ILineDefinitionParameter;
                return plotLineDef.Value;
            }
            set
            {
                ILineDefinitionParameter plotLineDef = this[KeyPlotLineDefinition] as ILineDefinitionParameter;
                plotLineDef.Value = value;
            }
        }

        #endregion IPSetColorByPlots Members
    }
    #endregion PSetColorByPlots
}
