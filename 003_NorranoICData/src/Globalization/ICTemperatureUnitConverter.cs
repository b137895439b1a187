/*
 * Recognizes the two temperature unit symbols, each held as a single-character Unicode string,
 * maps a unit string to the ICTemperatureUnits enumeration, and converts values between Celsius
 * and Fahrenheit. IsTemperatureUnit and GetTemperatureUnit both defer to IsCelsiusUnit and
 * IsFahrenheitUnit, so every unit check follows the same exact ordinal rule. The class holds no
 * state.
 */
namespace Norrano.IC.Data.Globalization
{
    public static class ICTemperatureUnitConverter
    {
        public static string CelsiusUnit
        {
            get
            {
                return "\u2103";
            }
        }

        public static string FahrenheitUnit
        {
            get
            {
                return "\u2109";
            }
        }

        public static bool IsCelsiusUnit(string temperatureUnit)
        {
            bool isCelsiusUnit = false;

            // Null, empty and whitespace-only input is never a unit, so the method returns false
            // before any comparison.
            if (string.IsNullOrEmpty(temperatureUnit) || string.IsNullOrWhiteSpace(temperatureUnit))
                return isCelsiusUnit;

            // Ordinal comparison is exact and case-sensitive, so a unit written as two separate
            // characters, such as a degree sign followed by a letter, does not match the
            // single-character symbol.
            isCelsiusUnit = (string.Compare(temperatureUnit, CelsiusUnit, System.StringComparison.Ordinal) == 0);

            return isCelsiusUnit;
        }

        public static bool IsFahrenheitUnit(string temperatureUnit)
        {
            bool isFahrenheitUnit = false;

            if (string.IsNullOrEmpty(temperatureUnit) || string.IsNullOrWhiteSpace(temperatureUnit))
                return isFahrenheitUnit;

            isFahrenheitUnit = (string.Compare(temperatureUnit, FahrenheitUnit, System.StringComparison.Ordinal) == 0);

            return isFahrenheitUnit;
        }

        public static bool IsTemperatureUnit(string temperatureUnit)
        {
            bool isTemperatureUnit = false;

            if (string.IsNullOrEmpty(temperatureUnit))
                return isTemperatureUnit;

            // Celsius.
            isTemperatureUnit = IsCelsiusUnit(temperatureUnit);
            if (isTemperatureUnit) { return isTemperatureUnit; }

            // Fahrenheit.
            isTemperatureUnit = IsFahrenheitUnit(temperatureUnit);

            return isTemperatureUnit;
        }

        /// <summary>
        /// Celsius is tried before Fahrenheit, and null, empty, whitespace or any other text gives
        /// Unknown.
        /// </summary>
        public static ICTemperatureUnits GetTemperatureUnit(string temperatureUnit)
        {
            ICTemperatureUnits retValue = ICTemperatureUnits.Unknown;

            if (string.IsNullOrEmpty(temperatureUnit))
                return retValue;

            if (IsCelsiusUnit(temperatureUnit))
            {
                retValue = ICTemperatureUnits.CelsiusUnit;
                return retValue;
            }

            if (IsFahrenheitUnit(temperatureUnit))
            {
                retValue = ICTemperatureUnits.FahrenheitUnit;
                return retValue;
            }

            return retValue;
        }

        public static double CelsiusToFahrenheit(double celsius)
        {
            // The 9.0 / 5.0 literals force floating-point division, where integer 9 / 5 would be
            // 1. Example: 100 gives 1.8 * 100 + 32 = 212.
            return (9.0 / 5.0) * celsius + 32;
        }

        public static double FahrenheitToCelsius(double fahrenheit)
        {
            // This is the inverse of CelsiusToFahrenheit: 212 gives (5/9) * 180 = 100, and 32
            // gives 0.
            return (5.0 / 9.0) * (fahrenheit - 32);
        }
    }
}
