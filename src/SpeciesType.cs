namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The kind of an ion species, judged from its counts.
    /// </summary>
    public enum SpeciesType
    {
        Indeterminate = 0,
        Molecule = 1, // the neutral molecule M
        MolecularIon = Molecule,
        Formula = Molecule,
        Cation = 2, // a charged species with a modifier added, e.g. M+H+ or M+Cl-
        ChargeCarrier = Cation,
        CationCarrier = Cation,
        Modifier = Cation,
        Anion = 3, // a charged species with a modifier removed, e.g. M-H-
        AnionCarrier = Anion,
        LossFormula = Anion,
        Radical = 4, // a charged species without a modifier, e.g. M+ by electron loss
        Electron = Radical,
        NeutralCarrier = Radical,
        Ion = Radical,
        MassAddition = Radical,
        Loss = 5,
        Multicharge = 6,
        MulticomplexCharge = 7
    }
}
