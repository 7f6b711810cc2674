using Shared.Cable.DomainModel;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.Infrastructure.Globalization;

/// <summary>
/// Text ids of the cable enums for display (the cable counterpart of the converter and common
/// enum text extensions).
/// </summary>
public static class CableEnumExtensions
{
    /// <summary>
    /// Gets the text id for a pre-assembling type ("ID_PreAssemblingType_" + member name), or null
    /// for a value that is no member.
    /// </summary>
    public static string? GetTextId(this PreAssemblingType preAssemblingType)
    {
        switch (preAssemblingType)
        {
            case PreAssemblingType.PAT_PREASSEMBLED:
                return "ID_PreAssemblingType_PAT_PREASSEMBLED";

            case PreAssemblingType.PAT_PREASSEMBLED_SEPARATE_CONNECTORS:
                return "ID_PreAssemblingType_PAT_PREASSEMBLED_SEPARATE_CONNECTORS";

            case PreAssemblingType.PAT_NO:
                return "ID_PreAssemblingType_PAT_NO";
        }

        return null;
    }

    /// <summary>
    /// The translated text of a pre-assembling type (the id itself where no translation exists;
    /// empty for a value that is no member).
    /// </summary>
    public static string GetTranslatedText(this PreAssemblingType preAssemblingType, ISizerGlobalization globalization)
    {
        string? textId = preAssemblingType.GetTextId();
        return textId == null ? string.Empty : globalization.GetTranslatedText(textId, true);
    }
}
