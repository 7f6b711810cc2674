namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;

/// <summary>
/// Determines how the selection of a supporting point for a non-fitting input shall be
/// processed.
/// </summary>
public enum SelectionMode
{
    /// <summary>
    /// Takes the support point with adjacent lower X value to be the source for processing.
    /// </summary>
    StaircaseLower,
    /// <summary>
    /// Takes the support point with adjacent upper X value to be the source for processing.
    /// </summary>
    StaircaseUpper
}
