/*
 * Holds one gear's persisted values as an immutable record: an index plus paired start and end
 * figures for speed, acceleration, torque with static variants, gravity effect and friction
 * effect.
 */
namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels;

public sealed record PersistedGearData
{
    /// <summary>
    /// Every property is required, so an initializer that omits any of them does not compile.
    /// </summary>
    public required int Index { get; init; }

    public required double StartSpeed { get; init; }

    public required double EndSpeed { get; init; }

    public required double StartAcceleration { get; init; }

    public required double EndAcceleration { get; init; }

    public required double StartTorque { get; init; }

    public required double StartTorqueStatic { get; init; }

    public required double EndTorque { get; init; }

    public required double EndTorqueStatic { get; init; }

    public required double StartEffectGravity { get; init; }

    public required double EndEffectGravity { get; init; }

    public required double StartEffectFriction { get; init; }

    public required double EndEffectFriction { get; init; }
}
