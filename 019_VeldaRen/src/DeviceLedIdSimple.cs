namespace VeldaRen
{
    /// <summary>
    /// Product type ids of the lighting devices that LedPropertyUtil's VGA, GamingBox, Power, Mouse, Cooler
    /// and Keyboard tables tell apart.
    /// </summary>
    public enum DeviceLedIdSimple
    {
        BASE_PRODUCT_TYPE_ID_LED_COOLER = 1,
        BASE_PRODUCT_TYPE_ID_LED_FAN,
        BASE_PRODUCT_TYPE_ID_LED_FAN_OR_COOLER_NEW,
        BASE_PRODUCT_TYPE_ID_LED_COOLER_NEW,
        BASE_PRODUCT_TYPE_ID_LED_FAN_HE,
        BASE_PRODUCT_TYPE_ID_LED_FAN_HE_PRO,
        BASE_PRODUCT_TYPE_ID_LED_FAN_HE_QUIET,
        BASE_PRODUCT_TYPE_ID_LED_MEMORY,
        BASE_PRODUCT_TYPE_ID_LED_MON
    }
}
