using Shared.Motor.DomainModel.Enums.AlienMotor;

namespace Desktop.Common.Infrastructure.Globalization.EnumTexts;

/// <summary>
///   Extension methods for PowerCableVariant enum
/// </summary>
public static class PowerCableVariantEnumExtension
{
    /// <summary>
    ///     Get the text id for a powerCableVariant enum
    /// </summary>
    /// <param name="variant">The powerCableVariant enum to check</param>
    /// <returns>The text id of the powerCableVariant</returns>
    public static string GetTextId(this PowerCableVariant variant)
    {
        // DeriveFromArticleOrderNumber shares its key with SignalType. Any value not listed falls
        // to the literal fallback, which carries the enum name and is not a text id.
        return variant switch
        {
            PowerCableVariant.UseOrderNumber => "ID_DeriveFromArticleOrderNumber",  // = doesn't matter
            PowerCableVariant.OCC => "ID_OCC",
            PowerCableVariant.WithBrake => "ID_WithBrakeCores",
            PowerCableVariant.WithoutBrake => "ID_WithoutBrakeCores",
            PowerCableVariant.LinearSeparate => "ID_LinearSeparate",
            PowerCableVariant.LinearCombi => "ID_LinearCombi",
            _ => "<unknown variant: " + variant  // should never occur
        };
    }
}
