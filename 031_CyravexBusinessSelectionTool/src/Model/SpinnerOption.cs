/*
 * Selection option for a numeric spinner. Min, Max, StepSize, Value and ValueCondition are kept as
 * strings in the base class indexer under the PropertyNames keys, while DecimalPlace is a plain
 * get-only property filled by the full constructor. CheckValue converts the stored Value to a
 * numeric type and compares it with an argument according to ValueCondition. The ValueCondition
 * setter accepts only the names from GetAllConstants, and every constructor stamps Type with the
 * class name.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Cyravex.Business.SelectionTool.Model
{
    [Serializable]
    public class SpinnerOption : SelectionOption
    {
        public SpinnerOption(string selectionTypeId) : base(selectionTypeId)
        {
            Type = nameof(SpinnerOption);
        }

        /// <summary>
        /// ValueCondition is assigned through its validating setter, so an unknown condition string
        /// throws PropertySetterException during construction. StepSize defaults to "1" and
        /// DecimalPlace to 0.
        /// </summary>
        public SpinnerOption(string selectionTypeId, string tableColumn, string tableValue, string min, string max, string valueCondition, string stepSize = "1", int decimalPlace = 0)
            : base(selectionTypeId, tableColumn, tableValue)
        {
            Type = nameof(SpinnerOption);
            Min = min;
            Max = max;
            ValueCondition = valueCondition;
            StepSize = stepSize;
            DecimalPlace = decimalPlace;
        }

        /// <summary>
        /// Deserialization constructor; the indexed properties come back through the base
        /// constructor, and only Type is set again here.
        /// </summary>
        protected SpinnerOption(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Type = nameof(SpinnerOption);
        }

        /// <summary>
        /// Compares the stored Value against the argument, so Bigger means the stored Value is
        /// greater than the given value. Equal means the stored Value equals the given value.
        /// </summary>
        public bool CheckValue<T>(T value)
        {
            // Rejects a non-numeric argument with ArgumentException before the stored Value is
            // read.
            if (!value.IsNumeric())
            {
                throw new ArgumentException("value is not a number");
            }

            // Converts the stored Value string to the caller's numeric type T so both operands
            // share one type.
            var numValue = Value.ToType<T>();

            switch (ValueCondition)
            {
                // The stored Value is the left operand. With Value "5", Bigger and an argument of
                // 3, the result is 5 > 3, which is true.
                case PropertyValues.ValueConditions.Bigger:
                    return numValue.GreaterThan(value);

                case PropertyValues.ValueConditions.BiggerOrEqual:
                    return numValue.GreaterThanOrEqual(value);

                case PropertyValues.ValueConditions.Smaller:
                    return numValue.LessThan(value);

                case PropertyValues.ValueConditions.SmallerOrEqualOrNull:
                    throw new NotImplementedException("SmallerOrEqualOrNull is not implemented");

                case PropertyValues.ValueConditions.SmallerOrEqual:
                    return numValue.LessThanOrEqual(value);

                case PropertyValues.ValueConditions.Equal:
                    // Equal is expressed as both greater-or-equal and less-or-equal holding
                    // together.
                    return numValue.GreaterThanOrEqual(value) && numValue.LessThanOrEqual(value);
            }

            // A ValueCondition that matches none of the cases, including null, ends here with
            // SpinnerOptionException.
            throw new SpinnerOptionException("illegal ValueCondition");
        }

        /// <summary>
        /// T cannot be inferred from a string, so callers name it, as in
        /// CheckValue&lt;double&gt;("3.5"). The converted T value then resolves to the generic
        /// overload above.
        /// </summary>
        public bool CheckValue<T>(string value)
        {
            if (!value.IsNumeric())
            {
                throw new ArgumentException("value is not a number");
            }

            var val = value.ToType<T>();
            return CheckValue(val);
        }

        public int DecimalPlace { get; }

        /// <summary>
        /// These indexer-backed properties read with "as string", so a stored non-string value
        /// reads as null, and their setters store any value without checks.
        /// </summary>
        public string Max
        {
            get => this[PropertyNames.Max] as string;
            set => this[PropertyNames.Max] = value;
        }

        public string Min
        {
            get => this[PropertyNames.Min] as string;
            set => this[PropertyNames.Min] = value;
        }


        public string StepSize
        {
            get => this[PropertyNames.StepSize] as string;
            set => this[PropertyNames.StepSize] = value;
        }

        public string Value
        {
            get => this[PropertyNames.Value] as string;
            set => this[PropertyNames.Value] = value;
        }

        public string ValueCondition
        {
            get => this[PropertyNames.ValueCondition] as string;
            set
            {
                // The check is an exact, case-sensitive string comparison against the six
                // constants, so null or "bigger" throws.
                if (!PropertyValues.ValueConditions.GetAllConstants().Any(c => c == value))
                {
                    throw new PropertySetterException(() => ValueCondition, value);
                }

                this[PropertyNames.ValueCondition] = value;
            }
        }

        #region nested types

        /// <summary>
        /// Nested constants that name the allowed ValueCondition strings.
        /// </summary>
        public struct PropertyValues
        {
            public struct ValueConditions
            {
                public const string Bigger             = "Bigger";
                public const string BiggerOrEqual      = "BiggerOrEqual";
                public const string Smaller            = "Smaller";
                public const string SmallerOrEqualOrNull = "SmallerOrEqualOrNull";
                public const string SmallerOrEqual     = "SmallerOrEqual";
                public const string Equal              = "Equal";
                /// <summary>
                /// Yields all six conditions. The yield order differs from the declaration order,
                /// but the setter's Any check does not depend on order.
                /// </summary>
                public static System.Collections.Generic.IEnumerable<string> GetAllConstants()
                {
                    yield return Bigger;
                    yield return BiggerOrEqual;
                    yield return Smaller;
                    yield return SmallerOrEqual;
                    yield return SmallerOrEqualOrNull;
                    yield return Equal;
                }
            }
        }

        /// <summary>
        /// Indexer keys, each equal to its property name through nameof.
        /// </summary>
        public struct PropertyNames
        {
            public const string StepSize       = nameof(StepSize);
            public const string Max            = nameof(Max);
            public const string Min            = nameof(Min);
            public const string Value          = nameof(Value);
            public const string ValueCondition = nameof(ValueCondition);
            public const string DecimalPlace   = nameof(DecimalPlace);
        }
        #endregion nested types
    }
}
