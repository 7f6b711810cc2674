namespace Shared.Common.Infrastructure.Commons.Observer;

/// <summary>
/// Its code continues the numbering used by CommonNotifications, so values must not collide with
/// it.
/// </summary>
public static class ProductNotifications
{
    /// <summary>
    /// Indicates that the value of the SelectedProducts property has changed.
    /// </summary>
    public const int SelectedProductsChanged = 10020;
}
