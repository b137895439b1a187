/*
 * Holds a RAM module's manufacturer and part number. It can make a copy of itself and compare two
 * modules, ignoring case, with invariant culture on both fields.
 */
using System;
using System.Globalization;

namespace Norrano.ULightingEffects.Devices
{
    public class UleRamModuleInformation
    {
        public UleRamModuleInformation(string mf, string parNum)
        {
            Manufacture = mf;
            PartNumber = parNum;
        }

        public string Manufacture { get; set; }

        public string PartNumber { get; set; }

        /// <summary>
        /// Returns a new instance with the same two strings, typed as object.
        /// </summary>
        public object Clone()
        {
            return new UleRamModuleInformation(Manufacture, PartNumber);
        }

        /// <summary>
        /// Both fields must match ignoring case. String.Compare counts two null strings as equal.
        /// other must not be null, since its fields are read directly.
        /// </summary>
        public bool Equals(UleRamModuleInformation other)
        {
            bool rst = false;

            if (0 != String.Compare(this.Manufacture, other.Manufacture, true, CultureInfo.InvariantCulture))
                return rst;

            if (0 != String.Compare(this.PartNumber, other.PartNumber, true, CultureInfo.InvariantCulture))
                return rst;

            rst = true;
            return rst;
        }

    }
}
