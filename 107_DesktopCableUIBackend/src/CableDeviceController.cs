/*
 * Gives a cable view the state of one device slot on an axis: whether a product is chosen, its
 * order number, a placeholder text id, an image id, and whether navigation is allowed. Update
 * reads the axis product for the configured product type and recomputes every exposed property
 * from it. Initialize only calls Update, so the properties hold their defaults until Initialize or
 * Update has run. The motor device id and motor count are read live from the axis on each access.
 */
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Helpers;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Backend;

public class CableDeviceController : ICableDeviceController
{
    public IReadOnlyAxis Axis { get; }
    private ProductType ProductType { get; }
    private string? ProductOrderNumber { get; set; }
    private string? ProductShortOptions { get; set; }
    private ISS_GetImageId GetImageId { get; }
    private ISizerGlobalization Globalization { get; }

    public CableDeviceController(IReadOnlyAxis axis, ProductType productType, ISS_GetImageId getImageId, ISizerGlobalization globalization)
    {
        Precondition.IsNotNull(axis, nameof(axis));
        Axis = axis;
        ProductType = productType;
        GetImageId = getImageId;
        Globalization = globalization;
    }

    public void Initialize()
    {
        Update();
    }

    public void Deinitialize()
    {

    }

    /// <summary>
    /// Picks which product and which order-number key to read. On drive-system or ELV-integrated
    /// axes, a FreqConv slot reads the Motor product with the "Inverter" key. On other axes,
    /// FreqConv falls to the last branch. A missing product yields empty strings, which leaves the
    /// device unselected.
    /// </summary>
    public void Update()
    {
        if (ProductType == ProductType.Motor)
        {
            (ProductOrderNumber, ProductShortOptions) = Axis.GetProduct(ProductType)?.GetProductOrderNumber("Motor") ?? (string.Empty, string.Empty);
        }
        else if (ProductType == ProductType.FreqConv && (Axis.IsAxis4DriveSystem() || Axis.IsAxis4ElvIntegrated()))
        {
            (ProductOrderNumber, ProductShortOptions) = Axis.GetProduct(ProductType.Motor)?.GetProductOrderNumber("Inverter") ?? (string.Empty, string.Empty);
        }
        else if (ProductType == ProductType.MotorModule)
        {
            (ProductOrderNumber, ProductShortOptions) = Axis.GetProduct(ProductType)?.GetProductOrderNumber("MotorModule") ?? (string.Empty, string.Empty);
        }
        else
        {
            (ProductOrderNumber, ProductShortOptions) = Axis.GetProduct(ProductType)?.GetProductOrderNumber() ?? (string.Empty, string.Empty);
        }

        // The order is fixed: IsDeviceSelected must be set before GetDeviceText reads it.
        IsDeviceSelected = !string.IsNullOrEmpty(ProductOrderNumber);
        IsNavigationPossible = !Axis.IsAxis4DriveSystem() && !Axis.IsAxis4ElvIntegrated();
        DeviceText = GetDeviceText();
        DeviceImageId = ArticleImageProvider.GetDeviceImageId(ProductType, Axis, GetImageId);
    }

    /// <summary>
    /// Returns an empty string when a device is selected. Otherwise it returns a text id for Motor,
    /// FreqConv or MotorModule, and any other product type with no selection throws. For example,
    /// an unselected MotorModule slot yields "ID_NoMotorModuleSelected".
    /// </summary>
    private string GetDeviceText()
    {
        if (IsDeviceSelected)
        {
            return string.Empty;
        }

        switch (ProductType)
        {
            case ProductType.Motor:
                return "ID_NoMotorSelected";
            case ProductType.FreqConv:
                return "ID_NoFreqConvSelected";

            case ProductType.MotorModule:
                return "ID_NoMotorModuleSelected";
        }

        throw new System.InvalidOperationException($"{nameof(GetDeviceText)} called with invalid product type {ProductType}");

    }

    public bool IsDeviceSelected { get; private set; }

    public bool IsNavigationPossible { get; private set; }

    public string DeviceText { get; private set;}

    public string DeviceImageId { get; private set; } = default!;

    public string MotorDeviceId => Axis.GetMotorDeviceId();

    /// <summary>
    /// Falls back to 0 when the axis has no load distribution settings.
    /// </summary>
    public int NumberOfMotors => Axis.GetLoadDistributionSettings()?.GetNumberOfMotors() ?? 0;
}
