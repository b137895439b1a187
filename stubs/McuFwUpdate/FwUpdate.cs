namespace McuFwUpdate
{
    /// <summary>
    /// Stand-in for the MCU firmware SDK (McuFwUpdate) that 022 asks for the ITE 5701/5702 controllers and
    /// the 5702 dongle: no such device is present, so every Is*Existed answers false and leaves the model
    /// and version as they were.
    /// </summary>
    public class FwUpdate
    {
        public void Initial()
        {
        }

        public bool Is5701Existed(ref string szModel, ref string szVersion)
        {
            return false;
        }

        public bool Is5702Existed(ref string szModel, ref string szVersion)
        {
            return false;
        }

        public bool IsDongle5702Existed(ref string szVersion)
        {
            return false;
        }
    }
}
