/*
 * Writes a cable length into, and reads it back from, four fixed character positions (12 to 15) of
 * a 16-character order number. Coding splits the length into hundreds, tens, ones and tenths
 * digits and rounds the tenths up. It then maps each digit through a lookup table to a character,
 * and decoding runs the same tables in reverse. An instance holds an order number template plus
 * the allowed length range. TryCodeLength needs all four positions to be '.', while the static
 * TryDecodeLength needs none of them to be '.'.
 */
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Shared.Cable.DomainServices
{
    public class CableLengthCoder
    {
        /// <summary>
        /// There are four placeholder characters need to be replaced by encoded length characters
        /// </summary>
        private static readonly int[] _indexField4LengthCoding = { IndexHundreds, IndexTens, IndexOnes, IndexDecimals };

        private static readonly char Placeholder4LengthCoding = '.';

        private const int BasicPowerCableOrderNumberLength = 16;
        private const int IndexHundreds = 12;
        private const int IndexTens = 13;
        private const int IndexOnes = 14;
        private const int IndexDecimals = 15;

        /// <summary>
        /// Hundreds digits 0 to 3 map to '1' to '4'. Any other hundreds value has no code and makes
        /// coding throw, so codable lengths stay below 400.
        /// </summary>
        private static readonly List<(int, char)> CodesForHundreds = new ()
        {
            (0, '1'),
            (1, '2'),
            (2, '3'),
            (3, '4'),
        };

        /// <summary>
        /// Tens and ones digits 0 to 9 map to the letters A to K, leaving out I.
        /// </summary>
        private static readonly List<(int, char)> CodesForTensAndOnes = new ()
        {
            (0, 'A'),
            (1, 'B'),
            (2, 'C'),
            (3, 'D'),
            (4, 'E'),
            (5, 'F'),
            (6, 'G'),
            (7, 'H'),
            (8, 'J'),
            (9, 'K'),
        };

        /// <summary>
        /// Covers tenths 0 to 8 only. A tenths value of 9 never reaches this table because
        /// DeconstructLength carries it into the ones.
        /// </summary>
        private static readonly List<(int, char)> CodesForDecimals = new ()
        {
            (0, '0'),
            (1, '1'),
            (2, '2'),
            (3, '3'),
            (4, '4'),
            (5, '5'),
            (6, '6'),
            (7, '7'),
            (8, '8'),
        };

        public string OrderNumber { get; }

        public double MinLength { get; }

        public double MaxLength { get; }

        public double StepWidth { get; }

        /// <summary>
        /// Only null and the 16-character length are checked here. The placeholders are checked at
        /// coding time, and the range values are stored as given.
        /// </summary>
        public CableLengthCoder(string orderNumber, double minLength, double maxLength, double stepWidth)
        {
            OrderNumber = orderNumber ?? throw new ArgumentNullException(nameof(orderNumber));
            if (orderNumber.Length != BasicPowerCableOrderNumberLength)
            {
                throw new ArgumentOutOfRangeException(nameof(orderNumber));
            }

            MinLength = minLength;
            MaxLength = maxLength;
            StepWidth = stepWidth;
        }

        private bool CheckPlaceholdersInOrderNumber(string orderNumber)
        {
            foreach (var index in _indexField4LengthCoding)
            {
                if (orderNumber[index] != Placeholder4LengthCoding)
                {
                    return false;
                }
            }

            return true;
        }

        private static bool CheckNoPlaceholdersInOrderNumber(string orderNumber)
        {
            foreach (var index in _indexField4LengthCoding)
            {
                if (orderNumber[index] == Placeholder4LengthCoding)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Throws when any of the four positions is not '.'. Returns false with an empty string and
        /// 0 when the length is above MaxLength, and raises lengths below MinLength to MinLength.
        /// Example: 12.34 splits into 0, 1, 2, 4, fills the positions with '1', 'B', 'C', '4' and
        /// reports 12.4.
        /// </summary>
        public bool TryCodeLength(double length, out string orderNumberWithLengthCoded, out double lengthCoded)
        {
            if (!CheckPlaceholdersInOrderNumber(OrderNumber))
            {
                throw new ArgumentOutOfRangeException(nameof(OrderNumber));
            }

            orderNumberWithLengthCoded = "";
            lengthCoded = 0;

            if (Siemens.Sizer.Significance.Compare.Double.IsGreater(length, MaxLength))
            {
                return false;
            }

            if (Siemens.Sizer.Significance.Compare.Double.IsLower(length, MinLength))
            {
                length = MinLength;
            }

            var (hundreds, tens, ones, decimals) = DeconstructLength(length);
            var chars = OrderNumber.ToCharArray();
            // The reported length is rebuilt from the rounded digits, so it can be slightly above
            // the requested length; the MaxLength check above runs on the unrounded value.
            lengthCoded = hundreds * 100 + tens * 10 + ones + decimals * 0.1;
            chars[IndexHundreds] = GetCodeForHundreds(hundreds);
            chars[IndexTens] = GetCodeForTensAndOnes(tens);
            chars[IndexOnes] = GetCodeForTensAndOnes(ones);
            chars[IndexDecimals] = GetCodeForDecimals(decimals);
            orderNumberWithLengthCoded = new string(chars);
            return true;
        }

        /// <summary>
        /// Static and independent of any instance. It accepts lower-case letters by upper-casing
        /// first and throws if any of the four positions is still '.'. It throws
        /// InvalidOperationException for a character outside the tables and otherwise always
        /// returns true. Example: a number ending in '1BC4' decodes to 0*100 + 1*10 + 2 + 0.4 =
        /// 12.4.
        /// </summary>
        public static bool TryDecodeLength(string orderNumber, out double lengthCoded)
        {
            if (!CheckNoPlaceholdersInOrderNumber(orderNumber))
            {
                throw new ArgumentOutOfRangeException(nameof(OrderNumber));
            }

            var upperCableOrderNumber = orderNumber.ToUpper(CultureInfo.InvariantCulture);
            lengthCoded = GetHundredsForCode(upperCableOrderNumber[IndexHundreds]) * 100
                          + GetTensAndOnesForCode(upperCableOrderNumber[IndexTens]) * 10
                          + GetTensAndOnesForCode(upperCableOrderNumber[IndexOnes])
                          + GetDecimalsForCode(upperCableOrderNumber[IndexDecimals]) * 0.1;
            return true;
        }

        private static char GetCodeForHundreds(int hundreds)
        {
            // List.Find returns the default tuple (0, '\0') when nothing matches. No table holds
            // '\0', so a default character marks a digit that cannot be coded.
            var pair = CodesForHundreds.Find(x => x.Item1 == hundreds);
            if (pair.Item2 == default)
            {
                throw new InvalidOperationException("Cable length cannot be coded into the order number!");
            }

            return pair.Item2;
        }

        private static int GetHundredsForCode(char codeForHundreds)
        {
            // For decoding, an unknown character also yields the default tuple, and the same
            // default-character check rejects it.
            var pair = CodesForHundreds.Find(x => x.Item2 == codeForHundreds);
            if (pair.Item2 == default)
            {
                throw new InvalidOperationException("Cable length cannot be decoded from order number!");
            }

            return pair.Item1;
        }

        private static char GetCodeForTensAndOnes(int tensOrOnes)
        {
            var pair = CodesForTensAndOnes.Find(x => x.Item1 == tensOrOnes);
            if (pair.Item2 == default)
            {
                throw new InvalidOperationException("Cable length cannot be coded into the order number!");
            }

            return pair.Item2;
        }

        private static int GetTensAndOnesForCode(char codeForTensOrOnes)
        {
            var pair = CodesForTensAndOnes.Find(x => x.Item2 == codeForTensOrOnes);
            if (pair.Item2 == default)
            {
                throw new InvalidOperationException("Cable length cannot be decoded from order number!");
            }

            return pair.Item1;
        }

        private static char GetCodeForDecimals(int decimals)
        {
            var pair = CodesForDecimals.Find(x => x.Item1 == decimals);
            if (pair.Item2 == default)
            {
                throw new InvalidOperationException("Cable length cannot be coded into the order number!");
            }

            return pair.Item2;
        }

        private static int GetDecimalsForCode(char codeForDecimals)
        {
            var pair = CodesForDecimals.Find(x => x.Item2 == codeForDecimals);
            if (pair.Item2 == default)
            {
                throw new InvalidOperationException("Cable length cannot be decoded from order number!");
            }

            return pair.Item1;
        }

        /// <summary>
        /// Truncates the length into hundreds, tens, ones and tenths. It then rounds the tenths up
        /// if any fraction below a tenth remains and carries overflowing digits upward. Example:
        /// 9.95 gives tenths 9, which becomes ones 10 and then tens 1, so the result is (0, 1, 0,
        /// 0), i.e. 10.0.
        /// </summary>
        internal static (int Hundreds, int Tens, int Ones, int Decimals) DeconstructLength(double length)
        {
            var hundreds = (int)length / 100;
            var remaining = length % 100;
            var tens = (int)remaining / 10;
            remaining = remaining % 10;
            var ones = (int)remaining;
            var decimals = (int)(remaining % 1 * 10.0);
            // The decimals < 9 guard keeps rounding from producing a tenths value of 10; a 9 is
            // handled by the carry below.
            if (Siemens.Sizer.Significance.Compare.Double.IsGreater((remaining % 1 * 10) % 1 / 10.0, 0.0) && decimals < 9)
            {
                decimals += 1;
            }

            // Tenths of 9 have no code, so the value rounds up to the next whole number instead.
            if (decimals == 9)
            {
                decimals = 0;
                ones += 1;
            }

            if (ones == 10)
            {
                ones = 0;
                tens += 1;
            }

            // A tens carry can push hundreds to 4, e.g. 399.95 becomes 400.0, and
            // GetCodeForHundreds then rejects it with an exception.
            if (tens == 10)
            {
                tens = 0;
                hundreds += 1;
            }

            return (hundreds, tens, ones, decimals);
        }
    }
}
