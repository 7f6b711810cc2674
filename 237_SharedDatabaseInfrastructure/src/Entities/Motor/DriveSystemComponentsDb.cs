namespace Shared.Database.Infrastructure.Entities.Motor;

/// <summary>
/// Splits a drive system order number with its short options into the motor and converter it
/// contains, each with its own short options.
/// </summary>
public class DriveSystemComponentsDb : IAutoGenerateId
{
    public int Id { get; set; }

    /// <summary>
    /// Defines order number of the system
    /// </summary>
    public string OrderNumberSystem { get; set; }

    /// <summary>
    /// Defines short options of the system
    /// </summary>
    public string ShortOptionsSystem { get; set; }

    /// <summary>
    /// Defines order number of the system's motor
    /// </summary>
    public string OrderNumberMotor { get; set; }

    /// <summary>
    /// Defines short options of the system's motor
    /// </summary>
    public string ShortOptionsMotor { get; set; }

    /// <summary>
    /// Defines order number of the system's frequency converter
    /// </summary>
    public string OrderNumberFc { get; set; }

    /// <summary>
    /// Defines short options of the system's frequency converter
    /// </summary>
    public string ShortOptionsFc { get; set; }
}
