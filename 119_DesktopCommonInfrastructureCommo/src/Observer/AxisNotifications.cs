// Notification codes raised on an axis id, under the names the UI backends register for (missing from the first commit).
namespace Desktop.Common.Infrastructure.Commons.Observer;

/// <summary>
/// Codes that 100's axis change-set observer raises on the axis id.
/// </summary>
public enum AxisNotifications
{
    /// <summary>A rotary motor was created on or removed from the axis.</summary>
    MotorCreated = 20001,

    /// <summary>A motor or drive system was removed from the axis.</summary>
    MotorRemoved = 20002,

    /// <summary>A frequency converter was created on or removed from the axis.</summary>
    FreqConv = 20003,

    /// <summary>A motor module was created on or removed from the axis.</summary>
    MotorModuleCreatedOrRemoved = 20004,

    /// <summary>A converter (frequency converter or motor module) was created on the axis; the same code as its removal.</summary>
    ConverterCreated = 20005,

    /// <summary>A converter was removed from the axis; the same code as its creation.</summary>
    ConverterRemoved = 20005,

    /// <summary>The axis was renamed.</summary>
    NameChanged = 20007,

    /// <summary>The make-up of the axis changed: name, path, or a motor, converter or motor module created or removed.</summary>
    MotorChanged = 20008,

    /// <summary>A motor replaced by another one: the axis make-up changed.</summary>
    MotorReplaced = 20008,

    /// <summary>The internal (combi) motor module validation on the axis changed.</summary>
    IsDcLinkMomoValid = 20019,

    /// <summary>The control unit assignment of the axis changed.</summary>
    CuAssigned = 20030,

    /// <summary>A portfolio selection setting of the axis changed (raised with the inverter and line reactor choice).</summary>
    InverterIdChanged = 20120,

    /// <summary>The line reactor choice, a portfolio selection setting of the axis, changed.</summary>
    LineReactorIdChanged = 20120,

    /// <summary>The converter portfolio selection of the axis changed.</summary>
    FreqConvPortfolioSelected = 20120,

    /// <summary>The installation conditions of the axis changed, among them the regulation mode of the active line module (100's portfolio observer, AxisInstallationConditionsChanged).</summary>
    RegulatedPowerSupplyChanged = 20104,

    /// <summary>The technology configuration of the axis changed (100's portfolio observer, AxisTechnologyConfigurationChanged).</summary>
    TechnologyChanged = 20103,

    /// <summary>The fieldbus of the axis changed; 100's portfolio observer raises it with the technology configuration.</summary>
    FieldBusChanged = 20103,

    /// <summary>The mains data of the axis changed: supply system voltage, phases, frequency, divergent voltage (100's portfolio observer, AxisMainsDataChanged).</summary>
    SupplySystemChanged = 20107,

    /// <summary>The country preselection of the axis changed (100's portfolio observer, AxisCountryPreselectionChanged); the tree gives no number, 20109 is the free code between certificates (20108) and safety (20110) in that observer's order.</summary>
    CountryPreselectionChanged = 20109,

    /// <summary>The safety functions of the axis changed (100's portfolio observer, AxisSafetyFunctionChanged).</summary>
    SafetyChanged = 20110,

    /// <summary>The short-term fluctuations of the supply changed. No observer raises it yet (100 folds fluctuation changes into the motor portfolio preselection code); next free code.</summary>
    ShortTermFluctuationsChanged = 20121,

    /// <summary>An alien motor was created on or removed from the axis (100's axis observer raises 20013 for alien motors).</summary>
    AlienMotorCreated = 20013,

    /// <summary>A drive system was created on or removed from the axis (100's axis observer raises 20002 for drive systems).</summary>
    DriveSystemCreatedOrRemoved = 20002,

    /// <summary>The motor series, a portfolio setting of the axis, changed (100's portfolio observer raises 20120 on any portfolio setting change).</summary>
    MotorSeriesChanged = 20120,

    /// <summary>The converter of the axis was reset. No observer raises it yet; next free code.</summary>
    ConverterReset = 20122,

    /// <summary>An input property of the axis changed. No observer raises it yet; next free code.</summary>
    AxisInputPropertyChanged = 20123,

    /// <summary>The reference speed of the axis changed. No observer raises it yet; next free code.</summary>
    ReferenceSpeedChanged = 20124,

    /// <summary>The gearhead calculated for the geared motor of the axis changed. No observer raises it yet; next free code.</summary>
    GearedMotorCalculatedGearheadChanged = 20125,

    /// <summary>A load was created on or removed from the axis. No axis observer raises it yet; next free code.</summary>
    LoadCreatedOrRemoved = 20126,

    /// <summary>The gear configuration of the axis became invalid. No observer raises it yet; next free code.</summary>
    GearConfigurationInvalid = 20127,

    /// <summary>The gear direction of the axis became invalid. No observer raises it yet; next free code.</summary>
    GearDirectionInvalid = 20128,

    /// <summary>The factors for the simple motor selection of the axis changed. No axis observer raises it yet; next free code.</summary>
    FactorsForSimpleMotorSelectionChanged = 20129,

    /// <summary>A free accessory of the axis changed. No observer raises it yet; next free code.</summary>
    FreeAccessoryChanged = 20130,

    /// <summary>The movement of the axis changed. No observer raises it yet; next free code.</summary>
    MovementChanged = 20131,
}
