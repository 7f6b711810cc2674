/*
 * An unset ConditionField has value zero, which is Value.
 */
namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum
{
    public enum ConditionField
    {
        Value,
        Id,
        Enabled
    }
}
