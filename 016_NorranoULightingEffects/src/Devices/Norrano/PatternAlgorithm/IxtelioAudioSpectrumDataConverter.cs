using System;
using System.Collections.Generic;

namespace Norrano.ULightingEffects.Devices.Norrano.PatternAlgorithm
{
    /// <summary>
    /// Encapsulation helper methods to propcess audio spectrum data on audio modes.
    /// </summary>
    public static class IxtelioAudioSpectrumDataConverter
    {
        /// <summary>
        /// Convert original raw data of Audio Spectrum to RGB value array repsent "point by point" LEDs strip at same colors.   
        /// </summary>
        /// <param name="bandMaxValue">The max height limit of the audio band as the max LED point count height.</param> 
        /// <param name="rawAudioSpectrumDatas">The raw data buffer of raw audio spectrum of each receiving frequency, double type for precise mapping</param>
        /// <param name="newRGBColor">The color for all light-on LEDs(when value == 1)</param>
        /// <param name="pNewColorSpectrum">Buffer for converted spectrum raw data to "point by point" RGB LEDs.</param>
        public static void ToColorSpectrumArray(
           double              bandMaxValue,        // The max height limit of the audio band as the max LED point count height.
           List<double>        rawAudioSpectrumDatas,   // The raw data buffer of raw audio spectrum of each receiving frequency
           uint                newRGBColor,         // The color for all light-on LEDs(when value == 1).
           ref List<uint>      pNewColorSpectrum    // Buffer for converted spectrum raw data to "point by point" RGB LEDs
        )
        {
            // Output is one flat list, row-major: all columns of row 0 first, then row 1, so index
            // = row * column count + col. Example: 3 columns and height 4 give 12 entries.
            int iBandAlgorithemLimit = 0;
            int bandCountUpperLimit = 0;

            if (pNewColorSpectrum == null) {
                return;
            }

            // The buffer is emptied before the zero-height and empty-data checks, so an early
            // return still leaves an empty list rather than the previous frame.
            if (pNewColorSpectrum.Count > 0) {
                pNewColorSpectrum.Clear();
            }

            if (bandMaxValue == 0.0) {
                return;
            }

            // A null spectrum list is not checked and throws here.
            if (rawAudioSpectrumDatas.Count == 0) {
                return;
            }
   

            // Convert.ToInt32 rounds to nearest with ties to even, so a height of 2.5 gives 2 rows
            // and 3.5 gives 4. A negative height gives no rows.
            iBandAlgorithemLimit = Convert.ToInt32(bandMaxValue);       // remained digits for decimal
            bandCountUpperLimit = rawAudioSpectrumDatas.Count;          // Affecting columns if spectrum values are beyond LEDs from the bottom to the top


            // Judgment each LED is onn or off
            for (int row = 0; row < iBandAlgorithemLimit; row++) 
            {
                for (int col = 0; col < bandCountUpperLimit; col++) 
                {
                    // Row r lights when the level is strictly above r: a level of 2.0 lights rows
                    // 0 and 1, and a level of 2.3 lights rows 0 to 2.
                    if (rawAudioSpectrumDatas[col] > row) { // Judge the LED is on or off by the integer part of frequency value.
                        pNewColorSpectrum.Add(newRGBColor);
                    }
                    else {
                        // Zero is written for an unlit LED, so a colour value of 0 cannot be told
                        // apart from off.
                        pNewColorSpectrum.Add(0);
                    }
                }
            }

        }

        /// <summary>
        /// Convert original raw data of Audio Spectrum to RGB value array repsent "point by point" LEDs strip at same color.    
        /// </summary>
        /// <param name="bandMaxValue">The max height limit of the audio band as the max LED point count height.</param> 
        /// <param name="rawAudioSpectrumDatas">The raw data buffer of raw audio spectrum of each receiving frequency, double type for precise mapping</param>
        /// <param name="newRGBColor">The color for all light-on LEDs(when value == 1)</param>
        /// <param name="pNewColorSpectrum">Buffer for converted spectrum raw data to "point by point" RGB LEDs.</param>
        public static void ToColorSpectrumArray(
            double                    bandMaxValue,     /* The max height limit of the audio band as the max LED point count height. */
            List<double>              rawAudioSpectrumDatas,/* The raw data buffer of raw audio spectrum of each receiving frequency */
            uint                      newRGBColor,      /* The color for all light-on LEDs(when value == 1) */
            ref List<List<uint>>      pNewColorSpectrum /*Point-by-Point, LEDs = {0x<RGB>, 0x<RGB>, 0x<RGB>, ... }  */
        )
        {
            // The caller owns the rows: the outer list must already hold one inner list per LED
            // row, and this method only refills them.
            int iBandAlgorithemLimit = 0;
            int bandCountUpperLimit = 0;
            float indexThresHold = 0.0f;

            if (pNewColorSpectrum == null) {
                return;
            }

            // With no rows there is nothing to refill, and the list is returned as given.
            if (pNewColorSpectrum.Count == 0) {
                return;
            }

            //clear buffer
            for (int bufferIndex = 0; bufferIndex < pNewColorSpectrum.Count; bufferIndex++) {
                // Every row is cleared before the height check below, so a height mismatch returns
                // an all-empty grid rather than stale colours.
                pNewColorSpectrum[bufferIndex].Clear();
            }

            // The height must equal the number of prepared rows exactly, because each row index is
            // used to pick an inner list. A fractional height never matches.
            if (bandMaxValue != pNewColorSpectrum.Count) {
                return;
            }

            if (rawAudioSpectrumDatas.Count == 0) {
                return;
            }


            iBandAlgorithemLimit = Convert.ToInt32(bandMaxValue);       // remained digits for decimal
            bandCountUpperLimit = rawAudioSpectrumDatas.Count;          // Affecting columns if spectrum values are beyond LEDs from the bottom to the top

            // Judgment each LED is onn or off
            for (int row = 0; row < iBandAlgorithemLimit; row++) {
                for (int col = 0; col < bandCountUpperLimit; col++) {
                    // The 0.05 margin means a level of exactly 1.05 or less leaves row 1 dark.
                    // Only a level above 1.05 lights it, and rows rise in steps of one from there.
                    indexThresHold = (float)(row + 0.05f);  // Sometimes there are flickering LEDs exist at the top even the mimimum spectrum value at the top is setting, so we expand the setting a little beyond zero with 0.05.

                    if (rawAudioSpectrumDatas[col] > indexThresHold) { // Judge the LED is on or off by the integer part of frequency value.
                        pNewColorSpectrum[row].Add(newRGBColor);
                    }
                    else {
                        pNewColorSpectrum[row].Add(0);
                    }
                }
            }

        }

        /// <summary>
        /// Convert original raw data of Audio Spectrum to RGB value array repsent "point by point" LEDs strip at same color.    
        /// </summary>
        /// <param name="bandMaxValue">The max height limit of the audio band as the max LED point count height.</param> 
        /// <param name="rawAudioSpectrumDatas">The raw data buffer of raw audio spectrum of each receiving frequency, double type for precise mapping</param>
        /// <param name="newRGBColors">The color of each frequency.</param>
        /// <param name="pNewColorSpectrum">Buffer for converted spectrum raw data to "point by point" RGB LEDs.</param>
        public static void ToColorSpectrumArray(
            double                 bandMaxValue,                /* The max height limit of the audio band as the max LED point count height. */
            List<double>           rawAudioSpectrumDatas,       /* The raw data buffer of raw audio spectrum of each receiving frequency */
            List<uint>             newRGBColors,                /* The color of each frequency */
            ref List<List<uint>>   pNewColorSpectrum            /* Point-by-Point, LEDs = {0x<RGB>, 0x<RGB>, 0x<RGB>, ... }  */
        )
        {
            // Same as the single-colour grid version, except each column takes its own colour from
            // newRGBColors[col].
            int iBandAlgorithemLimit = 0;
            int bandCountUpperLimit = 0;
            float indexThresHold = 0.0f;


            //  Sanity Check
            if (pNewColorSpectrum == null) {
                return;
            }

            if (pNewColorSpectrum.Count == 0) {
                return;
            }

            //clear buffer
            for (int bufferIndex = 0; bufferIndex < pNewColorSpectrum.Count; bufferIndex++) {
                pNewColorSpectrum[bufferIndex].Clear();
            }

            if (bandMaxValue != pNewColorSpectrum.Count) {
                return;
            }

            if (rawAudioSpectrumDatas.Count == 0) {
                return;
            }

            // Each band needs exactly one colour. On a count mismatch the method returns, leaving
            // all rows empty.
            if (newRGBColors.Count != rawAudioSpectrumDatas.Count) {
                return;
            }


            //  Main-Block
            iBandAlgorithemLimit = Convert.ToInt32(bandMaxValue);       // remained digits for decimal
            bandCountUpperLimit = rawAudioSpectrumDatas.Count;          // Affecting columns if spectrum values are beyond LEDs from the bottom to the top

            // Judgment each LED is onn or off
            for (int row = 0; row < iBandAlgorithemLimit; row++) {
                for (int col = 0; col < bandCountUpperLimit; col++) {
                    indexThresHold = (float)(row + 0.05f);  // Sometimes there are flickering LEDs exist at the top even the mimimum spectrum value at the top is setting, so we expand the setting a little beyond zero with 0.05.

                    if (rawAudioSpectrumDatas[col] > indexThresHold) { // Judge the LED is on or off by the integer part of frequency value.
                        pNewColorSpectrum[row].Add(newRGBColors[col]);
                    }
                    else {
                        pNewColorSpectrum[row].Add(0);
                    }
                }
            }
        }

        /// <summary>
        /// Convert original raw data of Audio Spectrum to RGB value array repsent "point by point" LEDs strip at same color.    
        /// </summary>
        /// <param name="rowCount">The height limit of the audio band as the max LED point count height.</param> 
        /// <param name="bandMaxValue">The max height limit of the audio band as the max LED point count height.</param> 
        /// <param name="amplitude">The derived level of adjust to adust the raw spectrum amplitude</param>
        /// <param name="rawAudioSpectrumDatas">The raw data buffer of raw audio spectrum of each receiving frequency, double type for precise mapping</param>
        /// <param name="newRGBColors">The color for all light-on LEDs(when value == 1)</param>
        /// <param name="pNewColorSpectrum">Buffer for converted spectrum raw data to "point by point" RGB LEDs.</param>
        public static void ToColorSpectrumArray(
            int rowCount,                               /* The height limit of the audio band as the max LED point count height. */
            double bandMaxValue,                        /* The max height limit of the audio band as the max LED point count height. */
            double amplitude,                           /* The derived level of adjust to adust the raw spectrum amplitude */
            List<double> rawAudioSpectrumDatas,         /* The raw data buffer of raw audio spectrum of each receiving frequency */
            List<uint> newRGBColors,                    /* The color for all light-on LEDs(when value == 1) */
            ref List<List<uint>> pNewColorSpectrum      /* Point-by-Point, LEDs = {0x<RGB>, 0x<RGB>, 0x<RGB>, ... }  */
        ) {

            // Clear orginal data and reset the container for LED pattern
            if (pNewColorSpectrum.Count > 0) {
                // The grid is rebuilt from scratch with rowCount empty rows. bandMaxValue must
                // still equal rowCount, or the worker returns with every row left empty.
                pNewColorSpectrum.Clear();
            }

            // Add the container for next colored pattern of LEDs
            for (int row = 0; row < rowCount; row++) {
                pNewColorSpectrum.Add(new List<uint>());
            }


            //generate the pattern and push it on the container
            ToColorSpectrumArray(bandMaxValue, amplitude, rawAudioSpectrumDatas, newRGBColors, ref pNewColorSpectrum);

        }

        /// <summary>
        /// Gain-adjusted variant. The amplitude is a percentage added on top of each level before
        /// it is compared with the row threshold.
        /// </summary>
        public static void ToColorSpectrumArray(
            double bandMaxValue,                        /* The max height limit of the audio band as the max LED point count height. */
            double amplitude,                           /* The derived level of adjust to adust the raw spectrum amplitude */
            List<double> rawAudioSpectrumDatas,         /* The raw data buffer of raw audio spectrum of each receiving frequency */
            List<uint> newRGBColors,                    /* The color for all light-on LEDs(when value == 1) */
            ref List<List<uint>> pNewColorSpectrum      /* Point-by-Point, LEDs = {0x<RGB>, 0x<RGB>, 0x<RGB>, ... }  */
        ) {
            int iBandAlgorithemLimit = 0;
            int bandCountUpperLimit = 0;
            float indexThresHold = 0.0f;

            //  Sanity Check
            if (pNewColorSpectrum == null) {
                return;
            }

            // Same preconditions as the unscaled version: rows prepared by the caller, height
            // equal to row count, one colour per band.
            if (pNewColorSpectrum.Count == 0) {
                return;
            }

            //clear buffer
            for (int bufferIndex = 0; bufferIndex < pNewColorSpectrum.Count; bufferIndex++) {
                pNewColorSpectrum[bufferIndex].Clear();
            }

            if (bandMaxValue != pNewColorSpectrum.Count) {
                return;
            }

            if (rawAudioSpectrumDatas.Count == 0) {
                return;
            }

            if (newRGBColors.Count != rawAudioSpectrumDatas.Count) {
                return;
            }


            //  Main-Block
            iBandAlgorithemLimit = Convert.ToInt32(bandMaxValue);       // remained digits for decimal
            bandCountUpperLimit = rawAudioSpectrumDatas.Count;          // Affecting columns if spectrum values are beyond LEDs from the bottom to the top

            // Judgment each LED is onn or off
            for (int row = 0; row < iBandAlgorithemLimit; row++) {
                for (int col = 0; col < bandCountUpperLimit; col++) {
                    indexThresHold = (float)(row + 0.05f);  // Sometimes there are flickering LEDs exist at the top even the mimimum spectrum value at the top is setting, so we expand the setting a little beyond zero with 0.05.

                    // The effective level is level * (1 + amplitude/100). Example: a level of 2.0
                    // with amplitude 50 gives 3.0, lighting rows 0 to 2. An amplitude of -100
                    // zeroes every band, so every LED stays off.
                    if ( (rawAudioSpectrumDatas[col] * ( 1 + (amplitude/100) )) > indexThresHold) {
                        // Judge the LED is on or off by the integer part of frequency value.                        
                        pNewColorSpectrum[row].Add(newRGBColors[col]);
                    }
                    else {
                        pNewColorSpectrum[row].Add(0);
                    }
                }
            }
        }

        /// <summary>
        /// Create nxm matrix consists of filled color for designer to create any pattern. (One Color Only)
        /// </summary>
        /// <param name="rowCount">The height limit of the audio band as the max LED point count height.</param> 
        /// <param name="columnCount">The height limit of the audio band as the max LED point count height.</param> 
        public static void GeneratColorArray(
            int rowCount,                               /* The height limit of the audio band as the max LED point count height. */
            int columnCount,                            /* The height limit of the audio band as the max LED point count height. */
            uint newRGBColor,                           /* The color for all light-on LEDs(when value == 1) */
            ref List<List<uint>> pNewColorSpectrum      /* Point-by-Point, LEDs = {0x<RGB>, 0x<RGB>, 0x<RGB>, ... }  */
        ) {

            // Clear orginal data and reset the container for LED pattern
            if (pNewColorSpectrum.Count > 0) {
                // The list is not null-checked, so a null buffer throws here.
                pNewColorSpectrum.Clear();
            }

            // Add the container for next colored pattern of LEDs
            for (int row = 0; row < rowCount; row++) {
                // Each row is a new list, so changing one row never affects another. Zero or
                // negative counts give an empty grid or empty rows.
                List<uint> pColorRow = new List<uint>();
                for (int col = 0; col < columnCount; col++) {
                    pColorRow.Add(newRGBColor);
                }
                pNewColorSpectrum.Add(pColorRow);
            }
            
        }

    }
}
