namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Core;
/// <summary>
/// Fixed canvas size used for preview calculations, so results do not depend on the actual view
/// size. The 1200 by 900 size has a 4:3 ratio.
/// </summary>
internal struct Constants
{
    /// <summary>
    /// Defines the canvas height for preview calculations
    /// </summary>
    public const double PreviewCanvasHeight = 900d;

    /// <summary>
    /// Defines the canvas width for preview calculations
    /// </summary>
    public const double PreviewCanvasWidth = 1200d;
}
