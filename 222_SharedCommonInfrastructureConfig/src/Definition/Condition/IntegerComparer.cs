/*
 * Condition comparer that parses the runtime value as an integer and compares it with the value
 * fixed at construction, with the runtime value on the left. A value that does not parse never
 * matches, and operations other than the five handled return false.
 */
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum;
using Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure;
using Shared.Common.Infrastructure.ConfigurationEngine.Interface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Condition
{
    internal class IntegerComparer : IConditionComparer
    {
        readonly int _value;
        readonly Operation _op;

        internal IntegerComparer(int value, Operation op)
        {
            _op   = op;
            _value = value;      
        }

        public bool CompareTo(object obj)
        {
            if (!DataTypeParser.TryParseInteger(obj, out int value))
            {
                return false;
            }

            switch (_op)
            {
                case Operation.Equals:
                    return value == _value;
                case Operation.GreaterThan:
                    // Example: a comparer built with (10, GreaterThan) returns true for 11 and
                    // false for 10.
                    return value > _value;
                case Operation.GreaterThanOrEquals:
                    return value >= _value;
                case Operation.LowerThan:
                    return value < _value;
                case Operation.LowerThanOrEquals:
                    return value <= _value;
            }

            return false;
        }

        public override string ToString()
        {
            return $"{_op} {_value}";
        }
    }
}
