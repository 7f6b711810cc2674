/*
 * Converts configuration values, given either as strings or as already-typed objects, into the
 * value for a DataType. TryParse picks one typed helper per data type. Each object overload
 * returns a value that already has the right type directly. Otherwise it formats the value with
 * the invariant culture and reuses the string overload, so both kinds of input follow the same
 * parsing rules. Numbers are always read with the invariant culture, so results never depend on
 * the current thread culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure
{
    internal class DataTypeParser
    {
        public static bool TryParse(string input, DataType dataType, out object result)
        {
            // Any DataType without a case here falls through to the null result and false.
            switch (dataType)
            {
                case DataType.String:
                    // String always succeeds, even for a null or empty input, which is passed
                    // through unchanged.
                    result = input;
                    return true;
                case DataType.Boolean:
                    bool resultBool;
                    var parseableBool = TryParseBoolean(input, out resultBool);
                    // The helper's default is assigned first, but on failure the break leads to
                    // the reset below, so callers get null rather than false or 0.
                    result = resultBool;
                    if (parseableBool)
                    {
                        return true;
                    }

                    break;
                case DataType.Integer:
                    int resultInt;
                    var parseableInt = TryParseInteger(input, out resultInt);
                    result = resultInt;
                    if (parseableInt)
                    {
                        return true;
                    }

                    break;
                case DataType.Double:
                    double resultDouble;
                    var parseableInt64 = TryParseDouble(input, out resultDouble);
                    result = resultDouble;
                    if (parseableInt64)
                    {
                        return true;
                    }

                    break;
                case DataType.Enum:
                    ISet<string> resultSet;
                    var parseableSet = TryParseEnum(input, out resultSet);
                    result = resultSet;
                    if (parseableSet)
                    {
                        return true;
                    }

                    break;
            }

            result = null;
            return false;
        }

        public static bool TryParseInteger(string input, out int result)
        {
            if (string.IsNullOrEmpty(input))
            {
                result = 0;
                return false;
            }

            // NumberStyles.Any allows signs, whitespace, group separators and more, so "1,000"
            // gives 1000, while a value with a real fraction such as "1.5" fails instead of being
            // truncated.
            return int.TryParse(input, NumberStyles.Any, CultureInfo.InvariantCulture, out result);
        }

        public static bool TryParseInteger(object input, out int result)
        {
            if (input == null)
            {
                result = 0;
                return false;
            }

            // An int that is already boxed is returned as is; other numeric types, such as a boxed
            // long 5, go through the invariant text "5" and the string overload.
            if (input is int)
            {
                var intResult = (int)input;
                result = intResult;
                return true;
            }

            return TryParseInteger(Convert.ToString(input, CultureInfo.InvariantCulture), out result);
        }

        public static bool TryParseDouble(string input, out double result)
        {
            if (string.IsNullOrEmpty(input))
            {
                result = 0;
                return false;
            }

            // With the invariant culture '.' is the decimal point and ',' the group separator, so
            // "1.5" is 1.5 and "1,5" is 15 whatever the current culture is.
            return double.TryParse(input, NumberStyles.Any, CultureInfo.InvariantCulture, out result);
        }

        public static bool TryParseDouble(object input, out double result)
        {
            if (input == null)
            {
                result = 0;
                return false;
            }

            if (input is double)
            {
                var intResult = (double)input;
                result = intResult;
                return true;
            }

            return TryParseDouble(Convert.ToString(input, CultureInfo.InvariantCulture), out result);
        }

        public static bool TryParseBoolean(string input, out bool result)
        {
            if (string.IsNullOrEmpty(input))
            {
                result = false;
                return false;
            }

            // bool.TryParse accepts only "True" or "False" in any letter case, with surrounding
            // whitespace allowed; "1" or "yes" fail.
            return bool.TryParse(input, out result);
        }

        public static bool TryParseBoolean(object input, out bool result)
        {
            if (input == null)
            {
                result = false;
                return false;
            }

            if (input is bool)
            {
                var boolResult = (bool)input;
                result = boolResult;
                return true;
            }

            return TryParseBoolean(Convert.ToString(input, CultureInfo.InvariantCulture), out result);
        }

        public static bool TryParseEnum(string input, out ISet<string> result)
        {
            if (string.IsNullOrEmpty(input))
            {
                // The failure path still hands back an empty set, though TryParse replaces it with
                // null.
                result = new HashSet<string>();
                return false;
            }

            // Values are separated by '|'; empty segments are dropped and duplicates collapse, so
            // "A||B|A" gives {A, B}, and "|" gives an empty set that still counts as success.
            var splitString = input.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            result = new HashSet<string>(splitString);
            return true;
        }

        public static bool TryParseEnum(object input, out ISet<string> result)
        {
            if (input == null)
            {
                result = new HashSet<string>();
                return false;
            }

            if (input is ISet<string> inputSet)
            {
                // An existing set is returned by reference, not copied, so later changes to the
                // result also change the caller's input.
                result = inputSet;
                return true;
            }

            return TryParseEnum(Convert.ToString(input, CultureInfo.InvariantCulture), out result);
        }
    }
}
