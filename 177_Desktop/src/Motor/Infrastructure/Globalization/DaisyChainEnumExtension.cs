using Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.Infrastructure.Globalization;

/// <summary>
///   Extension methods for DaisyChain enum
/// </summary>
public static class DaisyChainEnumExtension
{
    /// <summary>
    ///     Get the text id for a daisyChain enum
    /// </summary>
    /// <param name="daisyChain">The daisyChain enum to make the text from</param>
    /// <returns>The text id of a daisyChain enum</returns>
    public static string GetTextId(this DaisyChain daisyChain)
    {
        // Shares ID_no and ID_yes with other yes/no enums. An unlisted value returns an empty
        // string.
        var result = "";
        switch (daisyChain)
        {
            case DaisyChain.No:
                result = "ID_no";
                break;
            case DaisyChain.Yes:
                result = "ID_yes";
                break;
        }
        return result;

    }
}
