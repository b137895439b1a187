namespace VeldaRen
{
    /// <summary>
    /// Product type ids of LedPropertyUtil's Case table, a different id space from DeviceLedIdSimple.
    /// </summary>
    public enum DeviceLedId
    {
        BASE_PRODUCT_TYPE_ID_LED_CASE_CUSTOM = 1
    }
}
