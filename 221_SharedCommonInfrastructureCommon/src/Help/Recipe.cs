using System;
using System.Linq;

namespace Shared.Common.Infrastructure.Commons.Help
{
    internal static class Recipe
    {
        /// <summary>
        /// Creates the characteristic string for a product.
        /// <remarks>First 4 bytes are the offset of the component string.
        /// Next is a 39 byte part with the offsets from the byte array.
        /// Then is a 39 byte part with the values to use at those offsets.
        /// Then must follow the data.
        /// </remarks>
        /// </summary>
        internal static string GetComponent(byte[] recipe)
        {
            uint[]? positions = new uint[10];
            uint[]? xorBytes = new uint[10];

            // The data section starts at the offset read from the first four bytes, in machine
            // byte order.
            uint offset = BitConverter.ToUInt32(recipe, 0);
            Buffer.BlockCopy(recipe, 4, positions, 0, 39);
            Buffer.BlockCopy(recipe, 44, xorBytes, 0, 39);

            int count = 0;
            var bytes = new byte[32];
            for (int i = 0; i < recipe.Length - offset; i++)
            {
                // Positions are matched in table order, so they must ascend. A position below the
                // current index is never reached and blocks every later one.
                if ((count < positions.Length) && (i == positions[count]))
                {
                    // Even table entries take the byte found at that value past the offset. Odd
                    // entries XOR the byte in place with the value.
                    if (count % 2 == 0)
                    {
                        bytes[i] = recipe[xorBytes[count] + offset];
                    }
                    else
                    {
                        bytes[i] = (byte)(recipe[i + offset] ^ xorBytes[count]);
                    }
                    count++;
                }
                else
                {
                    bytes[i] = recipe[i + offset];
                }
            }
            // Produces uppercase hex without dashes, two characters per byte: 32 bytes give 64
            // characters.
            return BitConverter.ToString(bytes).Replace("-", string.Empty);
        }
    }
}
