namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;

/// <summary>
/// Notifies about the application type.
/// </summary>
public enum ApplicationType
{
    /// <summary>
    /// Application type is undefined.
    /// </summary>
    Undefined,

    /// <summary>
    /// Application type performs linear movements.
    /// </summary>
    Linear,

    /// <summary>
    /// Application type performs rotative movements.
    /// </summary>
    Rotative,

    /// <summary>
    /// Application type performs turntable movements.
    /// </summary>
    Turntable,

    /// <summary>
    /// Application is set up for connection to the power supply that is directly available over the grid.
    /// </summary>
    PowerSupply,

    /// <summary>
    /// The feed roll application type.
    /// </summary>
    FeedRoll,

    /// <summary>
    /// The winder application type driven by some types of surface.
    /// </summary>
    SurfaceDrivenWinder,

    /// <summary>
    /// The winder application type driven by a constant speed spindle in the center.
    /// </summary>
    CenterDrivenWinder,

    /// <summary>
    /// Shifted crank mechanism with sinusodial motions around an offset.
    /// </summary>
    ShiftedCrank
}
