/*
 * Supplies the network graphic and its display size for a converter device, picked from the
 * product that the project holds for that device. GetNetworkGraphics checks the device and gets an
 * order number and name through GetProductOrderNumber, which chooses the lookup by device type. It
 * then asks an image-ID service resolved from Resolver which image belongs to that product. The
 * picture itself comes from a globalization service resolved from Resolver, with a general
 * converter picture as fallback. Without Resolver, no graphic is returned.
 */
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types.Extensions;
using Shared.Base.GuidPool;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System.Globalization;
using System.Windows;
using System.Windows.Media.Imaging;
using Cyravex.Plugin;

namespace Desktop.Converter.PlugIn.Types.FrequencyConverter;

public sealed class ConverterNetworkGraphicsProvider : PluginNetworkGraphicsProvider
{
    /// <summary>
    /// Provide the network graphics for a converter in case a converter with a certain order number of add-on applications is selected
    /// </summary>

    #region Public Properties

    public IProject? Project { get; set; }

    public IInstanceProvider? Resolver { get; set; }

    #endregion Public Properties

    #region Public Methods

    public override PluginNetworkGraphicsInfo? GetNetworkGraphics(IReadOnlyDevice device)
    {
        if (device is null || !device.IsConverter())
        {
            return null;
        }

        // Get the product order number and name for the converter, if it exists
        var (orderNumber, name) = GetProductOrderNumber(device);
        // The order number is empty when the device has no group, has an unhandled device type or
        // has no matching product, and no graphic is produced then.
        if (string.IsNullOrEmpty(orderNumber))
        {
            return null;
        }

        // Check if an image should be diplayed instead of standard bearing schematic - see SW-29472
        var ssGetImageIdService = Resolver?.Resolve<ISS_GetImageId>();
        if (ssGetImageIdService == null)
        {
            return null;
        }

        var request = new GetImageIdInput(orderNumber, name, ImageType.ProductImage);

        var result = ssGetImageIdService.RequestSync(request);
        if (result == null)
        {
            return null;
        }

        // Resolver cannot be null here, since the image-ID service was just resolved from it.
        var gl = Resolver.Resolve<ISizerDesktopGlobalization>();
        // The general converter picture is the default and stays in use when the service gives no
        // image ID or that ID has no picture.
        BitmapSource? networkGraphics = gl?.GetTranslatedPicture("ID_FreqConvGeneral", CultureInfo.InvariantCulture);

        if (!string.IsNullOrEmpty(result.ImageId))
        {
            var image = gl?.GetTranslatedPicture(result.ImageId, CultureInfo.InvariantCulture);
            if (image != null)
            {
                networkGraphics = image;
            }
        }

        var size = new Size(100, 100);

        if (networkGraphics != null)
        {
            // Scales to a fixed height of 100 and keeps the aspect ratio: a 300 by 150 picture
            // gives 150 / 100 = 1.5 and 300 / 1.5 = 200, so the size is 200 by 100.
            size = new Size((networkGraphics.Width / (networkGraphics.Height / 100)), 100);
        }

        var networkGraphicsInfo = new PluginNetworkGraphicsInfo()
        {
            NetworkGraphics = networkGraphics,
            NetworkGraphicsSize = size
        };

        return networkGraphicsInfo;
    }

    #endregion Public Methods

    private (string?, string?) GetProductOrderNumber(IReadOnlyDevice device)
    {
        var group = device.GetGroup();
        if (group == null)
        {
            return (string.Empty, string.Empty);
        }

        // The axis is found through the device's group and serves the motor module and frequency
        // converter cases, while line modules are looked up through their DC link instead.
        var axis = Project?.GetAxis(group.Id);
        var lineModuleDeviceId = device.DeviceType?.DeviceTypeId;
        return lineModuleDeviceId switch
        {
            var id when id == Guids4Plugin.LineModuleDeviceTypeId.ToString() => GetLineModuleOrderNumber(device),

            var id when id == Guids4Plugin.MotorModuleDeviceTypeId.ToString() => axis?.GetProduct(ProductType.MotorModule)?.GetProductOrderNumber() ?? (string.Empty, string.Empty),

            var id when id == Guids4Plugin.FrequencyConverterDeviceTypeId.ToString() => axis?.GetProduct(ProductType.FrequencyConverter)?.GetProductOrderNumber() ?? (string.Empty, string.Empty),

            _ => (string.Empty, string.Empty)
        };
    }

    private (string?, string?) GetLineModuleOrderNumber(IReadOnlyDevice device)
    {
        // Finds the DC link holding the device and takes the line module product registered there
        // for this device ID.
        return Project.GetDCLinkByDevice(device.Id)?.GetProduct(ProductType.LineModule, device.Id)?.GetProductOrderNumber() ?? (string.Empty, string.Empty);
    }
}
