/*
 * String constants for DC link property names: supply and voltage data, environment, power groups
 * and additional powers, the arrangement grid and its limits, braking modules and resistors,
 * capacitor modules, clearances, construction, and two 24 V container types. The constant names
 * mix "DCLink" and "DcLink" casings, and the values keep whichever casing the name uses. Use the
 * constants, not retyped names, because at least one value's spelling differs from its name.
 */
namespace Shared.Common.Infrastructure.PropertyNames.DcLink;

public static class DcLinkGraphPropertyNames
{
    public const string DCLinkFrameSize = "DCLinkFrameSize";
    public const string DCLinkSupplySystem = "DCLinkSupplySystem";
    public const string DCLinkLineVoltage = "DCLinkLineVoltage";
    public const string DCLinkVoltageFromConverter = "DCLinkVoltageFromConverter";
    public const string DCLinkLogicalGroup = "DCLinkLogicalGroup";
    public const string DCLinkType = "DCLinkType";
    public const string DCLinkCertificates = "DCLinkCertificates";
    public const string DCLinkInstallationAltitude = "DCLinkInstalllationAltitude";
    public const string DCLinkAmbientTemperature = "DCLinkAmbientTemperature";
    public const string DCLinkCalculatedMinUndervoltage = "DCLinkCalculatedMinUndervoltage";
    public const string DCLinkFluctuationEnabled = "DCLinkFluctuationEnabled";
    public const string DCLinkLineModuleType = "DCLinkLineModuleType";
    public const string DCLinkPowerAxisSelection = "DCLinkPowerAxisSelection";
    /// <summary>
    /// Additional powers, the flag that chooses whether they are considered, and the power groups
    /// belong together. An axis's group is held under AxisAssignmentPowerGroupId.
    /// </summary>
    public const string DcLinkAdditionalPowers = "DcLinkAdditionalPowers";
    public const string DcLinkShouldConsiderAdditionalPowers = "DcLinkShouldConsiderAdditionalPowers";
    public const string DcLinkPowerGroups = "DcLinkPowerGroups";
    public const string AxisAssignmentPowerGroupId = "AxisAssignmentPowerGroupId";
    /// <summary>
    /// The maximum width, height and depth form one set of arrangement limits. The row, column and
    /// connected-device keys below place a device within that arrangement.
    /// </summary>
    public const string DCLinkArrangementMaxWidth = "DCLinkArrangementMaxWidth";
    public const string DCLinkArrangementMaxHeight = "DCLinkArrangementMaxHeight";
    public const string DCLinkArrangementMaxDepth = "DCLinkArrangementMaxDepth";
    public const string BrakingModuleType = "BrakingModuleType";
    public const string BrakingModuleId = "BrakingModuleId";
    public const string BrakingResistorId = "BrakingResistorId";
    public const string MeanBrakingPowerEnabled = "MeanBrakingPowerEnabled";
    public const string NumberOfCapacitorModules = "NumberOfCapacitorModules";
    public const string DcLinkArrangementRow = "DcLinkArrangementRow";
    public const string DcLinkArrangementColumn = "DcLinkArrangementColumn";
    public const string DcLinkArrangementConnectedDeviceId = "DcLinkArrangementConnectedDeviceId";
    public const string DcLinkClearances = "DcLinkClearances";
    public const string DcLinkClearanceOrder = "DcLinkClearanceOrder";
    public const string DcLinkShowPowerComponents = "DcLinkShowPowerComponents";
    public const string DCLinkCoolingMethod = "DCLinkCoolingMethod";
    public const string DCLinkTypeOfConstruction = "DCLinkTypeOfConstruction";
    public const string TerminalAdapter = "TerminalAdapter";
    public const string IsCombiExternal = "IsCombiExternal";
    public const string Is24VResetNecessary = "Is24VResetNecessary";
    /// <summary>
    /// These two container types sit in a property-names class. Their values "Vsm24V" and "Aim24V"
    /// differ from the "24v" container type used elsewhere.
    /// </summary>
    public const string ContainerType_24vVsmConsumers = "Vsm24V";
    public const string ContainerType_24vAimConsumers = "Aim24V";

}
