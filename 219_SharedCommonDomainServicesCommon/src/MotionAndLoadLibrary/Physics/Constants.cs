namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics;

/// <summary>
/// Provides constant values serving for physical linkage of data.
/// </summary>
public static class Constants
{
#region Public Constants

    /// <summary>
    /// The default precision.
    /// </summary>
    public const double DefaultPrecision = 0.0001;

#endregion Public Constants
}
