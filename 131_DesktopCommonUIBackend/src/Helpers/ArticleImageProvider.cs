// Article image ids of the drive-sizing views and reports: missing from the first commit, written from its callers.
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ProductAdapter;

namespace Desktop.Common.UI.Backend.Helpers;

/// <summary>
/// Looks up the image id of an article (order number without hyphens and short options) through the image service;
/// a missing product, order number or service gives an empty id.
/// </summary>
public static class ArticleImageProvider
{
    public static string GetArticleImageId(string orderNumber, string shortOptions, ISS_GetImageId getImageId)
    {
        if (getImageId == null || string.IsNullOrEmpty(orderNumber))
        {
            return string.Empty;
        }

        GetImageIdResult result = getImageId.RequestSync(new GetImageIdInput(orderNumber, shortOptions ?? string.Empty, ImageType.ProductImage));
        return result?.ImageId ?? string.Empty;
    }

    /// <summary>
    /// The product's own article, or the article in its container of the given type (e.g. "Motor", "Inverter").
    /// </summary>
    public static string GetArticleImageId(IReadOnlyProduct product, ISS_GetImageId getImageId, string articleContainerType = null)
    {
        if (product == null)
        {
            return string.Empty;
        }

        var (orderNumber, shortOptions) = articleContainerType == null
            ? product.GetProductOrderNumber()
            : product.GetProductOrderNumber(articleContainerType);
        return GetArticleImageId(ArticleWithQuantity.RemoveHyphens(orderNumber), shortOptions, getImageId);
    }

    public static string GetArticleImageIdForAdditionalProduct(string orderNumber, string shortOptions, ISS_GetImageId getImageId) =>
        GetArticleImageId(orderNumber, shortOptions, getImageId);

    public static string GetArticleImageIdForFrequencyConverter(IReadOnlyProduct product, ISS_GetImageId getImageId) =>
        GetArticleImageId(product, getImageId);

    public static string GetArticleImageIdForMotorModule(IReadOnlyProduct product, ISS_GetImageId getImageId, bool includeShortOptions = true) =>
        WithOptions(product, getImageId, "MotorModule", includeShortOptions);

    public static string GetArticleImageIdForLineModule(IReadOnlyProduct product, ISS_GetImageId getImageId, bool includeShortOptions = true) =>
        WithOptions(product, getImageId, null, includeShortOptions);

    public static string GetArticleImageIdForMotor(IReadOnlyProduct product, ISS_GetImageId getImageId) =>
        GetArticleImageId(product, getImageId, "Motor");

    public static string GetArticleImageIdForGearedMotor(IReadOnlyProduct product, ISS_GetImageId getImageId) =>
        GetArticleImageId(product, getImageId);

    public static string GetArticleImageIdForDriveSystem(IReadOnlyProduct product, ISS_GetImageId getImageId) =>
        GetArticleImageId(product, getImageId);

    public static string GetArticleImageIdForWallMountedDriveSystem(IReadOnlyProduct product, ISS_GetImageId getImageId, string articleContainerType) =>
        GetArticleImageId(product, getImageId, articleContainerType);

    public static string GetArticleImageIdForAdapterGearedMotor(IReadOnlyProduct product, ISS_GetImageId getImageId, string articleContainerType) =>
        GetArticleImageId(product, getImageId, articleContainerType);

    /// <summary>
    /// Image of the axis device of the given product type: motors and motor modules from their article container.
    /// </summary>
    public static string GetDeviceImageId(ProductType productType, IReadOnlyAxis axis, ISS_GetImageId getImageId)
    {
        IReadOnlyProduct product = axis?.GetProduct(productType);
        return productType switch
        {
            ProductType.Motor => GetArticleImageIdForMotor(product, getImageId),
            ProductType.MotorModule => GetArticleImageIdForMotorModule(product, getImageId),
            _ => GetArticleImageId(product, getImageId),
        };
    }

    private static string WithOptions(IReadOnlyProduct product, ISS_GetImageId getImageId, string articleContainerType, bool includeShortOptions)
    {
        if (product == null)
        {
            return string.Empty;
        }

        var (orderNumber, shortOptions) = articleContainerType == null
            ? product.GetProductOrderNumber()
            : product.GetProductOrderNumber(articleContainerType);
        return GetArticleImageId(ArticleWithQuantity.RemoveHyphens(orderNumber), includeShortOptions ? shortOptions : string.Empty, getImageId);
    }
}
