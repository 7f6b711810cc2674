// ImageModel: the resolution that graphic exports default to (missing from the first commit).
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

internal static class ImageModel
{
    /// <summary>WPF's device-independent resolution: 96 dots per inch.</summary>
    public const double DeviceIndependentResolution = 96;
}
