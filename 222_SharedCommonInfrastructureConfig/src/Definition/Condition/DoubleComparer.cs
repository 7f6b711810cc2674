/*
 * Condition comparer for doubles that compares with a tolerance of 1e-9, so values closer than
 * that count as equal. Equals and the four ordering operations are all built from the two helpers
 * IsLower and IsGreater.
 */
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum;
using Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure;
using Shared.Common.Infrastructure.ConfigurationEngine.Interface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Condition
{
    internal class DoubleComparer : IConditionComparer
    {
        readonly double _value;
        readonly Operation _op;

        /// <summary>
        /// Differences at or below this tolerance count as neither lower nor greater.
        /// </summary>
        const double ValueDelta = 0.000000001;

        internal DoubleComparer(double value, Operation op)
        {
            _op   = op;
            _value = value;      
        }

        public bool CompareTo(object obj)
        {
            if (!DataTypeParser.TryParseDouble(obj, out double value))
            {
                return false;
            }
            
            switch (this._op)
            {
                case Operation.Equals:
                    // Example with _value 1.0: 1.0000000005 is neither lower nor greater, so it is
                    // equal; 1.00001 is greater.
                    return !IsLower(value, this._value)  && !IsGreater(value, this._value);
                case Operation.GreaterThan:
                    return IsGreater(value, this._value);
                case Operation.GreaterThanOrEquals:
                    return !IsLower(value, this._value);
                case Operation.LowerThan:
                    return IsLower(value, this._value);
                case Operation.LowerThanOrEquals:
                    return !IsGreater(value, this._value);
            }

            // Any other operation never matches.
            return false;
        }

        public override string ToString()
        {
            return $"{_op} {_value}";
        }

        static bool IsLower(double first, double second)
        {
            if (double.IsNaN(first) || double.IsNaN(second))
            {
                return false;
            }

            return second - first > ValueDelta;
        }

        static bool IsGreater(double first, double second)
        {
            if (double.IsNaN(first) || double.IsNaN(second))
            {
                return false;
            }

            return first - ValueDelta > second;
        }
    }
}
