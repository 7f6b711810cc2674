/*
 * Works out the cable options and the product image ids for a cable between a module-end and a
 * motor-end device. Both tasks read the same DriveCliq endpoint list: the connector handler built
 * in the constructor uses it to resolve the connector at each end from a device id and port, and
 * the image lookup searches it by endpoint id. ChangeProductImages updates both public image ids
 * before it raises ProductImagesHaveChanged, so listeners read the new pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.DQ.UI.Backend.Models;
using Desktop.Common.Infrastructure.Globalization;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainModel.Enums;
using Shared.DQ.DomainServices;
using Shared.DQ.DomainServices.Interfaces.Database;

namespace Desktop.DQ.UI.Backend.Controllers.ConnectionsConfigurator;

public class CableConfiguratorController
{
    private readonly ISS_GetImageId _getImageIdService;
    private readonly ISizerDesktopGlobalization _globalization;
    private readonly DriveCliqConnectorHandler _driveCliqConnectorHandler;
    private readonly IDBAdapterForDriveCliq _driveCliqDbAdapter;
    /// <summary>
    /// The same endpoint sequence is given to the connector handler and is searched again on every
    /// image lookup, so both work from one set of endpoints.
    /// </summary>
    private readonly IEnumerable<DriveCliqEndpoint> _driveCliqEndpoints;

    public CableConfiguratorController(IDBAdapterForDriveCliq driveCliqDbAdapter,
        IEnumerable<DriveCliqEndpoint> driveCliqEndpoints,
        ISizerDesktopGlobalization globalization,
        ISS_GetImageId getImageIdService)
    {
        _globalization = globalization;
        _getImageIdService = getImageIdService;

        _driveCliqDbAdapter = driveCliqDbAdapter;
        _driveCliqEndpoints = driveCliqEndpoints;

        // Accessories are read from the database once, here, so the handler keeps the accessory
        // set it was built with for the life of this controller.
        var driveCliqAccessories = _driveCliqDbAdapter.GetDriveCliqAccessories();
        _driveCliqConnectorHandler = new DriveCliqConnectorHandler(driveCliqEndpoints, driveCliqAccessories);
    }

    public event EventHandler? ProductImagesHaveChanged;

    public string? ModuleEndImageId { get; private set; }
    public string? MotorEndImageId { get; private set; }

    public IEnumerable<CableConfigurationOptions> GetCableConfigurationOptions(EndpointConfigurationData endpointConfigurationData)
    {
        (DriveCliqConnector? moduleEndConnector, DriveCliqConnector? motorEndConnector) = GetSelectedEndpointConnectors(endpointConfigurationData);

        // A plain basic cable is the only option when both ends have IP20 connectors. Otherwise every
        // enum value is offered, Basic included.
        if (moduleEndConnector.GetValueOrDefault().IsIP20() && motorEndConnector.GetValueOrDefault().IsIP20())
        {
            return new List<CableConfigurationOptions> { CableConfigurationOptions.Basic };
        }

        return new List<CableConfigurationOptions>(Enum.GetValues(typeof(CableConfigurationOptions))
            .Cast<CableConfigurationOptions>());
    }

    public void ChangeProductImages(string? moduleEndDeviceId, string? motorEndDeviceId)
    {
        // Both ids are set before the event is raised, so a handler reading ModuleEndImageId and
        // MotorEndImageId sees the new pair rather than half of it.
        ModuleEndImageId = GetImageId(moduleEndDeviceId);
        MotorEndImageId = GetImageId(motorEndDeviceId);

        ProductImagesHaveChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Returns the unknown-device image when no endpoint has this id, including when the id is null.
    /// </summary>
    private string GetImageId(string? endpointId)
    {
        var connectionEndpoint = _driveCliqEndpoints.FirstOrDefault(x => x.Id.Equals(endpointId));
        if (connectionEndpoint == null)
        {
            return "ID_UnknownDevice";
        }

        // Sensor modules take a fixed icon from a table instead of an image-service lookup.
        if (connectionEndpoint.EndpointDevice.IsSensorModule())
        {
            return GetSensorModuleImageId(connectionEndpoint.EndpointDevice);
        }

        // Hyphens are removed before the order number is split into its base number and short
        // options, which become the image request.
        var orderNumberOperations = new OrderNumberOperations(ArticleWithQuantity.RemoveHyphens(connectionEndpoint.OrderNumber));
        var inputGetImageId = new GetImageIdInput(
            orderNumberOperations.GetOrderNumber(),
            orderNumberOperations.GetShortOptionsAsString(),
            ImageType.ProductImage
        );

        var resultGetImageId = _getImageIdService.RequestSync(inputGetImageId);

        // A returned id is kept only if it is non-empty and a translated picture exists for it
        // under the invariant culture; otherwise the unknown-device image is used, so callers
        // always get a non-null id.
        return resultGetImageId != null
               && !string.IsNullOrEmpty(resultGetImageId.ImageId)
               && _globalization.GetTranslatedPicture(resultGetImageId.ImageId,
                   System.Globalization.CultureInfo.InvariantCulture) != null
            ? resultGetImageId.ImageId
            : "ID_UnknownDevice";
    }

    private (DriveCliqConnector? ModuleEndConnector, DriveCliqConnector? MotorEndConnector)
        GetSelectedEndpointConnectors(EndpointConfigurationData endpointConfigurationData)
    {
        var moduleEndConnector = _driveCliqConnectorHandler.GetDriveCliqConnectorOfEndpoint(
            endpointConfigurationData.ModuleEndDeviceId, endpointConfigurationData.ModuleEndPort);

        var motorEndConnector = _driveCliqConnectorHandler.GetDriveCliqConnectorOfEndpoint(
            endpointConfigurationData.MotorEndDeviceId, endpointConfigurationData.MotorEndPort);

        return (moduleEndConnector, motorEndConnector);
    }

    /// <summary>
    /// Each of the eight listed sensor module kinds maps to its own icon id; any other device falls
    /// back to the unknown-device image.
    /// </summary>
    private string GetSensorModuleImageId(EndpointDevice endpointDevice) => endpointDevice switch
    {
        EndpointDevice.SMC10 => "ID_icon_SMC10",
        EndpointDevice.SMC20 => "ID_icon_SMC20",
        EndpointDevice.SMC30 => "ID_icon_SMC30",
        EndpointDevice.SMC40 => "ID_icon_SMC40",
        EndpointDevice.SME20 => "ID_icon_SME20",
        EndpointDevice.SME120 => "ID_icon_SME120",
        EndpointDevice.SME25 => "ID_icon_SME25",
        EndpointDevice.SME125 => "ID_icon_SME125",
        _ => "ID_UnknownDevice"
    };
}
