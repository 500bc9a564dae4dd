/*
 * Holds message-box suppression and auto-save preferences as five boolean parameters in a
 * ParameterSet. The constructor registers each under its static key with a value, default and
 * display name, and the bool properties read or write them through the set's indexer. The delete,
 * results and method suppress flags start false, while the results and method save-as-needed flags
 * start true. Clone goes through MakeClone to the copy constructor, and Equals and Validate defer
 * to the base set.
 */
using System.Diagnostics.CodeAnalysis;
using System;

using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    ///<summary>
    ///This class holds the collection of parameters related to message box suppression and auto save preferences.
    ///</summary>
    [ Serializable() ]
    public class PSetMessagePreferences: ParameterSet, IPSetMessagePreferences
    {
        readonly int m_version;


        ///<summary>
        ///Constructor
        ///</summary>
        public PSetMessagePreferences() : base()
        {
            //Add settings for message box supression.

            //show delete message box 
            BoolParameter deleteSuppress = new BoolParameter(false);
            // Each parameter is stored, then read back from the set, so the value, default and
            // display name below land on the instance the set holds under its key.
            this.SetParameter(KeyDeleteSuppress, deleteSuppress);
            deleteSuppress = (this.GetParameter(KeyDeleteSuppress) as Agilent.MassSpectrometry.DataAnalysis.BoolParameter);
            // Value and default match, so a new set begins at its default: the delete message box
            // is not suppressed.
            deleteSuppress.Value = false;
            deleteSuppress.DefaultValue = false;
            deleteSuppress.DisplayName = Resources.PSetMessagePreferences_SuppressDelMsgBox;

            //Show results save message box
            BoolParameter resultsSuppress = new BoolParameter(false);
            this.SetParameter(KeyResultsSuppress, resultsSuppress);
            resultsSuppress = (this.GetParameter(KeyResultsSuppress) as Agilent.MassSpectrometry.DataAnalysis.BoolParameter);
            resultsSuppress.Value = false;
            resultsSuppress.DefaultValue = false;
            resultsSuppress.DisplayName = Resources.PSetMessagePreferences_SuppressSaveMsgBox;

            //Auto save As needed instead of message box
            BoolParameter resultsAutoSaveAsNeeded = new BoolParameter(false);
            this.SetParameter(KeyResultsSaveAsNeeded, resultsAutoSaveAsNeeded);
            resultsAutoSaveAsNeeded = (this.GetParameter(KeyResultsSaveAsNeeded) as Agilent.MassSpectrometry.DataAnalysis.BoolParameter);
            // Save-as-needed starts true, unlike the suppress flags, which start false.
            resultsAutoSaveAsNeeded.Value = true;
            resultsAutoSaveAsNeeded.DefaultValue = true;
            resultsAutoSaveAsNeeded.DisplayName = Resources.PSetMessagePreferences_AutoSaveAs;

            // The method pair repeats the results pair, suppress false and save-as-needed true,
            // and takes its display names from the same resources as the results pair.
            BoolParameter methodSuppress = new BoolParameter(false);
            this.SetParameter(KeyMethodSuppress, methodSuppress);
            methodSuppress = (this.GetParameter(KeyMethodSuppress) as Agilent.MassSpectrometry.DataAnalysis.BoolParameter);
            methodSuppress.Value = false;
            methodSuppress.DefaultValue = false;
            methodSuppress.DisplayName = Resources.PSetMessagePreferences_SuppressSaveMsgBox;


            BoolParameter methodAutoSaveAsNeeded = new BoolParameter(false);
            this.SetParameter(KeyMethodSaveAsNeeded, methodAutoSaveAsNeeded);
            methodAutoSaveAsNeeded = (this.GetParameter(KeyMethodSaveAsNeeded) as Agilent.MassSpectrometry.DataAnalysis.BoolParameter);
            methodAutoSaveAsNeeded.Value = true;
            methodAutoSaveAsNeeded.DefaultValue = true;
            methodAutoSaveAsNeeded.DisplayName = Resources.PSetMessagePreferences_AutoSaveAs;
        }

        ///<summary>
        ///Copy-constructor.
        ///</summary>
        public PSetMessagePreferences(PSetMessagePreferences source) : base(source)
        {
        }

        ///<summary>
        ///Implements abstract ParameterSet.MakeClone().
        ///</summary>
        protected override IParameter MakeClone()
        {
            // The copy constructor only passes the source to the base copy constructor and sets
            // nothing of its own.
            return new PSetMessagePreferences(this);
        }

        ///<summary>
        ///Validate method.
        ///</summary>
        public override bool Validate()
        {
            // Locks on this instance so the base validation and the IsValid update happen together
            // for code locking on the same object.
            lock (this)
            {
                bool result = base.Validate();
                base.IsValid = result;
                return result;
            }
        }

        ///<summary>
        ///Clones the PSetMessagePreferences object.
        ///</summary>
        public IPSetMessagePreferences Clone()
        {
            // The as-cast returns null if the clone does not implement the interface.
            return MakeClone() as IPSetMessagePreferences;
        }


        ///<summary>
        ///Indicates whether the current PSetMessagePreferences object is equal to another object of the same type.
        ///</summary>
        public bool Equals(IPSetMessagePreferences other)
        {
            // The cast to IParameterSet selects the base comparison, so equality is whatever the
            // base set comparison decides.
            return base.Equals((IParameterSet)other);
        }

        /// <summary>
        /// Key strings under which the parameters are stored and looked up; each property passes
        /// one of them to the indexer.
        /// </summary>
        public static readonly String KeyDeleteSuppress = "DeleteSuppress";
        public static readonly String KeyResultsSuppress = "ResultsSuppress";
        public static readonly String KeyResultsSaveAsNeeded = "ResultsSaveAsNeeded";
        public static readonly String KeyMethodSuppress = "MethodSuppress";
        public static readonly String KeyMethodSaveAsNeeded = "MethodSaveAsNeeded";

        /// <summary>
        /// Each property looks up its parameter by key and reads or writes its Value; a missing
        /// entry or one of another type makes the as-cast yield null, and the access then throws
        /// NullReferenceException.
        /// </summary>
        public bool DeleteSuppressMessage
        {
            get
            {
                IBoolParameter parameter = this[KeyDeleteSuppress] as IBoolParameter;
                return parameter.Value;
            }
            set
            {
                IBoolParameter parameter = this[KeyDeleteSuppress] as IBoolParameter;
                parameter.Value = value;
            }
        }

        public bool ResultsSuppressMessage
        {
            get
            {
                IBoolParameter parameter = this[KeyResultsSuppress] as IBoolParameter;
                return parameter.Value;
            }
            set
            {
                IBoolParameter parameter = this[KeyResultsSuppress] as IBoolParameter;
                parameter.Value = value;
            }
        }


        public bool ResultsSaveAsNeeded
        {
            get
            {
                IBoolParameter parameter = this[KeyResultsSaveAsNeeded] as IBoolParameter;
                return parameter.Value;
            }
            set
            {
                IBoolParameter parameter = this[KeyResultsSaveAsNeeded] as IBoolParameter;
                parameter.Value = value;
            }
        }

        public bool MethodSuppressMessage
        {
            get
            {
                IBoolParameter parameter = this[KeyMethodSuppress] as IBoolParameter;
                return parameter.Value;
            }
            set
            {
                IBoolParameter parameter = this[KeyMethodSuppress] as IBoolParameter;
                parameter.Value = value;
            }
        }

        public bool MethodSaveAsNeeded
        {
            get
            {
                IBoolParameter parameter = this[KeyMethodSaveAsNeeded] as IBoolParameter;
                return parameter.Value;
            }
            set
            {
                IBoolParameter parameter = this[KeyMethodSaveAsNeeded] as IBoolParameter;
                parameter.Value = value;
            }
        }
    }
}
