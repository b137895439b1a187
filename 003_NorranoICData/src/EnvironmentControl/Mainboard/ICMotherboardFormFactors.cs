namespace Norrano.IC.Data.EnvironmentControl.Mainboard
{
    public enum ICMotherboardFormFactors
    {
        /// <summary>
        /// ATX is 0, so an unset field reads as ATX.
        /// </summary>
        ATX = 0,
    }
}
