namespace Shared.Database.Infrastructure.Entities.System;

/// <summary>
/// A restriction matched against a motor order number and short options, giving the message to show
/// when it applies.
/// </summary>
public class MotorFreqConvConfCombinationDb : IAutoGenerateId
{
    public int Id { get; set; }

    /// <summary>
    /// Simotics S-1FT7|S-1FK7|S-1FL6 motor order number for that the restriction should take effect
    /// </summary>
    public string? MotorOderNumber { get; set; }

    /// <summary>
    /// Simotics S-1FT7|S-1FK7|S-1FL6 motor short option for that the restriction should take effect
    /// </summary>
    public string? MotorShortOptions { get; set; }

    /// <summary>
    /// Simotics S-1FT7|S-1FK7|S-1FL6 motor short option that must be set for the restriction to take effect
    /// </summary>
    public string? And1OrderNumber { get; set; }

    /// <summary>
    /// Short options that must be set, alongside And1OrderNumber.
    /// </summary>
    public string? And1ShortOptions { get; set; }

    /// <summary>
    /// Simotics S-1FT7|S-1FK7|S-1FL6 motor short option that must NOT be set for the restriction to take effect
    /// </summary>
    public string? And1NotShortOptions { get; set; }

    /// <summary>
    /// Extra order numbers that must also match for the restriction.
    /// </summary>
    public string? And2OrderNumber { get; set; }

    public string? And3OrderNumber { get; set; }

    /// <summary>
    /// Simotics S-1FT7|S-1FK7|S-1FL6 motor short option that must NOT be set for the restriction to take effect
    /// </summary>
    public string? AndNotOrderNumber { get; set; }

    /// <summary>
    /// Severity of the message text after the compatibility check has been run
    /// </summary>
    public MessageSeverityDb MessageSeverity { get; set; }

    /// <summary>
    /// Message text (error) after the compatibility check has been run for the
    /// Simotics S-1FT7 (that comes configured already on the motor itself)
    /// and Sinamics S converter that were previously configured by the user
    /// </summary>
    public string? MessageText { get; set; }
}
