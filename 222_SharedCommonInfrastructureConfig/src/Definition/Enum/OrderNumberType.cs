/*
 * MLFB is the only member, so it is also the default.
 */
namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum
{
    public enum OrderNumberType
    {
        MLFB
    }
}
