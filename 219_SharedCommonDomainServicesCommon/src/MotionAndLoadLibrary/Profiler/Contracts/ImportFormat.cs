namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;

/// <summary>
/// Origin format of imported dynamics. None marks data that was not imported.
/// </summary>
public enum ImportFormat
{
    /// <summary>
    /// No import format.
    /// </summary>
    None,

    /// <summary>
    /// ascii format.
    /// </summary>
    ASCII,

    /// <summary>
    /// Connector format.
    /// </summary>
    Connector,

    /// <summary>
    /// SAM format.
    /// </summary>
    SAM,

    /// <summary>
    /// SAM format without crank data.
    /// </summary>
    SAMNoCrank,

    /// <summary>
    /// OptimusMotus format.
    /// </summary>
    OptimusMotus
}
