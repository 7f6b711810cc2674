using Shared.Common.DomainModel.Commons.Enums;
namespace Desktop.Converter.Infrastructure.Globalization;

/// <summary>
/// Provides extension methods for the LineModule enum
/// </summary>
public static class LineModuleEnumExtension
{
    /// <summary>
    /// Gets the text identifier from  line module.
    /// </summary>
    /// <param name="lineModule">The line module.</param>
    public static string? GetTextId(this LineModule lineModule)
    {
        // Starts empty, so unlisted values return an empty string and the method never returns
        // null despite its nullable return type.
        string textId = string.Empty;
        switch (lineModule)
        {
            case LineModule.Active:
                textId = "ID_LineModule_ALM";
                break;
            case LineModule.Basic:
                // ALMBaseInfeed uses the BLM key, so the key does not follow the member name.
                textId = "ID_LineModule_BLM";
                break;
            case LineModule.Smart:
                textId = "ID_LineModule_SLM";
                break;
        }

        return textId;
    }

    /// <summary>
    /// Gets the full text identifier from the lineModule.
    /// </summary>
    /// <param name="lineModule">The line module.</param>
    public static string? GetFullTextId(this LineModule lineModule)
    {
        // As in GetTextId, unlisted values yield an empty string and never null.
        string textId = string.Empty;
        switch (lineModule)
        {
            case LineModule.Active:
                textId = "ID_CU_ALM_Abbreviation_Meaning";
                break;
            case LineModule.Basic:
                // ALMBaseInfeed again uses the BLM key, keeping this method aligned with
                // GetTextId.
                textId = "ID_CU_BLM_Abbreviation_Meaning";
                break;
            case LineModule.Smart:
                textId = "ID_CU_SLM_Abbreviation_Meaning";
                break;
        }
        return textId;
    }
}
