/*
 * An unset ConditionTarget has value zero, which is Option.
 */
namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum
{
    public enum ConditionTarget
    {
        Option,
        OrderNumber,
        ConfigContext
    }
}
