namespace Agilent.MassSpectrometry.DataAnalysis
{
    using System;

    /// <summary>
    /// Information related to pset creeation.
    /// </summary>
    internal class CreatedPSetEventArgs : EventArgs
    {

        /// <summary>
        /// Public contructor to initialize the event args.
        /// </summary>
        /// <param name="pset">parameter set which has been created</param>
        public CreatedPSetEventArgs(IParameterSet pset) 
        {
            // Stores the reference as given; no null check is done.
            m_newParameterSet = pset;
        }

        /// <summary>   
        /// Represents the newly created parameter set object.
        /// </summary>
        public IParameterSet NewParameterSet
        {
            get 
            {
                return m_newParameterSet;
            }
        }

        private IParameterSet m_newParameterSet;
    }
}
