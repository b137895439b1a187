/*
 * Extension methods that copy a single column or row of a two-dimensional array into a new
 * one-dimensional array.
 */
using System;
using System.Linq;

namespace OSDSidekick
{
    public static class ArrayExt
    {
        public static T[] GetColumn<T>(this T[,] matrix, int columnNumber)
        {
            // Dimension 0 counts rows, so a 3x4 matrix yields a 3-element column.
            return Enumerable.Range(0, matrix.GetLength(0))
                    .Select(x => matrix[x, columnNumber])
                    .ToArray();
        }

        public static T[] GetRow<T>(this T[,] matrix, int rowNumber)
        {
            // Dimension 1 counts columns, so a 3x4 matrix yields a 4-element row.
            return Enumerable.Range(0, matrix.GetLength(1))
                    .Select(x => matrix[rowNumber, x])
                    .ToArray();
        }
    }
}
