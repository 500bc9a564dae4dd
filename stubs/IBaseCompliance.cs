// Stands in for the compliance layer of the larger program: access to a controlled file repository.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Access to the controlled file repository and the local work area.
    /// </summary>
    public interface IBaseCompliance
    {
        /// <summary>
        /// The folder all controlled files lie under.
        /// </summary>
        string RootPath { get; }

        /// <summary>
        /// True while connected to the repository.
        /// </summary>
        bool IsConnectionOk { get; }

        /// <summary>
        /// True when the file is in the local work area.
        /// </summary>
        bool ExistsInWorkarea(string path);

        /// <summary>
        /// Copies the file from the repository to the local work area.
        /// </summary>
        void CopyFileFromRepToWorkArea(string path);
    }
}
