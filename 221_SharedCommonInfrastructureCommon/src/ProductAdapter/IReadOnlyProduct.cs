namespace Shared.Common.Infrastructure.Commons.ProductAdapter;

/// <summary>
/// Read access to one product bound to a device by DeviceId.
/// </summary>
public interface IReadOnlyProduct
{
    string DeviceId { get; }

    /// <summary>
    /// Returns the manufacturer order number of the category "OrderNoEntries" in the product.
    /// Therefore, I am not sure why, but this always returned the entry of the main drive. On drive articles that where not connected through a network, this returned the Power Units entry.
    /// Now, I return a tuple of the order number (without short options) and its short options.
    /// On drive systems, if available, I return the order number of the main drive with the container type name "Category_Drive", primarily. Otherwise, a list of all order numbers, with empty names.
    /// We do not return the order number of the power unit, because we request the product that is connected through a network interface.
    /// On non-drive systems, returns a tuple of each entry and an empty name.
    /// </summary>
    /// <returns>The order number without short options and the short options; both empty when none is found.</returns>
    (string orderNumber, string shortOptions) GetProductOrderNumber();

    /// <summary>
    /// Returns the manufacturer order number of the category "OrderNoEntries" of the given container type in the product.
    /// </summary>
    /// <param name="articleContainerType">the container type category name that should be returned</param>
    /// <returns>the order number</returns>
    (string orderNumber, string shortOptions) GetProductOrderNumber(string articleContainerType);
}
