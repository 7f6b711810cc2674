using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.DomainServices.Interfaces.Database;

/// <summary>
/// Driven port for the product images: the image id of a product (order number with short options) for an image type.
/// </summary>
public interface IDBAdapterForImages
{
    string GetImageIdForProduct(string orderNumber, string shortOptions, ImageType imageType);
}
