namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;

/// <summary>
/// Notifies about various movement group types.
/// </summary>
public enum MovementGroup
{
    /// <summary>
    /// Movement type is undefined.
    /// </summary>
    Undefined,

    /// <summary>
    /// Start group defines an initial motion.
    /// </summary>
    Start,

    /// <summary>
    /// Move group defines a motion between standstills.
    /// </summary>
    Move,

    /// <summary>
    /// Segment group defines a segment with duration.
    /// </summary>
    Segment,

    /// <summary>
    /// Manual movement type is a user-created profile.
    /// </summary>
    Manual,

    /// <summary>
    /// Outbound movement type where calculation is done by the library.
    /// </summary>
    Template,

    /// <summary>
    /// The movement will be interpreted as a 'halt' or 'freeze' of the actuator with an arbitrary duration.
    /// </summary>
    Break
}
