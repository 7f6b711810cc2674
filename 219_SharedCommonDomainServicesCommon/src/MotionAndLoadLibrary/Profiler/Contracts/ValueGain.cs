namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;

/// <summary>
/// Notifies about the way a value is gained.
/// </summary>
public enum ValueGain
{
    /// <summary>
    /// Value is gain linearly.
    /// </summary>
    Linear,

    /// <summary>
    /// Value is gain constantly.
    /// </summary>
    Constant
}
