namespace Norrano.ULightingEffects.Devices.Corsair.MemoryModule
{
    /// <summary>
    /// One effect frame for the Corsair V2 memory controller, sent byte by byte in this order by
    /// Set_Effect_Mcu / Set_Effect_Mcu_SKY.
    /// </summary>
    public class CorsairLedEffectConfig
    {
        public byte Effect_ID;
        public byte Speed;
        public byte Color_Type;
        public byte Direction;
        public byte ColorR1;
        public byte ColorG1;
        public byte ColorB1;
        public byte ColorR2;
        public byte ColorG2;
        public byte ColorB2;
    }
}
