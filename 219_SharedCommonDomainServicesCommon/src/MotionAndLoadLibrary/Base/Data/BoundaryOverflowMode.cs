namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;

/// <summary>
/// Determines the modus to apply the segmented data if they come with a overflow.
/// </summary>
public enum BoundaryOverflowMode
{
    /// <summary>
    /// Diecard segmentation data in regions where the segment table does not provide
    /// source information for segmentation.
    /// </summary>
    BoundedLeftAndRight,

    /// <summary>
    /// Use segmentation data from overflowing regions. This option leaves the calculation
    /// data untouched.
    /// </summary>
    UnboundedLeftAndRight
}
