/*
 * The comparisons Match to Contains come first, followed by And, Or, Xor and Not; an unset value
 * is Match.
 */
namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum
{
    public enum Operation
    {
        Match,
        Equals,
        GreaterThan,
        GreaterThanOrEquals,
        LowerThan,
        LowerThanOrEquals,
        Contains,
        And,
        Or,
        Xor,
        Not
    }
}
