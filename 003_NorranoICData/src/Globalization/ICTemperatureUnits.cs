namespace Norrano.IC.Data.Globalization
{
    public enum ICTemperatureUnits
    {
        Unknown = 0,

        /// <summary>
        /// Values count up from Unknown at 0: Celsius is 1 and Fahrenheit is 2.
        /// </summary>
        CelsiusUnit,
        FahrenheitUnit,
    }
}
