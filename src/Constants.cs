namespace Biochemistry
{
    /// <summary>
    /// Masses of charge carriers, in daltons.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Mass of the electron.
        /// </summary>
        public const double ElectronMass = 0.000548579909;

        /// <summary>
        /// Mass of the proton.
        /// </summary>
        public const double ProtonMass = 1.007276466621;

        /// <summary>
        /// Mass of the sodium ion Na+ (23Na less one electron).
        /// </summary>
        public const double NaIonMass = 22.98976928 - ElectronMass;

        /// <summary>
        /// Mass of the potassium ion K+ (39K less one electron).
        /// </summary>
        public const double KIonMass = 38.9637064864 - ElectronMass;
    }
}
