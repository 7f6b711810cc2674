/*
 * Digit and DigitWithQuantity go into the order number digits, and Parent defers to the nearest
 * ancestor that is not Parent.
 */
namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum
{
    public enum OutputType
    {
        None,
        Digit,
        ShortOption,
        Parent,
        Quantity,
        DigitWithQuantity
    }
}
