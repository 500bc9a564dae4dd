using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Tells that a value has changed.
    /// </summary>
    public class ValueChangeEventArgs : EventArgs
    {
    }
}
