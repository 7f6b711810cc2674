/*
 * Holds a fixed set of string keys as public constants on a single static class. Each constant's
 * value is exactly the same text as its own identifier, character for character, including case
 * and any size suffix. C# forbids two members with the same name in one class, so no two constants
 * here can share a value. There is no state, no method and no required call order: callers only
 * read fields. Because these are const fields, each referencing assembly gets its own copy of the
 * value when it is compiled, so changing a value means recompiling every caller that uses it.
 */
namespace Desktop.Common.Infrastructure.Globalization;

/// <summary>
/// Being static, the class cannot be instantiated or inherited, and every key is reached as
/// UIImages.Name. Being const strings, the keys can also be used as switch case labels and
/// attribute arguments, which static readonly fields could not.
/// </summary>
public static class UIImages
{
    /// <summary>
    /// This key and the next one have no ID_ prefix, so their values are just the bare identifier
    /// text.
    /// </summary>
    public const string iconS210_24V = "iconS210_24V";
    public const string iconV90_24V = "iconV90_24V";
    public const string ID_XXX = "ID_XXX";
    public const string ID_UnspecifiedMotor16x16 = "ID_UnspecifiedMotor16x16";
    public const string ID_iconBug = "ID_iconBug";
    public const string ID_iconTSTFolder = "ID_iconTSTFolder";
    public const string ID_iconNew = "ID_iconNew";
    public const string ID_iconCombine = "ID_iconCombine";
    public const string ID_iconSplitV = "ID_iconSplitV";
    public const string ID_AxisCatalogueEntry = "ID_AxisCatalogueEntry";
    public const string ID_icon_MechanicalSystem_FreeMechSystem = "ID_icon_MechanicalSystem_FreeMechSystem";
    public const string ID_iconAdapter = "ID_iconAdapter";
    /// <summary>
    /// The ID_Safety_ keys are grouped here from SBC to STO. ID_Safety_SLP and ID_Safety_SMT are
    /// declared separately further down, so anyone adding to this family, or listing all of it,
    /// must look beyond this block.
    /// </summary>
    public const string ID_Safety_SBC = "ID_Safety_SBC";
    public const string ID_Safety_SBT = "ID_Safety_SBT";
    public const string ID_Safety_SCA = "ID_Safety_SCA";
    public const string ID_Safety_SDI = "ID_Safety_SDI";
    public const string ID_Safety_SLA = "ID_Safety_SLA";
    public const string ID_Safety_SLS = "ID_Safety_SLS";
    public const string ID_Safety_SOS = "ID_Safety_SOS";
    public const string ID_Safety_SP = "ID_Safety_SP";
    public const string ID_Safety_SS1 = "ID_Safety_SS1";
    public const string ID_Safety_SS2 = "ID_Safety_SS2";
    public const string ID_Safety_SSM = "ID_Safety_SSM";
    public const string ID_Safety_STO = "ID_Safety_STO";
    public const string ID_icon_Cpu = "ID_icon_Cpu";
    public const string ID_Safety_SLP = "ID_Safety_SLP";
    /// <summary>
    /// Each conveyor type has two keys, one here with a DriveOverview_ segment and one just below
    /// without it. They are separate values, so using one key never produces the other.
    /// </summary>
    public const string ID_icon_MechanicalSystem_DriveOverview_BeltConveyor = "ID_icon_MechanicalSystem_DriveOverview_BeltConveyor";
    public const string ID_icon_MechanicalSystem_DriveOverview_ChainConveyor = "ID_icon_MechanicalSystem_DriveOverview_ChainConveyor";
    public const string ID_icon_MechanicalSystem_DriveOverview_RollerConveyor = "ID_icon_MechanicalSystem_DriveOverview_RollerConveyor";
    public const string ID_icon_MechanicalSystem_DriveOverview_SkidConveyor = "ID_icon_MechanicalSystem_DriveOverview_SkidConveyor";
    public const string ID_icon_MechanicalSystem_BeltConveyor = "ID_icon_MechanicalSystem_BeltConveyor";
    public const string ID_icon_MechanicalSystem_ChainConveyor = "ID_icon_MechanicalSystem_ChainConveyor";
    public const string ID_icon_MechanicalSystem_RollerConveyor = "ID_icon_MechanicalSystem_RollerConveyor";
    public const string ID_icon_MechanicalSystem_SkidConveyor = "ID_icon_MechanicalSystem_SkidConveyor";
    public const string ID_icon_warning_44x44 = "ID_icon_warning_44x44";
    public const string ID_electrical_braking_ramp = "ID_electrical_braking_ramp";
    /// <summary>
    /// The expanded and not-expanded row keys are declared apart from each other, the expanded one
    /// further down with the child-row keys. Code that toggles between the two states has to name
    /// both constants itself, since the class holds no mapping between them.
    /// </summary>
    public const string ID_SizerTable_RowNotExpanded = "ID_SizerTable_RowNotExpanded";
    public const string ID_iconCable = "ID_iconCable";
    public const string ID_FreqConvGeneral = "ID_FreqConvGeneral";
    public const string ID_icon_ContinuousMotion = "ID_icon_ContinuousMotion";
    public const string ID_icon_DiscontinuousMotion = "ID_icon_DiscontinuousMotion";
    public const string ID_icon_ImportedDiscontinuousMotion = "ID_icon_ImportedDiscontinuousMotion";
    /// <summary>
    /// The ball screw keys follow the same pairing as the conveyors, one with DriveOverview_ and
    /// one without. The feed drive, rack and pinion and rotary table keys also have both forms, but
    /// their DriveOverview_ versions come later in the class.
    /// </summary>
    public const string ID_icon_MechanicalSystem_DriveOverview_BallScrew = "ID_icon_MechanicalSystem_DriveOverview_BallScrew";
    public const string ID_icon_MechanicalSystem_BallScrew = "ID_icon_MechanicalSystem_BallScrew";
    public const string ID_icon_MechanicalSystem_FeedDrive = "ID_icon_MechanicalSystem_FeedDrive";
    public const string ID_icon_MechanicalSystem_ImportedLoadCycle = "ID_icon_MechanicalSystem_ImportedLoadCycle";
    public const string ID_icon_MechanicalSystem_LoadCycle = "ID_icon_MechanicalSystem_LoadCycle";
    public const string ID_icon_MechanicalSystem_RackAndPinion = "ID_icon_MechanicalSystem_RackAndPinion";
    public const string ID_MotorGeneral = "ID_MotorGeneral";
    public const string ID_SizerTable_ChildRow = "ID_SizerTable_ChildRow";
    public const string ID_SizerTable_RowExpanded = "ID_SizerTable_RowExpanded";
    /// <summary>
    /// The big and small variants are distinct keys whose values differ only in their final word.
    /// </summary>
    public const string ID_iconAxisNote20x20_big = "ID_iconAxisNote20x20_big";
    public const string ID_iconAxisNote20x20_small = "ID_iconAxisNote20x20_small";
    public const string ID_DriveAxis16x16 = "ID_DriveAxis16x16";
    public const string ID_icon_MechanicalSystem_DriveOverview_FeedDrive = "ID_icon_MechanicalSystem_DriveOverview_FeedDrive";
    public const string ID_icon_MechanicalSystem_DriveOverview_RackAndPinion = "ID_icon_MechanicalSystem_DriveOverview_RackAndPinion";
    /// <summary>
    /// ID_SizerTable_ChildRow2 is a separate key from ID_SizerTable_ChildRow above, and the
    /// trailing 2 is part of its value.
    /// </summary>
    public const string ID_SizerTable_ChildRow2 = "ID_SizerTable_ChildRow2";
    public const string ID_icon_MechanicalSystem_DriveOverview_RotaryTable = "ID_icon_MechanicalSystem_DriveOverview_RotaryTable";
    public const string ID_icon_MechanicalSystem_RotaryTable = "ID_icon_MechanicalSystem_RotaryTable";
    public const string ID_icon_RotaryMotion = "ID_icon_RotaryMotion";
    public const string ID_SizerTable_AcceptAttainedValue = "ID_SizerTable_AcceptAttainedValue";
    public const string ID_BrakingResistor_Characteristics = "ID_BrakingResistor_Characteristics";
    public const string ID_UnspecifiedFrequencyConverter16x16 = "ID_UnspecifiedFrequencyConverter16x16";
    public const string ID_AdapterGearMotorGeneral = "ID_AdapterGearMotorGeneral";
    public const string ID_GearMotorGeneral = "ID_GearMotorGeneral";
    public const string ID_icon_LoadCharacteristic = "ID_icon_LoadCharacteristic";
    public const string ID_icon_MechanicalSystem_LoadCharacteristic = "ID_icon_MechanicalSystem_LoadCharacteristic";
    public const string ID_icon_MechanicalSystem_ConstantLoad = "ID_icon_MechanicalSystem_ConstantLoad";
    public const string ID_StandardGearbox = "ID_StandardGearbox";
    public const string ID_IconSearch = "ID_IconSearch";
    public const string ID_UnspecificMotorOverview16x16 = "ID_UnspecificMotorOverview16x16";
    public const string ID_icon_LoadConstant = "ID_icon_LoadConstant";
    public const string ID_icon_DriveOverview_16x16 = "ID_icon_DriveOverview_16x16";
    public const string ID_go_to_portfolio = "ID_go_to_portfolio";
    public const string ID_UnasignAxes = "ID_UnasignAxes";
    public const string ID_DriveOverview_DcLink = "ID_DriveOverview_DcLink";
    public const string ID_PlanetaryGearbox = "ID_PlanetaryGearbox";
    public const string ID_icon_Calculator = "ID_icon_Calculator";
    public const string ID_Hide = "ID_Hide";
    /// <summary>
    /// The planetary gear keys end in the exact suffix text of their identifiers, underscores
    /// included, for example ID_PlanetaryGear_SP_Plus.
    /// </summary>
    public const string ID_PlanetaryGear_NP = "ID_PlanetaryGear_NP";
    public const string ID_PlanetaryGear_PLE = "ID_PlanetaryGear_PLE";
    public const string ID_PlanetaryGear_PLHE = "ID_PlanetaryGear_PLHE";
    public const string ID_PlanetaryGear_PLPE = "ID_PlanetaryGear_PLPE";
    public const string ID_PlanetaryGear_SP_Plus = "ID_PlanetaryGear_SP_Plus";
    public const string ID_icon_MechanicalSystem_DriveOverview_TravellingTrolley = "ID_icon_MechanicalSystem_DriveOverview_TravellingTrolley";
    public const string ID_MoMoGeneral = "ID_MoMoGeneral";
    public const string ID_UnspecifiedMoMo16x16 = "ID_UnspecifiedMoMo16x16";
    public const string ID_icon_Frequency_converter_next_to_machine = "ID_icon_Frequency_converter_next_to_machine";
    public const string ID_GearMotorFreqConvGeneral = "ID_GearMotorFreqConvGeneral";
    public const string ID_icon_MultiAxis = "ID_icon_MultiAxis";
    public const string ID_icon_SingleAxis = "ID_icon_SingleAxis";
    public const string ID_DcLinkGeneral = "ID_DcLinkGeneral";
    public const string ID_CU_Dmomo = "ID_CU_Dmomo";
    public const string ID_CU_momo = "ID_CU_momo";
    public const string ID_icon_MechanicalSystem_DriveOverview_HoistDrive = "ID_icon_MechanicalSystem_DriveOverview_HoistDrive";
    public const string ID_icon_MechanicalSystem_HoistDrive = "ID_icon_MechanicalSystem_HoistDrive";
    public const string ID_UnknownDevice = "ID_UnknownDevice";
    public const string ID_CU_Lm = "ID_CU_Lm";
    public const string ID_UnspecifiedLM16x16 = "ID_UnspecifiedLM16x16";
    public const string ID_icon_cu = "ID_icon_cu";
    public const string ID_icon_reassign_cu = "ID_icon_reassign_cu";
    public const string ID_CE_Group = "ID_CE_Group";
    public const string ID_CU_Device = "ID_CU_Device";
    public const string ID_icon_MechanicalSystem_TravellingTrolley = "ID_icon_MechanicalSystem_TravellingTrolley";
    /// <summary>
    /// Three general DC link keys exist: one without a size, this 16x16 one, and a 67x67 one
    /// further down. Each is its own value, so choosing a size means choosing the matching
    /// constant.
    /// </summary>
    public const string ID_DcLinkGeneral16x16 = "ID_DcLinkGeneral16x16";
    public const string ID_Derating20x20 = "ID_Derating20x20";
    public const string ID_DMM_Suitability = "ID_DMM_Suitability";
    public const string ID_icon_Frequency_converter_in_cabinet = "ID_icon_Frequency_converter_in_cabinet";
    public const string ID_icon_Frequency_converter_in_cabinet2 = "ID_icon_Frequency_converter_in_cabinet2";
    public const string ID_icon_Frequency_converter_on_motor = "ID_icon_Frequency_converter_on_motor";
    public const string ID_icon_Frequency_converter_wall_mounted = "ID_icon_Frequency_converter_wall_mounted";
    public const string ID_icon_servo_motor = "ID_icon_servo_motor";
    public const string ID_icon_three_phase_motor = "ID_icon_three_phase_motor";
    public const string ID_icon_DoubleMoMoAssignment = "ID_icon_DoubleMoMoAssignment";
    public const string ID_icon_SingleMoMoAssignment = "ID_icon_SingleMoMoAssignment";
    public const string ID_icon_ALM = "ID_icon_ALM";
    public const string ID_icon_BLM = "ID_icon_BLM";
    public const string ID_icon_CUA_white = "ID_icon_CUA_white";
    public const string ID_icon_CUA_yellow = "ID_icon_CUA_yellow";
    public const string ID_icon_DMM_white = "ID_icon_DMM_white";
    public const string ID_icon_DMM_yellow = "ID_icon_DMM_yellow";
    public const string ID_icon_SLM = "ID_icon_SLM";
    public const string ID_icon_SMM_white = "ID_icon_SMM_white";
    public const string ID_icon_SMM_yellow = "ID_icon_SMM_yellow";
    public const string ID_HighOverload = "ID_HighOverload";
    public const string ID_LowOverload = "ID_LowOverload";
    public const string ID_RatedCurrent = "ID_RatedCurrent";
    public const string ID_StallCurrent = "ID_StallCurrent";
    /// <summary>
    /// The first status keys carry a 15x15 suffix. The 20x20 sizes and further status kinds appear
    /// in a later block.
    /// </summary>
    public const string ID_StatusError_15x15 = "ID_StatusError_15x15";
    public const string ID_StatusIrrelevant_15x15 = "ID_StatusIrrelevant_15x15";
    public const string ID_StatusOK_15x15 = "ID_StatusOK_15x15";
    public const string ID_StatusWarning_15x15 = "ID_StatusWarning_15x15";
    public const string ID_icon_DMM_half_white_half_yellow = "ID_icon_DMM_half_white_half_yellow";
    public const string ID_icon_MM_unknown = "ID_icon_MM_unknown";
    public const string ID_WithoutGearbox = "ID_WithoutGearbox";
    public const string ID_StatusErrorCalculation = "ID_StatusErrorCalculation";
    public const string ID_StatusErrorCompatibility = "ID_StatusErrorCompatibility";
    public const string ID_StatusErrorEnvironment = "ID_StatusErrorEnvironment";
    public const string ID_StatusErrorGearbox = "ID_StatusErrorGearbox";
    public const string ID_StatusErrorLoad = "ID_StatusErrorLoad";
    public const string ID_StatusErrorRadialForce = "ID_StatusErrorRadialForce";
    /// <summary>
    /// Each 15x151 key is distinct from its 15x15 counterpart declared earlier. The extra trailing
    /// 1 is part of the value, so ID_StatusError_15x15 and ID_StatusError_15x151 never stand for
    /// the same key.
    /// </summary>
    public const string ID_StatusError_15x151 = "ID_StatusError_15x151";
    public const string ID_StatusError_20x20 = "ID_StatusError_20x20";
    public const string ID_StatusInfo_20x20 = "ID_StatusInfo_20x20";
    public const string ID_StatusIrrelevant_15x151 = "ID_StatusIrrelevant_15x151";
    public const string ID_StatusIrrelevant_20x20 = "ID_StatusIrrelevant_20x20";
    public const string ID_StatusOK_15x151 = "ID_StatusOK_15x151";
    public const string ID_StatusOK_20x20 = "ID_StatusOK_20x20";
    public const string ID_StatusUnknown_15x15 = "ID_StatusUnknown_15x15";
    public const string ID_StatusUnknown_20x20 = "ID_StatusUnknown_20x20";
    /// <summary>
    /// The specific warning keys (gearbox, inertia ratio, temperature) carry no size suffix, unlike
    /// the generic status keys around them.
    /// </summary>
    public const string ID_StatusWarningGearbox = "ID_StatusWarningGearbox";
    public const string ID_StatusWarningInertiaRatio = "ID_StatusWarningInertiaRatio";
    public const string ID_StatusWarningTemperature = "ID_StatusWarningTemperature";
    public const string ID_StatusWarning_15x151 = "ID_StatusWarning_15x151";
    public const string ID_StatusWarning_20x20 = "ID_StatusWarning_20x20";
    /// <summary>
    /// Three gearbox families follow: adapter, plain gearbox, and mounting position. The monorail
    /// entry is spelled differently in each family, and each value matches its own spelling
    /// exactly. A key built by joining a family prefix to one shared type name would therefore not
    /// match all three.
    /// </summary>
    public const string ID_GearboxAdapterBevel = "ID_GearboxAdapterBevel";
    public const string ID_GearboxAdapterCoolingTower = "ID_GearboxAdapterCoolingTower";
    public const string ID_GearboxAdapterElectricMonorailSystem = "ID_GearboxAdapterElectricMonorailSystem";
    public const string ID_GearboxAdapterHelical = "ID_GearboxAdapterHelical";
    public const string ID_GearboxAdapterHelicalWorm = "ID_GearboxAdapterHelicalWorm";
    public const string ID_GearboxAdapterParallelShaft = "ID_GearboxAdapterParallelShaft";
    public const string ID_GearboxAdapterWorm = "ID_GearboxAdapterWorm";
    public const string ID_GearboxBevel = "ID_GearboxBevel";
    public const string ID_GearboxCoolingTower = "ID_GearboxCoolingTower";
    public const string ID_GearboxElectrifiedMonorailSystem = "ID_GearboxElectrifiedMonorailSystem";
    public const string ID_GearboxHelical = "ID_GearboxHelical";
    public const string ID_GearboxHelicalWorm = "ID_GearboxHelicalWorm";
    public const string ID_GearboxParallelShaft = "ID_GearboxParallelShaft";
    public const string ID_GearboxWorm = "ID_GearboxWorm";
    /// <summary>
    /// The trailing 1 makes this key distinct from ID_GearMotorFreqConvGeneral declared earlier.
    /// </summary>
    public const string ID_GearMotorFreqConvGeneral1 = "ID_GearMotorFreqConvGeneral1";
    public const string ID_NotAvailable = "ID_NotAvailable";
    public const string ID_GearboxMountingPositionBevel = "ID_GearboxMountingPositionBevel";
    public const string ID_GearboxMountingPositionCoolingTower = "ID_GearboxMountingPositionCoolingTower";
    public const string ID_GearboxMountingPositionElectrifiedMonorail = "ID_GearboxMountingPositionElectrifiedMonorail";
    public const string ID_GearboxMountingPositionHelical = "ID_GearboxMountingPositionHelical";
    public const string ID_GearboxMountingPositionHelicalWorm = "ID_GearboxMountingPositionHelicalWorm";
    /// <summary>
    /// The mounting position family also has this Missing key, which has no counterpart in the
    /// adapter or plain gearbox families.
    /// </summary>
    public const string ID_GearboxMountingPositionMissing = "ID_GearboxMountingPositionMissing";
    public const string ID_GearboxMountingPositionParallelShaft = "ID_GearboxMountingPositionParallelShaft";
    public const string ID_GearboxMountingPositionWorm = "ID_GearboxMountingPositionWorm";
    public const string ID_icon_spindle_motor = "ID_icon_spindle_motor";
    public const string ID_icon_torque_motor = "ID_icon_torque_motor";
    public const string ID_DecreaseArea20x20 = "ID_DecreaseArea20x20";
    public const string ID_IncreaseArea20x20 = "ID_IncreaseArea20x20";
    /// <summary>
    /// The numeric suffixes are part of each key's text. Keys such as ID_icon_SME120 and
    /// ID_icon_SME125 differ by one character, so picking the wrong constant gives a valid but
    /// different key rather than an error.
    /// </summary>
    public const string ID_icon_SMC10 = "ID_icon_SMC10";
    public const string ID_icon_SMC20 = "ID_icon_SMC20";
    public const string ID_icon_SMC30 = "ID_icon_SMC30";
    public const string ID_icon_SMC40 = "ID_icon_SMC40";
    public const string ID_icon_SME125 = "ID_icon_SME125";
    public const string ID_icon_SME20 = "ID_icon_SME20";
    public const string ID_icon_SME25 = "ID_icon_SME25";
    public const string ID_icon_SME120 = "ID_icon_SME120";
    public const string ID_icon_download = "ID_icon_download";
    public const string ID_icon_MechanicalSystem_DriveOverview_LinearFeeder = "ID_icon_MechanicalSystem_DriveOverview_LinearFeeder";
    public const string ID_icon_MechanicalSystem_LinearFeeder = "ID_icon_MechanicalSystem_LinearFeeder";
    /// <summary>
    /// Both the identifier and the value start with a lowercase id_ prefix. Any key comparison that
    /// is case-sensitive will match only this exact spelling, not an ID_ form.
    /// </summary>
    public const string id_icon_motor_linear = "id_icon_motor_linear";
    public const string ID_icon_BMB = "ID_icon_BMB";
    public const string ID_icon_BMC = "ID_icon_BMC";
    public const string ID_icon_change_cu = "ID_icon_change_cu";
    /// <summary>
    /// There are four sizes of refresh key: 15, 16, 32 and 64. The class provides no lookup from a
    /// size number to a key, so callers pick the constant for the size they need.
    /// </summary>
    public const string ID_refresh_icon_15x15 = "ID_refresh_icon_15x15";
    public const string ID_refresh_icon_16x16 = "ID_refresh_icon_16x16";
    public const string ID_refresh_icon_32x32 = "ID_refresh_icon_32x32";
    public const string ID_refresh_icon_64x64 = "ID_refresh_icon_64x64";
    public const string ID_icon_group_drive_selection = "ID_icon_group_drive_selection";
    public const string ID_EncoderFrame = "ID_EncoderFrame";
    /// <summary>
    /// These rotary and linear keys are separate values from the ID_electrical_braking_ramp key
    /// declared earlier, which has no suffix.
    /// </summary>
    public const string ID_electrical_braking_ramp_rotary = "ID_electrical_braking_ramp_rotary";
    public const string ID_electrical_braking_ramp_linear = "ID_electrical_braking_ramp_linear";
    public const string ID_icon_DME = "ID_icon_DME";
    public const string ID_icon_DMC = "ID_icon_DMC";
    public const string ID_Safety_SMT = "ID_Safety_SMT";
    public const string ID_AirGapWithWithoutCover = "ID_AirGapWithWithoutCover";
    public const string ID_MotorGeneral_Portfolio = "ID_MotorGeneral_Portfolio";
    public const string ID_icon_Add_Bridges = "ID_icon_Add_Bridges";
    public const string ID_icon_Delete_Bridges = "ID_icon_Delete_Bridges";
    public const string ID_icon_PMB_white = "ID_icon_PMB_white";
    public const string ID_icon_PMB_yellow = "ID_icon_PMB_yellow";
    /// <summary>
    /// Like the first two keys in the class, this one has no ID_ prefix, and its value is the bare
    /// identifier with its 24x24 suffix.
    /// </summary>
    public const string Migrate_to_product_24x24 = "Migrate_to_product_24x24";
    public const string ID_icon_CMB_half_white_half_yellow = "ID_icon_CMB_half_white_half_yellow";
    public const string ID_icon_CMB_white = "ID_icon_CMB_white";
    public const string ID_icon_CMB_yellow = "ID_icon_CMB_yellow";
    public const string ID_Solrozo_Icon = "ID_Solrozo_Icon";
    public const string ID_Siemens_Icon = "ID_Siemens_Icon";
    public const string ID_icon_CoupledSingleAxis = "ID_icon_CoupledSingleAxis";
    public const string ID_Distance_Insert = "ID_Distance_Insert";
    public const string ID_Distance_Delete = "ID_Distance_Delete";
    public const string ID_Distance_Edit = "ID_Distance_Edit";
    public const string ID_Arrangement_Arrow_Down = "ID_Arrangement_Arrow_Down";
    public const string ID_Arrangement_Arrow_Left = "ID_Arrangement_Arrow_Left";
    public const string ID_Arrangement_Arrow_Right = "ID_Arrangement_Arrow_Right";
    public const string ID_Arrangement_Arrow_Up = "ID_Arrangement_Arrow_Up";
    public const string ID_Rearrange = "ID_Rearrange";
    public const string ID_Split = "ID_Split";
    public const string ID_icon_Reset_Configuration = "ID_icon_Reset_Configuration";
    public const string ID_GeneralWoehlerCurve = "ID_GeneralWoehlerCurve";
    /// <summary>
    /// Three sizes of the new-sign key are defined: 16x16, 24x24 and 32x32. Each is a distinct
    /// constant, and there is no fallback between sizes here.
    /// </summary>
    public const string ID_icon_sign_new_16x16 = "ID_icon_sign_new_16x16";
    public const string ID_icon_sign_new_24x24 = "ID_icon_sign_new_24x24";
    public const string ID_icon_sign_new_32x32 = "ID_icon_sign_new_32x32";
    public const string ID_icon_ExtraLowVoltage_brushless_motor = "ID_icon_ExtraLowVoltage_brushless_motor";
    public const string ID_GearboxExtraLowVoltageServo = "ID_GearboxExtraLowVoltageServo";
    public const string ID_icon_gantry_selection = "ID_icon_gantry_selection";
    public const string ID_DragAndDrop_SixDots_16x16 = "ID_DragAndDrop_SixDots_16x16";
    /// <summary>
    /// These 67x67 keys add to the ID_CE_Group and DC link keys declared earlier. The size appears
    /// only in the value, not as a separate parameter.
    /// </summary>
    public const string ID_CE_Group_General67x67 = "ID_CE_Group_General67x67";
    public const string ID_DcLinkGeneral67x67 = "ID_DcLinkGeneral67x67";
    public const string ID_IconStatusInfo = "ID_IconStatusInfo";
    public const string ID_Icon_AC = "ID_Icon_AC";
    public const string ID_Icon_DC = "ID_Icon_DC";
    public const string ID_icon_ExtraLowVoltage_converter_external = "ID_icon_ExtraLowVoltage_converter_external";
    public const string ID_icon_ExtraLowVoltage_converter_integrated = "ID_icon_ExtraLowVoltage_converter_integrated";
    public const string ID_icon_mainsub_selection = "ID_icon_mainsub_selection";
    public const string ID_DCLink_Exchange_Ta44x44 = "ID_DCLink_Exchange_Ta44x44";
    public const string ID_24V_CSM_67x67 = "ID_24V_CSM_67x67";
    /// <summary>
    /// The spindle-with-load-points keys come as a pair, without and with DriveOverview_, in the
    /// same two-key pattern as the other mechanical system entries.
    /// </summary>
    public const string ID_icon_MechanicalSystem_SpindleWithLoadPoints = "ID_icon_MechanicalSystem_SpindleWithLoadPoints";
    public const string ID_icon_MechanicalSystem_DriveOverview_SpindleWithLoadPoints = "ID_icon_MechanicalSystem_DriveOverview_SpindleWithLoadPoints";
}
