/*
 * Completes a partly given product code by trying the allowed characters at each open position
 * until the existence model marks a candidate as "1". complete normalizes the input, cuts off the
 * option suffix and builds one list of allowed characters per position from the length and range
 * models. findExisting then walks the combinations depth first, with all recursion levels sharing
 * one indices array. Each candidate is mapped through MlfbVorbehandlung2 before the existence
 * lookup.
 */
using System;
using System.Text;
using com.siemens.pridarex.logikleser.mlfbvorbehandlung2;
using com.siemens.pridarex.logikleser.modell;

namespace com.siemens.mlfw.existproductfinder
{
    public class ExistProductFinder
    {
        /// <summary>
        /// Returns the first match in enumeration order, or null; position 0 changes slowest, so
        /// choices [A][1,2][X,Y] are tried as A1X, A1Y, A2X, A2Y.
        /// </summary>
        private static string findExisting(Modell existence, Modell productCodeVerbose, char[][] choices, int[] indices, int position, string suffix)
        {
            if (position < indices.Length)
            {
                // The slot must be reset because the previous pass through this level left it at
                // its end value.
                indices[position] = 0;
                while (indices[position] < choices[position].Length)
                {
                    string found = findExisting(existence, productCodeVerbose, choices, indices, position + 1, suffix);
                    if (found != null)
                    {
                        return found;
                    }
                    indices[position]++;
                }
                return null;
            }

            StringBuilder candidate = new StringBuilder();
            for (int i = 0; i < indices.Length; i++)
            {
                candidate.Append(choices[i][indices[i]]);
            }
            candidate.Append(suffix);

            string[] benutzergruppen = null;
            // Only productCodeVerbose is given, so the call just maps the candidate to its
            // modelled code; an MlfbException2 from it ends the whole search.
            string verbose = MlfbVorbehandlung2.vorbehandlungServerPerform(candidate.ToString(), null, null, null, productCodeVerbose, benutzergruppen)[0];
            if (existence.getWert(verbose).Equals("1"))
            {
                return candidate.ToString();
            }
            return null;
        }

        public static string complete(string halfProduct, Modell mlfbLength, Modell configRange, Modell existence, Modell productCodeVerboseModell)
        {
            // Dots become the ',' wildcard, "-Z " and spaces become '+', and dashes are dropped;
            // "AB.-D Q01" becomes "AB,D+Q01".
            string mlfb = halfProduct.Replace("-Z ", "+").Replace('.', ',').Replace("-", "").Replace(" ", "+");
            string suffix = "";
            for (int i = 0; i < mlfb.Length; i++)
            {
                if (mlfb[i] == '+' || mlfb[i] == '~')
                {
                    suffix = mlfb.Substring(i);
                    mlfb = mlfb.Substring(0, i);
                    break;
                }
            }

            int length = int.Parse(mlfbLength.getWert(mlfb));
            int[] indices = new int[length];
            // Range text such as "[ABC][12]" splits on ']' into ABC, 12 and a trailing empty
            // entry, one entry per position.
            string[] ranges = configRange.getWert(mlfb).Replace("-", "").Replace("[", "").Split(']', StringSplitOptions.None);
            char[][] choices = new char[length][];

            int position = 0;
            // The code must not be longer than length, and ranges needs an entry for every
            // wildcard and every trailing position.
            for (; position < mlfb.Length; position++)
            {
                char zeichen = mlfb[position];
                if (zeichen == ',')
                {
                    choices[position] = ranges[position].ToCharArray();
                }
                else
                {
                    choices[position] = new char[] { zeichen };
                }
            }
            // Positions beyond the given code are open and take their full range.
            for (; position < length; position++)
            {
                choices[position] = ranges[position].ToCharArray();
            }

            return findExisting(existence, productCodeVerboseModell, choices, indices, 0, suffix);
        }
    }
}
