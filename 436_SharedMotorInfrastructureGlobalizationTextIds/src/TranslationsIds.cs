// Text ids of the motor catalog rows (drive-system printing), under the names 184 reads (missing from the first commit).
namespace Shared.Motor.Infrastructure.Globalization.TextIds;

/// <summary>
/// Text ids of the catalog and operating-condition rows; each id is a UI text resource.
/// </summary>
public static class TranslationsIds
{
    /// <summary>
    /// Each value repeats its constant's name character for character. The string is the lookup
    /// key, so renaming a constant keeps the key. Because const strings are copied into callers at
    /// compile time, changing a value also means rebuilding every assembly that uses it.
    /// </summary>
    public const string ID_AmbientTemperature = "ID_AmbientTemperature";
    public const string ID_BrakeTorque = "ID_BrakeTorque";
    public const string ID_BrakeTorqueMax = "ID_BrakeTorqueMax";
    /// <summary>
    /// The three brake ids use the ID_Brake_ prefix, while ID_BrakeTorque and ID_BrakeTorqueMax
    /// have no underscore there. Keys must match exactly as written.
    /// </summary>
    public const string ID_Brake_ApplicationTime = "ID_Brake_ApplicationTime";
    public const string ID_Brake_DisconnectionTime = "ID_Brake_DisconnectionTime";
    public const string ID_Brake_PowerSupplyVoltage = "ID_Brake_PowerSupplyVoltage";
    public const string ID_CoolingMethod = "ID_CoolingMethod";
    /// <summary>
    /// Entries follow ordinal character order, so uppercase sorts before lowercase.
    /// ID_GearRatio_RatedOutputSpeed therefore comes before ID_Gearbox, because R sorts before b.
    /// </summary>
    public const string ID_GearRatio_RatedOutputSpeed = "ID_GearRatio_RatedOutputSpeed";
    public const string ID_GearRatio_RatedOutputTorque = "ID_GearRatio_RatedOutputTorque";
    public const string ID_Gearbox = "ID_Gearbox";
    public const string ID_GearboxRatio = "ID_GearboxRatio";
    public const string ID_InstallationAltitude = "ID_InstallationAltitude";
    public const string ID_MaxInputSpeed = "ID_MaxInputSpeed";
    public const string ID_MaxTorque = "ID_MaxTorque";
    public const string ID_MaximumSpeed = "ID_MaximumSpeed";
    public const string ID_Mounting_Position = "ID_Mounting_Position";
    public const string ID_NumberOfPoles = "ID_NumberOfPoles";
    /// <summary>
    /// The ID_Printing_ ids share that prefix, and ID_Printing_OperatingConditions is a different
    /// key from ID_UnderOperatingConditions.
    /// </summary>
    public const string ID_Printing_GearboxStages = "ID_Printing_GearboxStages";
    public const string ID_Printing_Gearbox_Service_Factor = "ID_Printing_Gearbox_Service_Factor";
    public const string ID_Printing_MaxOutputTorqueEmergencyOff = "ID_Printing_MaxOutputTorqueEmergencyOff";
    public const string ID_Printing_OperatingConditions = "ID_Printing_OperatingConditions";
    public const string ID_RatedOutputTorque = "ID_RatedOutputTorque";
    public const string ID_RatedPower = "ID_RatedPower";
    public const string ID_RatedSpeed = "ID_RatedSpeed";
    public const string ID_RatedTorque = "ID_RatedTorque";
    public const string ID_ReferenceVoltage = "ID_ReferenceVoltage";
    public const string ID_SpeedRange = "ID_SpeedRange";
    public const string ID_UnderOperatingConditions = "ID_UnderOperatingConditions";
    public const string ID_Version = "ID_Version";
}
