/*
 * Creates device controllers for a given axis and product type. It hands each controller the image
 * id service and globalization instance it received once at construction. The factory adds no
 * checks of its own.
 */
using Desktop.Cable.UI.Backend.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Backend;

public class CableDeviceControllerFactory : ICableDeviceControllerFactory
{
    private ISS_GetImageId GetImageId { get; }
    private ISizerGlobalization Globalization { get; }

    public CableDeviceControllerFactory(ISS_GetImageId getImageId, ISizerGlobalization globalization)
    {
        GetImageId = getImageId;
        Globalization = globalization;
    }

    /// <summary>
    /// The axis null check happens in the controller constructor, so a null axis throws there.
    /// </summary>
    public ICableDeviceController Create(IReadOnlyAxis axis, ProductType productType)
    {
        return new CableDeviceController(axis, productType, GetImageId, Globalization);
    }
}
