/*
 * Builds a jagged string array of size1 separately allocated rows, each holding size2 null
 * entries.
 */
namespace ConversionHelpers
{
    internal static class RectangularArrays
    {
        public static string[][] RectangularStringArray(int size1, int size2)
        {
            string[][] array = new string[size1][];
            for (int i = 0; i < size1; i++)
            {
                array[i] = new string[size2];
            }
            return array;
        }
    }
}
