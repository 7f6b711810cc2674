/*
 * Immutable records holding the persisted form of a load cycle, its load segments and a motion
 * profile, read and written through Newtonsoft.Json. Every property is init-only and backed by a
 * readonly field, so values are fixed once an object initializer or deserialization finishes. A
 * changed copy comes from a `with` expression, which calls the explicit copy constructors.
 * PersistedLoadSegment marks all its values required and maps several of them to differently named
 * JSON keys. The other two records set defaults in their parameterless constructors.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

/// <summary>
/// Wraps one PersistedLoad; a default-constructed instance holds a fresh PersistedLoad rather than
/// null.
/// </summary>
public sealed record PersistedLoadCycleData
{
    private readonly PersistedLoad load;

    /// <summary>
    /// Called by `with`; it copies the reference, so the copy and the original point to the same
    /// PersistedLoad object.
    /// </summary>
    private PersistedLoadCycleData(PersistedLoadCycleData original)
    {
        load = original.load;
    }

    public PersistedLoadCycleData()
    {
        load = new PersistedLoad();
    }

    public PersistedLoad Load
    {
        get => load;
        init => load = value;
    }
}

/// <summary>
/// Left unsealed with a protected copy constructor so derived records can chain to it.
/// </summary>
public record PersistedLoadSegment
{
    private readonly double duration;
    private readonly double startSpeed;
    private readonly double endSpeed;
    private readonly double startEffect;
    private readonly double endEffect;
    private readonly double startEffectStatic;
    private readonly double endEffectStatic;
    private readonly bool brake;
    private readonly PersistedPauseType pauseType;
    private readonly double maxInertia;
    private readonly double startAcceleration;
    private readonly double endAcceleration;
    private readonly long accelRun;

    /// <summary>
    /// Tells the compiler this constructor assigns every required property, so callers such as a
    /// derived record's copy constructor need not set them again.
    /// </summary>
    [SetsRequiredMembers]
    protected PersistedLoadSegment(PersistedLoadSegment original)
    {
        duration = original.duration;
        startSpeed = original.startSpeed;
        endSpeed = original.endSpeed;
        startEffect = original.startEffect;
        endEffect = original.endEffect;
        startEffectStatic = original.startEffectStatic;
        endEffectStatic = original.endEffectStatic;
        brake = original.brake;
        pauseType = original.pauseType;
        maxInertia = original.maxInertia;
        startAcceleration = original.startAcceleration;
        endAcceleration = original.endAcceleration;
        accelRun = original.accelRun;
    }

    /// <summary>
    /// Creating a segment through this constructor in code forces an object initializer to set all
    /// thirteen required properties.
    /// </summary>
    public PersistedLoadSegment()
    {
    }

    public required double Duration
    {
        get => duration;
        init => duration = value;
    }

    public required double StartSpeed
    {
        get => startSpeed;
        init => startSpeed = value;
    }

    public required double EndSpeed
    {
        get => endSpeed;
        init => endSpeed = value;
    }

    /// <summary>
    /// The JSON key stays "StartTorque" while the property is StartEffect. Changing the attribute
    /// string would stop existing files from filling this value, and the same holds for the other
    /// renamed keys below.
    /// </summary>
    [JsonProperty("StartTorque")]
    public required double StartEffect
    {
        get => startEffect;
        init => startEffect = value;
    }

    [JsonProperty("EndTorque")]
    public required double EndEffect
    {
        get => endEffect;
        init => endEffect = value;
    }

    [JsonProperty("StartTorqueStatic")]
    public required double StartEffectStatic
    {
        get => startEffectStatic;
        init => startEffectStatic = value;
    }

    [JsonProperty("EndTorqueStatic")]
    public required double EndEffectStatic
    {
        get => endEffectStatic;
        init => endEffectStatic = value;
    }

    public required bool Brake
    {
        get => brake;
        init => brake = value;
    }

    public required PersistedPauseType PauseType
    {
        get => pauseType;
        init => pauseType = value;
    }

    public required double MaxInertia
    {
        get => maxInertia;
        init => maxInertia = value;
    }

    /// <summary>
    /// Stored as "StartAccel"; EndAcceleration below uses "EndAccel".
    /// </summary>
    [JsonProperty("StartAccel")]
    public required double StartAcceleration
    {
        get => startAcceleration;
        init => startAcceleration = value;
    }

    [JsonProperty("EndAccel")]
    public required double EndAcceleration
    {
        get => endAcceleration;
        init => endAcceleration = value;
    }

    public required long AccelRun
    {
        get => accelRun;
        init => accelRun = value;
    }
}

public sealed record PersistedMotionProfile
{
    private readonly List<PersistedMotionProfileMovement> movements;
    private readonly bool isValid;
    private readonly bool isValidated;
    private readonly bool isDecelerationVisible;
    private readonly PersistedModelType modelType;

    /// <summary>
    /// Copies the Movements reference, so a `with` copy shares the same list, and a movement added
    /// through either record is seen by both.
    /// </summary>
    private PersistedMotionProfile(PersistedMotionProfile original)
    {
        movements = original.movements;
        isValid = original.isValid;
        isValidated = original.isValidated;
        isDecelerationVisible = original.isDecelerationVisible;
        modelType = original.modelType;
    }

    /// <summary>
    /// Defaults: an empty movement list, IsValid true, IsValidated and IsDecelerationVisible false,
    /// and ModelType at the enum's zero value.
    /// </summary>
    public PersistedMotionProfile()
    {
        movements = new List<PersistedMotionProfileMovement>();
        isValid = true;
    }

    public List<PersistedMotionProfileMovement> Movements
    {
        get => movements;
        init => movements = value;
    }

    public bool IsValid
    {
        get => isValid;
        init => isValid = value;
    }

    public bool IsValidated
    {
        get => isValidated;
        init => isValidated = value;
    }

    public bool IsDecelerationVisible
    {
        get => isDecelerationVisible;
        init => isDecelerationVisible = value;
    }

    public PersistedModelType ModelType
    {
        get => modelType;
        init => modelType = value;
    }
}
