/*
 * Holds the stored form of one load segment: its duration, start and end speed, effect and
 * acceleration values, brake and pause settings, inertia and AccelRun.
 */
using Newtonsoft.Json;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels;

public sealed record PersistedLoadSegment
{
    /// <summary>
    /// Every property is required, so any initializer that builds a segment must set all of them.
    /// </summary>
    public required double Duration { get; init; }

    public required double StartSpeed { get; init; }

    public required double EndSpeed { get; init; }

    /// <summary>
    /// Newtonsoft.Json reads and writes this under the key StartTorque, so renaming the property
    /// leaves stored data readable; the other mapped keys work the same way.
    /// </summary>
    [JsonProperty("StartTorque")]
    public required double StartEffect { get; init; }

    [JsonProperty("EndTorque")]
    public required double EndEffect { get; init; }

    [JsonProperty("StartTorqueStatic")]
    public required double StartEffectStatic { get; init; }

    [JsonProperty("EndTorqueStatic")]
    public required double EndEffectStatic { get; init; }

    public required bool Brake { get; init; }

    public required PersistedPauseType PauseType { get; init; }

    public required double MaxInertia { get; init; }

    [JsonProperty("StartAccel")]
    public required double StartAcceleration { get; init; }

    [JsonProperty("EndAccel")]
    public required double EndAcceleration { get; init; }

    public required long AccelRun { get; init; }
}
