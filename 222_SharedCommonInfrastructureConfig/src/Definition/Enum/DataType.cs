/*
 * An unset DataType has value zero, which is String.
 */
namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum
{
    public enum DataType
    {
        String,
        Boolean,
        Integer,
        Double,
        Enum
    }
}
