/*
 * String constants for project-wide stored data: the SIZER version and migration history, the
 * configuration engine's status, message, consequences and expander state, and a braking-resistor
 * catalog flag.
 */
namespace Shared.Common.Infrastructure.PropertyNames;

public static class CommonStoragePropertyNames
{
    public const string PropertyKeySizerVersion = "SIZER_Version";
    public const string PropertyKeySizerMigrationHistory = "SIZER_MigrationHistory";

    public const string ConfigurationEngineStatus = "ConfigurationEngineStatus";
    public const string ConfigurationEngineStatusMessage = "ConfigurationEngineStatusMessage";
    public const string ConfigurationEngineConsequences = "ConfigurationEngineConsequences";
    /// <summary>
    /// The constant name says Expander, but the key is "ConfigurationExpandedState".
    /// </summary>
    public const string ConfigurationExpanderState = "ConfigurationExpandedState";

    public const string HasBrakingResistorCatalogData = "HasBrakingResistorCatalogData";
}
