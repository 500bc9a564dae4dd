using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Handles the setting of a parameter's validation state.
    /// </summary>
    public delegate void ValidationSetEventHandler(object sender, EventArgs args);
}
