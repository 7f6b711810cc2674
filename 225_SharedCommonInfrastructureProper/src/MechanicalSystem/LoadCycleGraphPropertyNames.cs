namespace Shared.Common.Infrastructure.PropertyNames.MechanicalSystem;

/// <summary>
/// Graph keys for load cycle editing. Several key strings differ from their constant names, so
/// always search by the string value when tracing stored data.
/// </summary>
public static class LoadCycleGraphPropertyNames
{
    /// <summary>
    /// LoadCycleData View
    /// </summary>
    public const string KeyLoadCycleData = "LoadCycleData";
    
    /// <summary>
    /// Aux. GearBox Ratio
    /// </summary>
    public const string KeyAuxiliaryGearBoxRatio = "AuxiliaryGearboxRatio";    

    /// <summary>
    /// HardCoded TextEditorValue
    /// </summary>
    public const string KeyImportedFilename = "ImportedFilename";

    /// <summary>
    /// Limits of Simple and Combined editor
    /// </summary>
    public const string KeyMechSystemEditorMaxLimits = "MechSystemEditorMaxLimits";

    /// <summary>
    /// Units of Simple and Combined editor
    /// </summary>
    public const string KeyMechSystemEditorUnits = "MechSystemEditorUnits";

    /// <summary>
    /// Significance of Simple and Combined editor
    /// </summary>
    public const string KeyMechSystemEditorSignificance = "MechSystemEditorSignificance";

    /// <summary>
    /// Key string equals the constant name, unlike the older keys in this class.
    /// </summary>
    public const string KeyMechSystemEditorConstantLoad = "MechSystemEditorConstantLoad";

    public const string KeyMechSystemEditorLoadCharacteristic = "MechSystemEditorLoadCharacteristic";
}
