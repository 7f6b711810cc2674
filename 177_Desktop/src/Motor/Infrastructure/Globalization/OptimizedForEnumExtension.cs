using Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.Infrastructure.Globalization;

/// <summary>
///   Extension methods for Configuring enum
/// </summary>
public static class OptimizedForEnumExtension
{
    /// <summary>
    ///     Get the text id of a configuring enum
    /// </summary>
    /// <param name="optimizing">The configuring enum to make the text from</param>
    /// <returns>The text id of a optimizing for enum</returns>
    public static string GetTextId(this OptimizedFor optimizing)
    {
        // An unlisted value returns an empty string.
        var result = "";
        switch (optimizing)
        {
            case OptimizedFor.Performance:
                result = "ID_Performance";
                break;
            case OptimizedFor.EnergyEfficiency:
                result = "ID_EnergyEfficiency";
                break;
        }
        return result;
    }
}
