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
}
