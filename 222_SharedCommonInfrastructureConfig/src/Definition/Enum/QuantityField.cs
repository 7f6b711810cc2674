/*
 * With None a choice's fixed Quantity counts; with Input the parsed Input text counts, or zero.
 */
namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum
{
    public enum QuantityField
    {
        None,
        Input
    }
}
