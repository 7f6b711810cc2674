namespace Shared.Motor.DomainModel.Enums;

public enum Connection
{
    /// <summary>
    /// Values start at 1, so default(Connection) is neither Star nor Delta.
    /// </summary>
    Star = 1,

    Delta = 2,

    // connection of the linear motors (255 ConfigInputLinearMotorBuilderBehaviour)
    DflyPow = 3
}
