namespace Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;

/// <summary>
/// Enums in AS and DOM are characterized by the string "is used to..."
/// They define the param type of configurations.
/// </summary>
public enum DetailedConfigurationProductType
{
    /// <summary>
    /// Undefined
    /// </summary>
    Undefined,
    /// <summary>
    /// Values are explicit and grouped by hundreds, so persisted or compared numbers stay fixed;
    /// Undefined is 0, the default of an unset field.
    /// </summary>
    NonGearedMotor = 110,
    GearedMotor = 120,
    /// <summary>
    /// 131 and 132 split the adapter geared motor into its motor and gearbox parts.
    /// </summary>
    MotorForAdapterGearedMotor = 131,
    GearBoxForAdapterGearedMotor = 132,
    LinearMotor = 140,
    DriveSystemConverter = 200,
    MultiAxisProduct = 300
}
