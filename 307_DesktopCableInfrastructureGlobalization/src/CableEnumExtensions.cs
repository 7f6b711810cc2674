using Shared.Cable.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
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

    /// <summary>
    /// Gets the text id of a cable connection ("ID_CableConnectionType_" + member name): the hint
    /// that this connection is not supported. Null for a value that is no member.
    /// </summary>
    public static string? GetTextId(this CableConnectionType cableConnectionType)
    {
        return Enum.IsDefined(cableConnectionType) ? "ID_CableConnectionType_" + cableConnectionType : null;
    }

    /// <summary>
    /// Gets the text id of the hint that a connection of this type can be added
    /// ("ID_CableConnectionType_" + member name + "_AddCommand"). Null for a value that is no member.
    /// </summary>
    public static string? GetTextIdForAddCommand(this CableConnectionType cableConnectionType)
    {
        return Enum.IsDefined(cableConnectionType) ? "ID_CableConnectionType_" + cableConnectionType + "_AddCommand" : null;
    }

    /// <summary>
    /// Gets the text id of a cable segment ("ID_CableVariant_" + member name), or null for a value
    /// that is no member.
    /// </summary>
    public static string? GetTextId(this CableVariant cableVariant)
    {
        return Enum.IsDefined(cableVariant) ? "ID_CableVariant_" + cableVariant : null;
    }
}
