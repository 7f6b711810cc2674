namespace Desktop.Common.Infrastructure.Commons;

/// <summary>
///     Contains command identifiers commmon to different plugins.
/// </summary>
public static class CommonCommandNames
{
    /// <summary>
    ///     Name for the command to add loads
    /// </summary>
    public const string CommandNameAddLoad = "ID_Command_AddLoad";

    /// <summary>
    ///     Name for the command to add mechanics
    /// </summary>
    public const string CommandNameAddMechanics = "ID_Command_AddMechanics";

    /// <summary>
    ///     Name for the command to add a motion profile
    /// </summary>
    public const string CommandNameAddMotion = "ID_Command_AddMotionProfile";

    /// <summary>
    ///     Common name for the command to add a mechanical system
    /// </summary>
    public const string CommandNameAddMechanicalSystem = "ID_Command_AddMechanincalSystem";

    /// <summary>
    ///     Base name for the command to delete a device
    /// </summary>
    public const string CommandNameDeleteDevice = "ID_Command_DeleteDevice";

    /// <summary>
    /// Text id of the command that adds a frequency converter.
    /// </summary>
    public const string CommandNameIdAddFrequencyConverter = "ID_AddFrequencyConverter";

    /// <summary>
    ///     Base name for the command to add a motor
    /// </summary>
    public const string CommandNameIdAddMotor = "ID_AddMotor";

    /// <summary>
    ///     Base name for the command to add a converter
    /// </summary>
    public const string CommandNameIdAddDriveSystem = "ID_AddDriveSystem";

    /// <summary>
    ///     Common name for the command to add a geared motor
    /// </summary>
    public const string CommandNameIdAddGearedMotor = "ID_AddGearedMotor";

    /// <summary>
    /// Text id of the command that creates an axis.
    /// </summary>
    public const string CommandNameIdCreateAxis = "ID_CreateAxis";

    /// <summary>
    /// Text id of the command that deletes an axis.
    /// </summary>
    public const string CommandNameIdDeleteAxis = "ID_DeleteAxis";

    /// <summary>
    ///     Base name for the command to set a product filter on the drive system options
    /// </summary>
    public const string CommandNameIdSetProductFilter = "ID_ChangedProductFilter";

    /// <summary>
    /// Text id of the command raised when load cycle data changes.
    /// </summary>
    public const string CommandNameSetLoadCycleData = "ID_Command_ChangedLoadCycleData";

    /// <summary>
    /// Text id of the command raised when constant load data changes.
    /// </summary>
    public const string CommandNameSetConstantLoadData = "ID_Command_ChangedConstantLoadData";

    /// <summary>
    ///     Base name for the command to add a power unit
    /// </summary>
    public const string CommandNameIdAddMotorModule = "ID_AddMotorModule";

    /// <summary>
    ///     Base name for the command to add a line module
    /// </summary>
    public const string CommandNameIdAddLineModule = "ID_AddLineModule";

    /// <summary>
    ///     Base name for the command to add a control supply module
    /// </summary>
    public const string CommandNameIdAddControlSupplyModule = "Sizer_ID_AddControlSupplyModule";

    /// <summary>
    /// Text id of the command that removes a control supply module. It uses the "Sizer_" prefix
    /// like the matching add command.
    /// </summary>
    public const string CommandNameIdRemoveControlSupplyModule = "Sizer_ID_RemoveControlSupplyModule";

    /// <summary>
    ///     name of the command to set load characteristic data on a load
    /// </summary>
    public const string CommandNameSetLoadCharacteristicData = "ID_Command_ChangedLoadCharacteristicData";

    /// <summary>
    ///     name of the command to set gear box data on a geared motor
    /// </summary>
    public const string CommandNameSetGearBoxData = "ID_Command_ChangedGearbox";

    /// <summary>
    ///     name of the command to set imported data on a load
    /// </summary>
    public const string CommandNameSetImportedLoadCycleFile = "ID_Command_ChangedImportedLoadCycleFile";

    /// <summary>
    ///     name of the command to set imported data on a load
    /// </summary>
    public const string CommandNameSetImportedLoadFile = "ID_Command_ChangedImportedLoadFile";

    /// <summary>
    ///     Base name for the command to set a supply system on a drive lineup
    /// </summary>
    public const string CommandNameIdSetSupplySystem = "ID_ChangedSupplySystem";

    /// <summary>
    ///     Base name for the command to set a terminal voltage on a drive lineup
    /// </summary>
    public const string CommandNameIdSetTerminalVoltage = "ID_ChangedTerminalVoltage";

    /// <summary>
    ///     Base name for the command to set a Additional Consumption on a drive lineup
    /// </summary>
    public const string CommandNameIdChangedAdditionalConsumption = "ID_Command_ChangedAdditionalConsumption";

    /// <summary>
    ///     Name for the command to set a product and the options on a drive system
    /// </summary>
    public const string CommandNameIdSetFreqConvBaseType = "ID_SetFreqConvSelectionAndOptions";

    /// <summary>
    ///     Name for the command to set a product and the options on a drive system
    /// </summary>
    public const string CommandNameIdSetMotorModuleBaseType = "ID_SetMotorModuleSelectionAndOptions";

    /// <summary>
    ///     Name for the command to set a product and the options on a drive system
    /// </summary>
    public const string CommandNameIdSetLineModuleBaseType = "ID_SetLineModuleSelectionAndOptions";

    /// <summary>
    ///     Name for the command to set a product and the options on a drive system
    /// </summary>
    public const string CommandNameIdSetMotorBaseType = "ID_SetMotorSelectionAndOptions";

    /// <summary>
    ///     Name for the command to delete a selected frequency converter
    /// </summary>
    public const string CommandNameIdDeleteFreqConv = "ID_RemoveFreqConvSelection";

    /// <summary>
    ///     Name for the command to delete a selected motor module
    /// </summary>
    public const string CommandNameIdDeleteMotorModule = "ID_RemoveMotorModuleSelection";

    /// <summary>
    ///     Name for the command to delete a selected line module
    /// </summary>
    public const string CommandNameIdDeleteLineModule = "ID_RemoveLineModuleSelection";

    /// <summary>
    ///     Name for the command to delete a selected motor
    /// </summary>
    public const string CommandNameIdDeleteMotor = "ID_RemoveMotorSelection";

    /// <summary>
    /// Text id of the command raised when frequency converter options change.
    /// </summary>
    public const string CommandNameIdSetFreqConvOptions = "ID_ChangedFreqConvOptions";

    /// <summary>
    /// Text id of the command raised when line module options change.
    /// </summary>
    public const string CommandNameIdSetLineModuleOptions = "ID_ChangedLineModuleOptions";

    /// <summary>
    /// Text id of the command raised when motor options change.
    /// </summary>
    public const string CommandNameIdSetMotorOptions = "ID_ChangedMotorOptions";

    /// <summary>
    ///     Name for the command to add a cable solution
    /// </summary>
    public const string CommandNameIdAddCableSolution = "ID_AddedCableSolution";

    /// <summary>
    ///     Name for the command to delete a cable solution
    /// </summary>
    public const string CommandNameIdDeleteCableSolution = "ID_DeletedCableSolution";

    /// <summary>
    ///     name of the command to set mechanics data on a mechanics device
    /// </summary>
    public const string CommandNameSetMechanicsData = "ID_Command_ChangedMechanicsData";

    /// <summary>
    ///     Name of the command to change units and formats in the object editor
    /// </summary>
    public const string CommandNameSetObjectEditorUnits = "ID_Command_SetObjectEditorUnits";

    /// <summary>
    ///     name of the command to set motion profile data
    /// </summary>
    public const string CommandNameSetMotionProfile = "ID_Command_ChangedMotionProfile";

    /// <summary>
    ///     name of the command to set motion profile unit
    /// </summary>
    public const string CommandNameSetMotionProfileUnit = "ID_Command_ChangedMotionProfileUnit";

    /// <summary>
    ///     name of the command to set motion profile input data
    /// </summary>
    public const string CommandNameSetMotionProfileAdditionalInputSelecetion =
        "ID_Command_ChangedAdditionalInputSelection";

    /// <summary>
    ///     name of the command to set braking ramp data
    /// </summary>
    public const string CommandNameSetElectricalBrakingRampData = "ID_Command_ChangedElectricalBrakingRampData";

    /// <summary>
    ///     name of the command to set motion profile units for braking requirements
    /// </summary>
    public const string CommandNameSetMotionProfileBrakingRequirementsUnits =
        "ID_Command_ChangedMotionProfileBrakingRequirementsUnits";

    /// <summary>
    ///     Name of the command to add an axis to a control element
    /// </summary>
    public const string CommandNameAddAxisToMotionControl = "ID_Command_AddAxisToMotionControl";

    /// <summary>
    ///     Name of the command to remove an axis from a control element
    /// </summary>
    public const string CommandNameRemoveAxisFromMotionControl = "ID_Command_RemoveAxisFromMotionControl";

    /// <summary>
    ///     name of the command to set the required pulse frequency on the configuration guidance options for drive systems.
    /// </summary>
    public const string CommandNameIdSetRequiredPulseFrequency = "ID_Command_SetRequiredPulseFrequency";

    /// <summary>
    ///     Name of the command to change "check against motor stall current" checkbox on gui track
    /// </summary>
    public const string CommandNameCheckAgainstMotorStallCurrent = "ID_Command_SetCheckAgainstMotorStallCurrent";

    /// <summary>
    ///     Name of the command to change the assigned axes in the control element configuration guidance.
    /// </summary>
    public const string CommandNameSetControlUnitAssignedAxes = "ID_Command_SetControlUnitAssignedAxes";

    /// <summary>
    /// Name of the command to use extended checks
    /// </summary>
    public const string CommandExtendedChecks = "ID_Command_ExtendedChecks";

    /// <summary>
    ///     Base name for the command to delete a motioncontroller
    /// </summary>
    public const string DeleteMotionController = "ID_Command_DeleteMotionController";

    /// <summary>
    ///     Base name for the command to duplicate an axis
    /// </summary>
    public const string DuplicateAxis = "ID_Command_DuplicateAxis";

    /// <summary>
    ///     Base name for the command to create control electronics
    /// </summary>
    public const string CommandNameIdCreateControlElectronics = "ID_CreateControlElectronics";

    /// <summary>
    /// Text id of the command that adds a control unit.
    /// </summary>
    public const string CommandNameIdAddControlUnit = "ID_AddControlUnit";

    /// <summary>
    /// Text id of the command that changes a control unit assignment.
    /// </summary>
    public const string CommandNameIdChangeControlUnitAssignment = "ID_ChangeControlUnitAssignment";

    /// <summary>
    /// Text id of the command raised when a property of a control unit assignment changes.
    /// </summary>
    public const string CommandNameIdControlUnitAssignmentPropertyChanged = "ID_ControlUnitAssignmentPropertyChanged";

    /// <summary>
    /// Text id of the command raised when a property of a control unit configuration changes.
    /// </summary>
    public const string CommandNameIdControlUnitConfigurationPropertyChanged =
        "ID_ControlUnitConfigurationPropertyChanged";

    /// <summary>
    /// Text id of the command raised when control unit options change.
    /// </summary>
    public const string CommandNameIdSetControlUnitOptions = "ID_ChangedControlUnitOptions";

    /// <summary>
    /// Text id of the command that reassigns an axis to another control unit.
    /// </summary>
    public const string CommandNameIdControlUnitReassignAxis = "ID_ControlUnitReassignAxis";

    /// <summary>
    /// Text id of the command that changes the axis type on a control unit.
    /// </summary>
    public const string CommandNameIdControlUnitChangeAxisType = "ID_ControlUnit_ChangeAxisType";

    /// <summary>
    /// Text id of the command that reassigns a line module to another control unit.
    /// </summary>
    public const string CommandNameIdControlUnitReassignLineModule = "ID_ControlUnitReassignLineModule";

    /// <summary>
    /// Text id of the command raised when a terminal module property on a control unit changes.
    /// </summary>
    public const string CommandNameIdControlUnitTerminalModulePropertyChanged =
        "ID_ControlUnitTerminalModulePropertyChanged";

    /// <summary>
    /// Text ids of the commands that save terminal modules and DRIVE-CLiQ cables, connections and
    /// hubs.
    /// </summary>
    public const string CommandNameIdSaveTerminalModules = "ID_Command_SaveTerminalModules";
    public const string CommandNameIdSaveDriveCliqAdditionalCable = "ID_Command_SaveDriveCliqAdditionalArticle";
    public const string CommandNameIdSaveDriveCliqConnection = "ID_Command_SaveDriveCliqConnection";
    public const string CommandNameIdSaveDriveCliqHub = "ID_Command_SaveDriveCliqHub";

    /// <summary>
    /// Text id of the command that sets the CPU assigned to control electronics.
    /// </summary>
    public const string CommandNameSetControlElectronicsAssignedCPU = "ID_Command_SetControlElectronicsAssignedCPU";

    /// <summary>
    /// Text id of the command that sets whether a converter is sized as a simple load.
    /// </summary>
    public const string CommandNameSetConverterIsSimpleLoad = "Sizer_ID_Command_SetConverterSimpleLoad";

    /// <summary>
    /// Text id of the command that sets whether a converter is sized for overload.
    /// </summary>
    public const string CommandNameSetConverterIsOverload = "Sizer_ID_Command_CommandNameSetConverterIsOverload";

    /// <summary>
    ///     name of the command to set the required current in the converter tab of the ObjectEditor.
    /// </summary>
    public const string CommandNameSetConverterRequiredRmsCurrent = "Sizer_ID_Command_SetConverterRequiredRmsCurrent";

    /// <summary>
    ///     name of the command to set the required power in the converter tab of the ObjectEditor.
    /// </summary>
    public const string CommandNameSetConverterRequiredMeanPower = "Sizer_ID_Command_SetConverterRequiredMeanPower";


    /// <summary>
    /// Text id of the command that sets the required maximum current for a converter.
    /// </summary>
    public const string CommandNameSetConverterRequiredMaxCurrent = "Sizer_ID_Command_SetConverterRequiredMaxCurrent";

    /// <summary>
    /// Text id of the command that sets the required maximum power for a converter.
    /// </summary>
    public const string CommandNameSetConverterRequiredMaxPower = "Sizer_ID_Command_SetConverterRequiredMaxPower";


    /// <summary>
    /// Text id of the command that sets converter dimensioning specifications.
    /// </summary>
    public const string CommandNameSetConverterDimSpecs = "Sizer_ID_Command_SetConverterDimSpecs";

    /// <summary>
    ///     name of the command that triggers a Config Engine repair
    /// </summary>
    public const string CommandRepairConfiguration = "Sizer_ID_Command_RepairConfiguration";

    /// <summary>
    ///     To migrate to newest, but compatible, product for a Motor
    /// </summary>
    public const string CommandMigrateMotorProduct = "Sizer_ID_MigrateMotorProduct";

    /// <summary>
    ///     To migrate to newest, but compatible, product for a Line Module
    /// </summary>
    public const string CommandMigrateLineModuleProduct = "Sizer_ID_MigrateLineModuleProduct";

    /// <summary>
    ///     To migrate to newest, but compatible, product for a Frequency Converter
    /// </summary>
    public const string CommandMigrateFrequencyConverterProduct = "Sizer_ID_MigrateFrequencyConverterProduct";

    /// <summary>
    ///     To migrate to newest, but compatible, product for a Motor Module
    /// </summary>
    public const string CommandMigrateMotorModuleProduct = "Sizer_ID_MigrateMotorModuleProduct";

    /// <summary>
    ///     To set cmc export data
    /// </summary>
    public const string CommandNameIdSetCmcExportData = "Sizer_ID_Command_SetCmcExportData";

    /// <summary>
    ///     Name for the command to add one or more axes to a topology package container.
    /// </summary>
    public const string CommandNameIdAddAxis = "Sizer_ID_AddAxis";

    /// <summary>
    ///     Name for the command to add a DC link.
    /// </summary>
    public const string CommandNameIdAddDcLink = "Sizer_ID_AddDcLink";

    /// <summary>
    ///     Name for the command to add control electronics.
    /// </summary>
    public const string CommandNameIdAddControlElectronics = "Sizer_ID_AddControlElectronics";
}
