/*
 * Converts between a cable length in meters and positions 12 to 15 of a 16-character order number.
 * ParseOrderNumber reads hundreds, tens, units and tenths of a meter from those positions.
 * CreateOrderNumber first rounds a length to a step, then splits it into decimeter digits with
 * GetDigitsInReverse and writes them into a base string, checking each one against that base. Both
 * throw ArgumentException on bad input, and TryParse turns that into a false result. No state is
 * kept between calls.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Shared.DQ.DomainModel.Enums;
using Siemens.Sizer.Significance;

namespace Shared.DQ.DomainModel
{
    public class DriveCliqLengthConfigurator
    {
        /// <summary>
        /// Letters used for the digits 0-9 on the tens and units positions, skipping 'I' which is not valid as ordering option.
        /// </summary>
        private static readonly char[] Letters = new[] { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'J', 'K' };

        /// <summary>
        /// Position 12 holds hundreds as a digit counted from '1', so '1' means 0 m and '6' means
        /// 500 m. Position 15 holds tenths counted from '0'. Positions 13 and 14 use Letters.
        /// </summary>
        private const int Position100 = 12;
        private const char FirstChar100 = '1';

        private const int Position10 = 13;
        // letters used

        private const int Position1 = 14;
        // letters used

        private const int Position01 = 15;
        private const char FirstChar01 = '0';

        public bool TryParse(string orderNumber, out double length)
        {
            // Length is set to 0 first, so it has a defined value when false is returned.
            length = 0;
            try
            {
                // Only ArgumentException is caught. A null or wrong-length string, a bad character
                // and a zero length all raise it, so they all give false.
                length = ParseOrderNumber(orderNumber);
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        public double ParseOrderNumber(string orderNumber)
        {
            if (orderNumber == null || orderNumber.Length != 16)
            {
                throw new ArgumentException("Order Number must be 16 characters long: '" + orderNumber + "'", nameof(orderNumber));
            }

            double result = 0.0;
            // Example: positions 12-15 reading "1CD5" give 0*100 + 2*10 + 3 + 5*0.1 = 23.5 m.
            // Tenths stop at 8, so a tenths digit of 9 fails to parse. Hundreds go up to 5.
            result += ParseDigit(orderNumber, Position100, FirstChar100, 0, 5) * 100;
            result += ParseLetter(orderNumber, Position10) * 10;
            result += ParseLetter(orderNumber, Position1);
            result += ParseDigit(orderNumber, Position01, FirstChar01, 0, 8) * 0.1;

            // A zero length throws, so the smallest accepted result is 0.1 m.
            if (Compare.Double.IsEqual(result, 0.0))
            {
                throw new ArgumentException("Order number encoding zero length is not valid: '" + orderNumber + "'", nameof(orderNumber));
            }

            return result;
        }

        private int ParseDigit(string orderNumber, int pos, char firstChar, int min, int max)
        {
            char c = orderNumber[pos];
            // Subtracting firstChar maps the character to its offset. Characters below firstChar
            // give negative values and fail the inclusive min-max check.
            int value = c - firstChar;
            if (value < min || value > max)
            {
                throw new ArgumentException($"Invalid character '{c}' on position {pos} of order number: {orderNumber}", nameof(orderNumber));
            }

            return value;
        }

        private int ParseLetter(string orderNumber, int pos)
        {
            char c = orderNumber[pos];
            // IndexOf gives -1 for any character not in Letters, including 'I'.
            int value = Array.IndexOf(Letters, c);
            if (value < 0)
            {
                throw new ArgumentException($"Invalid character '{c}' on position {pos} of order number: {orderNumber}", nameof(orderNumber));
            }

            return value;
        }

        /// <summary>
        /// Creates the order number for the given base and the determined length.
        /// </summary>
        /// <param name="baseType">The base type which defines fixed values in order number like 6XV1830-6E[][].[][][]-Axx0,[][][][]</param>
        /// <param name="length">The length in meter.</param>
        /// <param name="step">The required step.</param>
        /// <returns>New order number.</returns>
        public string CreateOrderNumber(string baseType, double length, DriveCliqLengthStep step)
        {
            if (baseType == null || baseType.Length != 16)
            {
                throw new ArgumentException("Order Number must be 16 characters long: '" + baseType + "'", nameof(baseType));
            }

            // Rounding happens before encoding, so the step decides how coarse the encoded length
            // is.
            length = RoundUp(length, step);

            // Converts the length to decimeters. Convert.ToInt32 rounds to the nearest integer
            // instead of truncating, so a product such as 234.99999 still becomes 235.
            int len10cm = Convert.ToInt32(length * 10);
            // a decimeter digit of 9 cannot be encoded, so it is rounded up
            int decimeter = len10cm % 10;
            if (decimeter > 8 && decimeter <= 9)
            {
                len10cm++;
            }

            // 5998 is 599.8 m: the hundreds digit tops out at 5 and the tenths digit at 8,
            // matching what ParseOrderNumber accepts.
            if (len10cm < 1 || len10cm > 5998)
            {
                throw new ArgumentException($"The required {length} is outside of supported range 0.1 - 599.8.", nameof(length));
            }

            StringBuilder result = new StringBuilder(baseType);

            // Example: 23.5 m gives 235, whose digits come back as 5,3,2,0. They are written as
            // '5', 'D', 'C' and '1' at positions 15, 14, 13 and 12.
            var digits = GetDigitsInReverse(len10cm).ToList();

            result[Position01] = (char)('0' + digits[0]);
            // A '.' in the base is a free slot. Any other character in the base must equal the one
            // the length requires, otherwise ArgumentException is thrown.
            CheckBaseType(result, baseType, Position01);

            result[Position1] = Letters[digits[1]];
            CheckBaseType(result, baseType, Position1);

            result[Position10] = Letters[digits[2]];
            CheckBaseType(result, baseType, Position10);

            result[Position100] = (char)('1' + digits[3]);
            CheckBaseType(result, baseType, Position100);

            return result.ToString();
        }

        /// <summary>
        /// Yields decimal digits least significant first, then pads with zeros to at least four
        /// values. Zero or negative input yields four zeros.
        /// </summary>
        public static IEnumerable<int> GetDigitsInReverse(int source)
        {
            int count = 0;
            while (source > 0)
            {
                int digit = source % 10;
                source /= 10;
                yield return digit;
                count++;
            }

            while (count < 4)
            {
                yield return 0;
                count++;
            }
        }

        /// <summary>
        /// Round up the length by given step.
        /// </summary>
        /// <param name="length">The required length.</param>
        /// <param name="step">The required step.</param>
        /// <returns>New value of a length max. value depending of passed step.</returns>
        private double RoundUp(double length, DriveCliqLengthStep step)
        {
            double result = length;
            switch (step)
            {
                // Example: 23.45 becomes 23.5.
                case DriveCliqLengthStep.OneDecimeter:
                    result = RoundUp(result, 0.1);
                    break;

                case DriveCliqLengthStep.OneMeterThen5Meters:
                    // Lengths up to and including 20 m round up to whole meters, so 12.3 becomes
                    // 13. Longer lengths round up to multiples of 5, so 21.2 becomes 25. Any other
                    // step value leaves the length unchanged.
                    if (Compare.Double.IsLowerOrEqual(result, 20.0))
                    {
                        result = RoundUp(result, 1.0);
                    }
                    else
                    {
                        result = RoundUp(result, 5.0);
                    }

                    break;
            }

            return result;
        }

        private static double RoundUp(double result, double increment)
        {
            // The distance to the next multiple is added only when the remainder is greater than
            // zero by Compare.Double, so exact multiples stay as they are.
            double mod = result % increment;
            if (Compare.Double.IsGreater(mod, 0.0))
            {
                result = result + increment - mod;
            }

            return result;
        }

        private void CheckBaseType(StringBuilder result, string baseType, int pos)
        {
            char required = baseType[pos];
            if (required != '.' && required != result[pos])
            {
                throw new ArgumentException($"Invalid character '{required}' on position {pos} of base type: {baseType}. It does not match the character required by length", nameof(baseType));
            }
        }
    }
}
