/*
 * Condition comparer that tests whether a runtime value, parsed as a boolean, equals the value
 * fixed at construction; a value that does not parse never matches.
 */
using Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure;
using Shared.Common.Infrastructure.ConfigurationEngine.Interface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Condition
{
    internal class BooleanComparer : IConditionComparer
    {
        readonly bool _value;

        internal BooleanComparer(bool value)
        {
                      _value = value;      
        }

        public bool CompareTo(object obj)
        {
            if (!DataTypeParser.TryParseBoolean(obj, out bool value))
            {
                return false;
            }

            return _value == value;
        }

        public override string ToString()
        {
            // Readable text of the condition, for example "Equals True".
            return $"Equals {_value}";
        }
    }
}
