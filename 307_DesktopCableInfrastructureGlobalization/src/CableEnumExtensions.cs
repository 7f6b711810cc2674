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

    /// <summary>
    /// Gets the text id of a signal connection variant ("ID_SignalConnectionType" + its kind); the
    /// cabinet-option SMC variants get the "CabinetOption" ids. Null for a value that is no member.
    /// </summary>
    public static string? GetTextId(this SignalConnectionType signalConnectionType)
    {
        return signalConnectionType switch
        {
            SignalConnectionType.UNKNOWN => "ID_SignalConnectionTypeUnknown",
            SignalConnectionType.SIG_INT_M12HTL => "ID_SignalConnectionTypeIntegratedViaM12_HTL",
            SignalConnectionType.SIG_INT_M12SSI => "ID_SignalConnectionTypeIntegratedViaM12_SSI",
            SignalConnectionType.SIG_INT_M12HTL_M12SSI => "ID_SignalConnectionTypeIntegratedViaM12_HTL_SSI",
            SignalConnectionType.SIG_INT_TERMINALS => "ID_SignalConnectionTypeIntegratedViaTerminals",
            SignalConnectionType.SIG_INT_SUBD => "ID_SignalConnectionTypeIntegratedViaSubD",
            SignalConnectionType.SIG_INT_TERMINALS_SUBD => "ID_SignalConnectionTypeIntegratedViaTerminalsSubD",
            SignalConnectionType.SIG_SMC10 or SignalConnectionType.SIG_SMC20 or SignalConnectionType.SIG_SMC30_SUBD => "ID_SignalConnectionTypeSmcViaSubD",
            SignalConnectionType.SIG_SMC30_TERMINALS => "ID_SignalConnectionTypeSmcViaTerminals",
            SignalConnectionType.SIG_SMC30_TERMINALS_SUBD => "ID_SignalConnectionTypeSmsViaTerminalsSubD",
            SignalConnectionType.SIG_INT_SMC10 or SignalConnectionType.SIG_INT_SMC20 or SignalConnectionType.SIG_INT_SMC30_SUBD => "ID_SignalConnectionTypeSmcViaSubDCabinetOption",
            SignalConnectionType.SIG_INT_SMC30_TERMINALS => "ID_SignalConnectionTypeSmcViaTerminalsCabinetOption",
            SignalConnectionType.SIG_INT_SMC30_TERMINALS_SUBD => "ID_SignalConnectionTypeSmsViaTerminalsSubDCabinetOption",
            SignalConnectionType.SIG_SMC40 or SignalConnectionType.SIG_SME20 or SignalConnectionType.SIG_SME25 or SignalConnectionType.SIG_SME120 or SignalConnectionType.SIG_SME125
                or SignalConnectionType.SIG_TEMPERATURE_SME120 or SignalConnectionType.SIG_TEMPERATURE_SME125 => "ID_SignalConnectionTypeSME",
            SignalConnectionType.SIG_BRAKE => "ID_SignalConnectionTypeBrake",
            SignalConnectionType.SIG_TEMPERATURE => "ID_SignalConnectionTypeTemperature",
            SignalConnectionType.SIG_TEMPERATURE_TM120 => "ID_SignalConnectionTypeTM120",
            SignalConnectionType.SIG_DQ or SignalConnectionType.DRIVE_CLIQ => "ID_SignalConnectionTypeDq",
            _ => null
        };
    }

    /// <summary>
    /// Gets the text id of a motor module power connector, or null for Undefined and for a value
    /// that is no member.
    /// </summary>
    public static string? GetTextId(this S120MoMoPowerConnectorType powerConnectorType)
    {
        return powerConnectorType switch
        {
            S120MoMoPowerConnectorType.NoPowerConnector => "Sizer_ID_PowerConnector_No",
            S120MoMoPowerConnectorType.ScrewTerminals => "Sizer_ID_PowerConnector_ScrewTerminal",
            S120MoMoPowerConnectorType.SpringLoadedTerminals => "Sizer_ID_PowerConnector_SpringLoadfedTerminals",
            _ => null
        };
    }
}
