namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;

/// <summary>
/// Notifies about the type of extrema.
/// </summary>
public enum ExtremaType
{
    /// <summary>
    /// A minimum extrema.
    /// </summary>
    Minimum,
    /// <summary>
    /// A maximum extrema.
    /// </summary>
    Maximum
}
