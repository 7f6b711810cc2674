/*
 * InputConfigData.Function holds one of these three values; an unset value is Start.
 */
namespace Shared.Common.Infrastructure.ConfigurationEngine.Interface
{
    public enum ConfigFunction
    {
        Start,
        Get,
        Change
    }
}
