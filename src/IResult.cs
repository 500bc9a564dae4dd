namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A result attached to a data object.
    /// </summary>
    public interface IResult
    {
        void SynchronizeCompoundResultAttributes(ICompound cpd);
        void ClearCompoundResultAttributes(ICompound cpd);
        bool ContainIDResult();
    }
}
