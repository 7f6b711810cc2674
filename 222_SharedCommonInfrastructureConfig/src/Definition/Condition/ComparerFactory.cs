/*
 * Turns a condition's textual value, data type and operation into the matching comparer. The value
 * is parsed once here, so a comparison at run time only parses the other side. Allowed pairs are
 * String with Match or Equals, Integer and Double with Equals and the four ordering operations,
 * Boolean with Equals, and Enum with Equals or Contains. A value that does not parse, or any other
 * pairing, raises a DefinitionException that names the definition line number.
 */
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum;
using Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure;
using Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure.Exception;
using Shared.Common.Infrastructure.ConfigurationEngine.Interface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Condition
{
    internal class ComparerFactory
    {
        public IConditionComparer CreateComparer(string value, DataType type, Operation op, int lineNumber)
        {
            switch (type)
            {
                // String values are not parsed, so no parse error can arise here; Match passes the
                // value on as a regular expression pattern.
                case DataType.String:
                    if (op == Operation.Match)
                    {
                        return new StringMatchComparer(value);
                    }
                    else if (op == Operation.Equals)
                    {
                        return new StringEqualsComparer(value);
                    }

                    // Break leads to the unsupported-operation exception after the switch.
                    break;
                case DataType.Integer:
                    if (op == Operation.Equals ||
                        op == Operation.GreaterThan ||
                        op == Operation.GreaterThanOrEquals ||
                        op == Operation.LowerThan ||
                        op == Operation.LowerThanOrEquals)
                    {
                        // Example: value "5" with GreaterThan yields IntegerComparer(5,
                        // GreaterThan); value "abc" throws with the line number.
                        if (!DataTypeParser.TryParseInteger(value, out int intValue))
                        {
                            throw new DefinitionException($"Condition value '{value}' is not a valid {type}. Line Number: {lineNumber}");
                        }

                        return new IntegerComparer(intValue, op);
                    }
                    break;

                case DataType.Double:

                    if (op == Operation.Equals ||
                        op == Operation.GreaterThan ||
                        op == Operation.GreaterThanOrEquals ||
                        op == Operation.LowerThan ||
                        op == Operation.LowerThanOrEquals)
                    {
                        if (!DataTypeParser.TryParseDouble(value, out double doubleValue))
                        {
                            throw new DefinitionException($"Condition value '{value}' is not a valid {type}. Line Number: {lineNumber}");
                        }

                        return new DoubleComparer(doubleValue, op);
                    }
                    break;

                case DataType.Boolean:
                    if (op == Operation.Equals)
                    {
                        if(!DataTypeParser.TryParseBoolean(value,out var bvalue))
                        {
                            throw new DefinitionException($"Condition value '{value}' is not a valid {type}. Line Number: {lineNumber}");
                        }
                        return new BooleanComparer(bvalue);
                    }
                    break;

                case DataType.Enum:
                    // Contains is accepted only for Enum; the parsed value is a set of strings.
                    if (op == Operation.Equals || op == Operation.Contains)
                    {
                        if (!DataTypeParser.TryParseEnum(value, out var set))
                        {
                            throw new DefinitionException($"Condition value '{value}' is not a valid {type}. Line Number: {lineNumber}");
                        }
                        return new EnumComparer(set, op);
                    }
                    break;
            }

            // Reached by every unsupported type and operation pair, for example String with
            // GreaterThan.
            throw new DefinitionException($"Condition operation '{op}' does not supported '{type}' types. Line Number: {lineNumber}");
        }
    }
}
