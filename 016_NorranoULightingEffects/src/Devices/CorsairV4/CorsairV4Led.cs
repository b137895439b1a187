using System;

namespace Norrano.ULightingEffects.Devices.CorsairV4
{
    /// <summary>
    ///     Represents a RGB-led for corsair perpherals ( and every other)
    /// </summary>
    public class CorsairV4Led : IEquatable<CorsairV4Led>, ICloneable
    {
        /// <summary>
        ///     Creates a new CorsairV4Led instance.
        /// </summary>
        public CorsairV4Led()
        {
            // Color also starts at 0.
            Id = 0;
        }

        #region Properties & Fields

        #region Public

        /// <summary>
        ///     This id which has to been sent with the data when updating the devices leds.
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        ///     The current color of the led.
        /// </summary>
        public int Color { get; set; }

        #endregion Public

        #endregion Properties & Fields

        #region Methods

        #region Public

        /// <summary>
        ///     Checks if the leds Id and its Color are same ( the Device is not in this check! )
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(CorsairV4Led other)
        {
            // Compares only Id and Color, and other must be non-null.
            bool bCheckSame = false;

            if (this.Id != other.Id)
            {
                return bCheckSame;
            }

            if (this.Color != other.Color)
            {
                return bCheckSame;
            }

            bCheckSame = true;

            return bCheckSame;
        }   //Equals()

        /// <summary>
        /// Copies both values into a new instance.
        /// </summary>
        public virtual object Clone() => new CorsairV4Led { Id = Id, Color = Color };

        public override string ToString()
        {
            // Debug text "Id Color", with Color as a signed decimal ARGB; for example "3 -65536".
            return $"{Id} {Color}";
        }

        #endregion Public

        #endregion Methods
    }
}
