/*
 * Holds one typed data value, tagged by Type, with one slot per supported kind: string, int,
 * double, bool and enum. Only the slot matching Type carries meaning; the others keep their
 * defaults. The comparison methods back rule-style checks, and their list forms take a fixed
 * number of operands. IsEqual and StartsWith take exactly one, the disjunctions more than one,
 * IsInRange two and the ordering checks at least one; when the count does not match they answer
 * false. Operands of a different Type never match, while ordering or range checks on strings,
 * bools or enums throw. PmdValueFactory builds instances from raw text, and ToString renders the
 * active slot.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Dalrilin.PmdDataLib.Common
{
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    public class PmdValue : IFormattable
    {
        private const string m_StrUnknownPmdValueType = "PmdValue: unknown PmdValueType ";

        /// <summary>
        /// The only public setter, so a value's Type can be changed after construction without
        /// touching the slots.
        /// </summary>
        public PmdValueType Type { get; set; }

        public string StringValue { get; private set; }

        public int IntValue { get; private set; }

        public double DoubleValue { get; private set; }

        public bool BoolValue { get; private set; }

        /// <summary>
        /// Stays null except after the enum or copy constructor; the private constructor gives it
        /// no default.
        /// </summary>
        public Enum EnumValue { get; private set; }


        /// <summary>
        /// Gives every constructor except the five-argument one a None type and neutral slot values
        /// before the specific slot is set.
        /// </summary>
        private PmdValue()
        {
            Type = PmdValueType.None;
            StringValue = "";
            IntValue = 0;
            DoubleValue = 0;
            BoolValue = false;
        }

        /// <summary>
        /// A null source does not throw; the copy is left with Type None and default slots.
        /// </summary>
        public PmdValue(PmdValue pmdValue)
            : this()
        {
            if (pmdValue != null)
            {
                Type = pmdValue.Type;
                StringValue = new string(pmdValue.StringValue);
                IntValue = pmdValue.IntValue;
                DoubleValue = pmdValue.DoubleValue;
                BoolValue = pmdValue.BoolValue;
                EnumValue = pmdValue.EnumValue;
            }
        }

        public PmdValue(string value)
            : this()
        {
            Type = PmdValueType.PmdString;
            StringValue = value;
        }

        public PmdValue(int value)
            : this()
        {
            Type = PmdValueType.PmdInt;
            IntValue = value;
        }

        public PmdValue(double value)
            : this()
        {
            Type = PmdValueType.PmdDouble;
            DoubleValue = value;
        }

        public PmdValue(bool value)
            : this()
        {
            Type = PmdValueType.PmdBool;
            BoolValue = value;
        }

        public PmdValue(Enum enumValue)
            : this()
        {
            Type = PmdValueType.PmdEnum;
            EnumValue = enumValue;
        }

        /// <summary>
        /// Does not chain to the private constructor, so EnumValue stays null; the factory uses it
        /// for PmdNoData and PmdEmpty values.
        /// </summary>
        public PmdValue(PmdValueType type, string stringValue, int intValue, double doubleValue, bool boolValue)
        {
            Type = type;
            StringValue = stringValue;
            IntValue = intValue;
            DoubleValue = doubleValue;
            BoolValue = boolValue;
        }

        /// <summary>
        /// True only for a list of exactly one element that equals this value; null, empty or
        /// longer lists give false.
        /// </summary>
        public bool IsEqual(IList<PmdValue> compareValues)
        {
            bool result = false;

            if (compareValues != null && compareValues.Count == 1)
            {
                result = IsEqual(compareValues[0]);
            }

            return result;
        }

        /// <summary>
        /// True if any of at least two elements equals this value; a one-element list returns false
        /// even when it matches. The loop does not stop at the first match, which does not change
        /// the result.
        /// </summary>
        public bool IsEqualDisjunction(IList<PmdValue> compareValues)
        {
            bool result = false;

            if (compareValues != null && compareValues.Count > 1)
            {
                foreach (PmdValue element in compareValues)
                {
                    if (IsEqual(element))
                        result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// True when none of at least two elements equals this value, e.g. 3 against [1, 2] gives
        /// true and against [3, 4] gives false; null or shorter lists give false rather than true.
        /// </summary>
        public bool IsNotEqualDisjunction(IList<PmdValue> compareValues)
        {
            bool result = false;

            if (compareValues != null && compareValues.Count > 1)
            {
                result = true;
                foreach (PmdValue element in compareValues)
                {
                    if (IsEqual(element))
                        result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Like IsEqualDisjunction, but with the prefix test of StartsWith(PmdValue) on each
        /// element.
        /// </summary>
        public bool StartsWithDisjunction(IList<PmdValue> compareValues)
        {
            bool result = false;

            if (compareValues != null && compareValues.Count > 1)
            {
                foreach (PmdValue element in compareValues)
                {
                    if (StartsWith(element))
                        result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Exactly one element is required here, mirroring IsEqual(IList).
        /// </summary>
        public bool StartsWith(IList<PmdValue> compareValues)
        {
            bool result = false;

            if (compareValues != null && compareValues.Count == 1)
            {
                result = StartsWith(compareValues[0]);
            }

            return result;
        }

        /// <summary>
        /// Only string values of the same Type are tested, ignoring case, so "ABC12" starts with
        /// "abc"; every other type gives false.
        /// </summary>
        public bool StartsWith(PmdValue compareValue)
        {
            bool result = false;

            if (compareValue != null && Type == compareValue.Type)
            {

                if (Type == PmdValueType.PmdString)
                {
                    result = StringValue.StartsWith(compareValue.StringValue, StringComparison.InvariantCultureIgnoreCase);
                }
            }

            return result;
        }

        /// <summary>
        /// Values of different Type are never equal; None, PmdEmpty and PmdNoData fall to the
        /// default branch, so two empty values also compare unequal.
        /// </summary>
        public bool IsEqual(PmdValue compareValue)
        {
            bool result = false;
            if (compareValue != null && Type == compareValue.Type)
            {
                switch (Type)
                {
                    case PmdValueType.PmdString:
                        // Case-insensitive, so "Abc" equals "aBC".
                        result = StringValue.Equals(compareValue.StringValue, StringComparison.InvariantCultureIgnoreCase);
                        break;
                    case PmdValueType.PmdInt:
                        result = IntValue.Equals(compareValue.IntValue);
                        break;
                    case PmdValueType.PmdDouble:
                        // Exact comparison with no tolerance, so a sum such as 0.1 + 0.2 does not
                        // equal 0.3.
                        result = DoubleValue.Equals(compareValue.DoubleValue);
                        break;
                    case PmdValueType.PmdBool:
                        result = BoolValue.Equals(compareValue.BoolValue);
                        break;
                    case PmdValueType.PmdEnum:
                        // Boxed enum comparison checks the enum type as well as the number, so
                        // members of two enum types with the same number differ.
                        result = EnumValue.Equals(compareValue.EnumValue);
                        break;
                    default:
                        break;
                }

            }

            return result;
        }

        /// <summary>
        /// Uses only the first element and ignores any others.
        /// </summary>
        public bool IsGreaterOrEqual(IList<PmdValue> compareValues)
        {
            bool result = false;

            if (compareValues != null && compareValues.Count > 0)
            {
                result = IsGreaterOrEqual(compareValues[0]);
            }

            return result;
        }

        public bool IsGreaterOrEqual(PmdValue compareValue)
        {
            bool result = false;

            // A Type mismatch returns false before the switch, so the throwing cases fire only
            // when both sides share an unsupported type.
            if (compareValue != null && Type == compareValue.Type)
            {
                switch (Type)
                {
                    case PmdValueType.PmdString:
                        throw new InvalidOperationException("PmdValue: IsGreaterOrEqual not defined for PmdString, Value=" + compareValue.StringValue);

                    case PmdValueType.PmdInt:
                        result = IntValue >= compareValue.IntValue;
                        break;

                    case PmdValueType.PmdDouble:
                        result = DoubleValue >= compareValue.DoubleValue;
                        break;

                    case PmdValueType.PmdBool:
                        throw new InvalidOperationException("PmdValue: IsGreaterOrEqual not defined for PmdBool, Value=" + compareValue.BoolValue);

                    case PmdValueType.PmdEnum:
                        throw new InvalidOperationException("PmdValue: IsGreaterOrEqual not defined for PmdEnum, Value=" + compareValue.EnumValue?.ToString());

                    default:
                        throw new InvalidOperationException(m_StrUnknownPmdValueType + Type);
                }
            }

            return result;
        }

        /// <summary>
        /// Mirror of IsGreaterOrEqual: first element only, inclusive comparison.
        /// </summary>
        public bool IsSmallerOrEqual(IList<PmdValue> compareValues)
        {
            bool result = false;

            if (compareValues != null && compareValues.Count > 0)
            {
                result = IsSmallerOrEqual(compareValues[0]);
            }

            return result;
        }

        public bool IsSmallerOrEqual(PmdValue compareValue)
        {
            bool result = false;

            // Same rule as IsGreaterOrEqual: a Type mismatch returns false instead of throwing.
            if (compareValue != null && Type == compareValue.Type)
            {
                switch (Type)
                {
                    case PmdValueType.PmdString:
                        throw new InvalidOperationException("PmdValue: IsGreaterOrEqual not defined for PmdString, Value=" + compareValue.StringValue);

                    case PmdValueType.PmdInt:
                        result = IntValue <= compareValue.IntValue;
                        break;

                    case PmdValueType.PmdDouble:
                        result = DoubleValue <= compareValue.DoubleValue;
                        break;

                    case PmdValueType.PmdBool:
                        throw new InvalidOperationException("PmdValue: IsGreaterOrEqual not defined for PmdBool, Value=" + compareValue.BoolValue);

                    case PmdValueType.PmdEnum:
                        throw new InvalidOperationException("PmdValue: IsGreaterOrEqual not defined for PmdEnum, Value=" + compareValue.EnumValue?.ToString());

                    default:
                        throw new InvalidOperationException(m_StrUnknownPmdValueType + Type);
                }
            }

            return result;
        }

        /// <summary>
        /// Allowed only for enum, int, PmdNoData and PmdEmpty values; for the last two no element
        /// can match, so the result is false.
        /// </summary>
        public bool IsContainedInList(IList<PmdValue> compareValues)
        {
            bool result = false;

            if (Type != PmdValueType.PmdEnum && Type != PmdValueType.PmdInt && Type != PmdValueType.PmdNoData && Type != PmdValueType.PmdEmpty)
            {
                throw new InvalidOperationException($"PmdValue: IsContainedInList is only defined for PmdEnum, PmdInt, this.Value={this}");
            }

            if (compareValues != null && compareValues.Count > 0)
            {
                foreach (PmdValue value in compareValues)
                {
                    // Element Types are not checked: for an int value each element's IntValue is
                    // compared whatever that element's Type is, and the first match ends the loop.
                    if (Type == PmdValueType.PmdEnum && value.EnumValue.Equals(EnumValue) ||
                        Type == PmdValueType.PmdInt && value.IntValue == IntValue)
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Needs exactly two elements; both bounds are inclusive, so 5 against [5, 10] gives true
        /// and 11 gives false.
        /// </summary>
        public bool IsInRange(IList<PmdValue> compareValues)
        {
            bool result = false;

            // 0: Untergrenze
            // 1: Obergrenze
            if (compareValues != null && compareValues.Count == 2)
            {
                var minValue = compareValues[0];
                var maxValue = compareValues[1];

                // Only the lower bound's Type is compared with this value's Type; a mismatch
                // returns false.
                if (Type == minValue.Type)
                {
                    switch (Type)
                    {
                        case PmdValueType.PmdString:
                            throw new InvalidOperationException("PmdValue: IsInRange not defined for PmdString, Value=" + minValue.StringValue);

                        case PmdValueType.PmdInt:
                            result = minValue.IntValue <= IntValue && IntValue <= maxValue.IntValue;
                            break;

                        case PmdValueType.PmdDouble:
                            result = minValue.DoubleValue <= DoubleValue && DoubleValue <= maxValue.DoubleValue;
                            break;

                        case PmdValueType.PmdBool:
                            throw new InvalidOperationException("PmdValue: IsInRange not defined for PmdBool, Value=" + minValue.StringValue);

                        case PmdValueType.PmdEnum:
                            throw new InvalidOperationException("PmdValue: IsInRange not defined for PmdEnum, Value=" + minValue.StringValue);

                        default:
                            throw new InvalidOperationException(m_StrUnknownPmdValueType + Type);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// PmdEmpty and PmdNoData count as matches without looking at the list; otherwise this
        /// behaves like IsEqual on a one-element list.
        /// </summary>
        public bool IsEmptyOrNoDataOrEqual(IList<PmdValue> compareValues)
        {
            bool result = (Type == PmdValueType.PmdEmpty || Type == PmdValueType.PmdNoData);

            if (!result && compareValues != null && compareValues.Count == 1)
            {
                result = IsEqual(compareValues[0]);
            }

            return result;
        }

        /// <summary>
        /// Raises the active numeric slot to its type's maximum while Type stays unchanged; every
        /// other type throws.
        /// </summary>
        public void SetToMaxValue()
        {
            switch (Type)
            {
                case PmdValueType.PmdInt:
                    IntValue = Int32.MaxValue;
                    break;
                case PmdValueType.PmdDouble:
                    DoubleValue = Double.MaxValue;
                    break;
                default:
                    throw new InvalidOperationException($"PmdValue: SetToMaxValue not supported for PmdValueType {Type}");
            }
        }

        /// <summary>
        /// Doubles are rounded to two decimals before formatting, so 3.14159 prints as "3.14".
        /// Format is ignored for bools and enums, and None, PmdEmpty and PmdNoData render as an
        /// empty string.
        /// </summary>
        public string ToString(string? format, IFormatProvider? formatProvider)
        {
            var result = Type switch
            {
                PmdValueType.PmdString => StringValue,
                PmdValueType.PmdBool => BoolValue.ToString(formatProvider),
                PmdValueType.PmdDouble => Math.Round(DoubleValue, 2).ToString(format, formatProvider),
                PmdValueType.PmdInt => IntValue.ToString(format, formatProvider),
                PmdValueType.PmdEnum => EnumValue.ToString(),
                _ => String.Empty,
            };
            return result;
        }

        public string ToString(IFormatProvider? formatProvider)
        {
            return ToString(null, formatProvider);
        }

        /// <summary>
        /// Uses the current culture, so a double prints with a comma separator, e.g. "3,14", under
        /// cultures that use one.
        /// </summary>
        public override string ToString()
        {
            return ToString(System.Globalization.CultureInfo.CurrentCulture);
        }
    }
}
