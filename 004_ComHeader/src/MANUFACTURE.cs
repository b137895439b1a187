namespace ComHeader
{
    public enum MANUFACTURE
    {
        /// <summary>
        /// NORRANO is zero, which matches the ComData default.
        /// </summary>
        NORRANO,
        QUANTA,
        GARNELIA
    }
}
