using System.Diagnostics;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Trace markers naming the method that writes them, for tracing where methods start and
    /// finish.
    /// </summary>
    public static class Tm
    {
        /// <summary>
        /// "Start: Type.Method" for the calling method.
        /// </summary>
        public static string Start
        {
            get { return Marker("Start"); }
        }

        /// <summary>
        /// "Finish: Type.Method" for the calling method.
        /// </summary>
        public static string Finish
        {
            get { return Marker("Finish"); }
        }

        private static string Marker(string kind)
        {
            System.Reflection.MethodBase method = new StackFrame(2, false).GetMethod();
            if (method == null)
            {
                return kind;
            }
            string typeName = method.DeclaringType != null ? method.DeclaringType.Name + "." : string.Empty;
            return kind + ": " + typeName + method.Name;
        }
    }
}
