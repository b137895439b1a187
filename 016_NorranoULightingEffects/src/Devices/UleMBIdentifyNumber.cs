namespace Norrano.ULightingEffects.Devices
{
    /// <summary>
    /// The motherboard the memory lighting runs on: A_ boards have an AMD chipset, I_ boards an
    /// Intel one. The board decides the SMBus clock and switch handling of the memory paths.
    /// </summary>
    public enum UleMBIdentifyNumber
    {
        UnknownMB = 0,
        A_AM4,
        A_AX370,
        A_AX470,
        A_B450,
        A_X399,
        A_X570,
        A_X599,
        A_B550,
        A_A520,
        A_X570S,
        I_X299G
    }
}
