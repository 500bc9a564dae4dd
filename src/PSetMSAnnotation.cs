/*
 * Holds the spectrum-annotation display settings as named parameters in a ParameterSet: a
 * line-preference choice, colour and fill flags for the Ms and MsMs selected-ion symbols, and
 * three structure settings. The constructor registers each parameter under its static key string
 * with a starting value and default. The typed properties then read or write those parameters
 * through the set's indexer. The three structure parameters are built by helper methods shared by
 * the constructor and VGetParameter, so a set that lacks one gets it recreated with its default
 * when that key is requested. Clone goes through MakeClone to the copy constructor, and Equals and
 * Validate defer to the base set.
 */
using System.Diagnostics.CodeAnalysis;
using System;

using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    ///<summary>
    ///This class holds the collection of parameters related to the display of spectrum annotations.
    ///</summary>
    [ Serializable() ]
    public class PSetMSAnnotation: ParameterSet, IPSetMSAnnotation
    {
        readonly int m_version;

        ///<summary>
        ///Constructor
        ///</summary>
        public PSetMSAnnotation() : base()
        {
            // Line preference: the value is restricted to the three listed choices, and both the
            // current value and the default start as Alternating; its display name comes from the
            // resources.
            EnumParameter<LinePreference> x = new EnumParameter<LinePreference>();
            this.SetParameter(KeyLinePreference, x);
            // The parameter is read back from the set so the settings below land on the instance
            // the set holds under this key, whatever SetParameter stored; every parameter in this
            // class follows the same store-then-reread pattern.
            x = ( this.GetParameter(KeyLinePreference) as Agilent.MassSpectrometry.DataAnalysis.EnumParameter<LinePreference> );
            x.RestrictValueToChoices = true;
            x.ValueChoices = new LinePreference[]{LinePreference.Alternating, LinePreference.AlwaysShow, 
                                                    LinePreference.AlwaysHide};
            x.Value = LinePreference.Alternating;
            x.DefaultValue = LinePreference.Alternating;
            x.DisplayName = Resources.PSetMSAnnotation_PlotLines;

            // Ms selected-ion symbol: red and filled by default, with value and default set alike
            // so a new set starts at its defaults.
            ColorParameter msSelectedIonSymbolColor = new ColorParameter();
            this.SetParameter(KeyMsSelectedIonSymbolColor, msSelectedIonSymbolColor);
            msSelectedIonSymbolColor =  ( this.GetParameter(KeyMsSelectedIonSymbolColor) as Agilent.MassSpectrometry.DataAnalysis.ColorParameter );
            msSelectedIonSymbolColor.Value = System.Drawing.Color.Red;
            msSelectedIonSymbolColor.DefaultValue = System.Drawing.Color.Red;

            BoolParameter msSelectedIonSymbolFill = new BoolParameter();
            this.SetParameter(KeyMsSelectedIonSymbolFill, msSelectedIonSymbolFill);
            msSelectedIonSymbolFill = (this.GetParameter(KeyMsSelectedIonSymbolFill) as Agilent.MassSpectrometry.DataAnalysis.BoolParameter);
            msSelectedIonSymbolFill.Value = true;
            msSelectedIonSymbolFill.DefaultValue = true;

            // MsMs selected-ion symbol: same pair as the Ms one above, but blue instead of red,
            // and also filled by default.
            ColorParameter msMsSelectedIonSymbolColor = new ColorParameter();
            this.SetParameter(KeyMsMsSelectedIonSymbolColor, msMsSelectedIonSymbolColor);
            msMsSelectedIonSymbolColor =  ( this.GetParameter(KeyMsMsSelectedIonSymbolColor) as Agilent.MassSpectrometry.DataAnalysis.ColorParameter );
            msMsSelectedIonSymbolColor.Value = System.Drawing.Color.Blue;
            msMsSelectedIonSymbolColor.DefaultValue = System.Drawing.Color.Blue;

            BoolParameter msMsSelectedIonSymbolFill = new BoolParameter();
            this.SetParameter(KeyMsMsSelectedIonSymbolFill, msMsSelectedIonSymbolFill);
            msMsSelectedIonSymbolFill = (this.GetParameter(KeyMsMsSelectedIonSymbolFill) as Agilent.MassSpectrometry.DataAnalysis.BoolParameter);
            msMsSelectedIonSymbolFill.Value = true;
            msMsSelectedIonSymbolFill.DefaultValue = true;

            // The structure parameters come from the same helpers VGetParameter uses, so a new set
            // and one rebuilt on lookup get identical defaults.
            CreateShowStructure();
            CreateUsePlotColorForStrcture();
            CreateStructureColor();

        }

       

        ///<summary>
        ///Copy-constructor.
        ///</summary>
        public PSetMSAnnotation(PSetMSAnnotation source) : base(source)
        {
        }
        /// <summary>
        /// Registers the structure-visibility flag with value and default true; called from the
        /// constructor and from VGetParameter when the key is absent.
        /// </summary>
        private void CreateShowStructure()
        {
            BoolParameter x = new BoolParameter();
            this.SetParameter(KeyShowStructure, x);
            x = (this.GetParameter(KeyShowStructure) as Agilent.MassSpectrometry.DataAnalysis.BoolParameter);
            x.Value = true;
            x.DefaultValue = true;
        }
        /// <summary>
        /// Registers the use-plot-colour flag for the structure, with value and default false.
        /// </summary>
        private void CreateUsePlotColorForStrcture()
        {
            BoolParameter x = new BoolParameter();
            this.SetParameter(KeyUsePlotColorForStrcture, x);
            x = (this.GetParameter(KeyUsePlotColorForStrcture) as Agilent.MassSpectrometry.DataAnalysis.BoolParameter);
            x.Value = false;
            x.DefaultValue = false;
        }

        /// <summary>
        /// Registers the structure colour, black for both value and default.
        /// </summary>
        private void CreateStructureColor()
        {
            ColorParameter x = new ColorParameter();
            this.SetParameter(KeyStructureColor, x);
            x = (this.GetParameter(KeyStructureColor) as Agilent.MassSpectrometry.DataAnalysis.ColorParameter);
            x.Value = System.Drawing.Color.Black;
            x.DefaultValue = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Gets and parameter, rebuilds the parameter if its missing.
        /// </summary>
        /// <param name="key">key associated with param</param>
        /// <returns>IParameter param </returns>
        protected override IParameter VGetParameter(string key)
        {
            // Each structure key is rebuilt only when it is the key requested and the set does not
            // contain it; any other key, or a structure key already present, goes straight to the
            // base lookup. For example, asking for KeyStructureColor on a set with no such entry
            // first adds a black ColorParameter, then the base returns it.
            if (key == KeyShowStructure && !this.ContainsKey(KeyShowStructure))
            {
                CreateShowStructure();
            }
            if (key == KeyUsePlotColorForStrcture && !this.ContainsKey(KeyUsePlotColorForStrcture))
            {
                CreateUsePlotColorForStrcture();
            }
            if (key == KeyStructureColor && !this.ContainsKey(KeyStructureColor))
            {
                CreateStructureColor();
            }

            // The base lookup runs after any rebuild, so it finds the entry just added.
            return base.VGetParameter(key);
        }


        ///<summary>
        ///Implements abstract ParameterSet.MakeClone().
        ///</summary>
        protected override IParameter MakeClone()
        {
            // The copy constructor only passes the source to the base copy constructor and sets
            // nothing of its own.
            return new PSetMSAnnotation(this);
        }

        ///<summary>
        ///Validate method.
        ///</summary>
        public override bool Validate()
        {
            // Locks on this instance so the base validation and the IsValid update happen as one
            // step for code locking on the same object.
            lock (this)
            {
                bool result = base.Validate();
                // Records the outcome so IsValid reflects the latest validation.
                base.IsValid = result;
                return result;
            }
        }

        ///<summary>
        ///Clones the PSetMSAnnotation object.
        ///</summary>
        public IPSetMSAnnotation Clone()
        {
            // MakeClone returns IParameter; the as-cast gives the interface, or null if the clone
            // does not implement it.
            return MakeClone() as IPSetMSAnnotation;
        }


        ///<summary>
        ///Indicates whether the current PSetMSAnnotation object is equal to another object of the same type.
        ///</summary>
        public bool Equals(IPSetMSAnnotation other)
        {
            // The cast to IParameterSet selects the base comparison, so two annotation sets are
            // equal exactly when the base set comparison says so.
            return base.Equals((IParameterSet)other);
        }

        /// <summary>
        /// Keys under which the parameters are stored and looked up; the constructor, the helpers,
        /// VGetParameter and the properties all use these strings, so each must stay distinct
        /// within the set.
        /// </summary>
        public static readonly string KeyLinePreference = "LinePreference"; 

        public static readonly string KeyMsSelectedIonSymbolColor = "MsSelectedIonSymbolColor"; 
        public static readonly string KeyMsMsSelectedIonSymbolColor = "MsMsSelectedIonSymbolColor"; 
        public static readonly string KeyMsSelectedIonSymbolFill = "MsSelectedIonSymbolFill"; 
        public static readonly string KeyMsMsSelectedIonSymbolFill = "MsMsSelectedIonSymbolFill"; 
        public static readonly string KeyShowStructure = "ShowStructure";
        public static readonly string KeyUsePlotColorForStrcture = "UsePlotColorForStrcture";
        public static readonly string KeyStructureColor = "StructureColor";

        /// <summary>
        /// Each property fetches its parameter by key through the set's indexer and reads or writes
        /// its Value; if the entry is missing or of another type, the as-cast yields null and the
        /// access throws NullReferenceException.
        /// </summary>
        public LinePreference LinePreferenceType
        {
            get 
            {
                IEnumParameter<LinePreference> parameter = this[KeyLinePreference] as IEnumParameter<LinePreference>;
                return parameter.Value; 
            }
            set 
            {
                IEnumParameter<LinePreference> parameter = this[KeyLinePreference] as IEnumParameter<LinePreference>;
                parameter.Value = value;
            }
        }

        public System.Drawing.Color MsSelectedIonSymbolColor
        {
            get 
            {
                IColorParameter parameter = this[KeyMsSelectedIonSymbolColor] as IColorParameter;
                return parameter.Value; 
            }
            set 
            {
                IColorParameter parameter = this[KeyMsSelectedIonSymbolColor] as IColorParameter;
                parameter.Value = value;
            }
        }

        public System.Drawing.Color MsMsSelectedIonSymbolColor
        {
            get 
            {
                IColorParameter parameter = this[KeyMsMsSelectedIonSymbolColor] as IColorParameter;
                return parameter.Value; 
            }
            set 
            {
                IColorParameter parameter = this[KeyMsMsSelectedIonSymbolColor] as IColorParameter;
                parameter.Value = value;
            }
        }

        public bool MsSelectedIonSymbolFill
        {
            get 
            {
                IBoolParameter parameter = this[KeyMsSelectedIonSymbolFill] as IBoolParameter;
                return parameter.Value; 
            }
            set 
            {
                IBoolParameter parameter = this[KeyMsSelectedIonSymbolFill] as IBoolParameter;
                parameter.Value = value;
            }
        }

        public bool MsMsSelectedIonSymbolFill
        {
            get 
            {
                IBoolParameter parameter = this[KeyMsMsSelectedIonSymbolFill] as IBoolParameter;
                return parameter.Value; 
            }
            set 
            {
                IBoolParameter parameter = this[KeyMsMsSelectedIonSymbolFill] as IBoolParameter;
                parameter.Value = value;
            }
        }

        /// <summary>
        /// Structure properties follow the same pattern, over the three keys that VGetParameter can
        /// rebuild.
        /// </summary>
        public bool ShowStructure
        {
            get 
            {
                IBoolParameter parameter = this[KeyShowStructure] as IBoolParameter;
                return parameter.Value; 
            }
            set 
            {
                IBoolParameter parameter = this[KeyShowStructure] as IBoolParameter;
                parameter.Value = value;
            }
        }

        public bool UsePlotColorForStrcture
        {
            get 
            {
                IBoolParameter parameter = this[KeyUsePlotColorForStrcture] as IBoolParameter;
                return parameter.Value; 
            }
            set 
            {
                IBoolParameter parameter = this[KeyUsePlotColorForStrcture] as IBoolParameter;
                parameter.Value = value;
            }
        }

        public System.Drawing.Color StructureColor
        {
            get 
            {
                IColorParameter parameter = this[KeyStructureColor] as IColorParameter;
                return parameter.Value; 
            }
            set 
            {
                IColorParameter parameter = this[KeyStructureColor] as IColorParameter;
                parameter.Value = value;
            }
        }

    }

    
}
