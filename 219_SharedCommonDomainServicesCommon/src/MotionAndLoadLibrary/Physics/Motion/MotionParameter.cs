namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion;

/// <summary>
/// Notifies about motion parameters.
/// </summary>
public enum MotionParameter
{
    /// <summary>
    /// Time is involved.
    /// </summary>
    Time,

    /// <summary>
    /// Distance is involved.
    /// </summary>
    Distance,

    /// <summary>
    /// Speed is involved.
    /// </summary>
    Speed,

    /// <summary>
    ///  Acceleration is involved.
    /// </summary>
    Acceleration,

    /// <summary>
    /// Jerk is involved.
    /// </summary>
    Jerk
};
