/*
 * Load-cycle keys whose identifiers carry a Key prefix that the stored values omit. Five of them
 * share the MechSystemEditor prefix.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

public static class LoadCycleGraphPropertyNames
{
    public const string KeyLoadXML = "LoadXML";
    /// <summary>
    /// The value spells Gearbox with a lowercase b, unlike the identifier.
    /// </summary>
    public const string KeyAuxiliaryGearBoxRatio = "AuxiliaryGearboxRatio";
    public const string KeyImportedFilename = "ImportedFilename";
    public const string KeyMechSystemEditorMaxLimits = "MechSystemEditorMaxLimits";
    public const string KeyMechSystemEditorUnits = "MechSystemEditorUnits"; 
    public const string KeyMechSystemEditorSignificance = "MechSystemEditorSignificance"; 
    public const string KeyMechSystemEditorConstantLoad = "MechSystemEditorConstantLoad"; 
    public const string KeyMechSystemEditorLoadCharacteristic = "MechSystemEditorLoadCharacteristic"; 
}
