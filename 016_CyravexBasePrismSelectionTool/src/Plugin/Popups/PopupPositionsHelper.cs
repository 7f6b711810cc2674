using Cyravex.Plugin;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Popups;

/// <summary>
/// Implements helper function to get the position of popup.
/// </summary>
internal class PopupPositionsHelper
{
    /// <summary>
    /// Gets the position.
    /// </summary>
    /// <param name="definition">The definition.</param>
    /// <returns></returns>
    public static PopupPositions GetPosition(PopupDefinition definition)
    {
        return GetPosition(definition.Size, definition.Position);
    }

    /// <summary>
    /// Gets the position.
    /// </summary>
    /// <param name="size">The size of the popup.</param>
    /// <param name="position">The position of the popup.</param>
    /// <returns></returns>
    private static PopupPositions GetPosition(PopupSize size, PopupPosition position)
    {
        // Full size wins over any position, so Full with TopLeft still gives Fullscreen.
        if (size == PopupSize.Full)
        {
            return PopupPositions.Fullscreen;
        }

        // Positions without a mapping also fall back to full screen.
        return position switch
        {
            PopupPosition.BottomLeft => PopupPositions.BottomLeft,
            PopupPosition.BottomCenter => PopupPositions.BottomCenter,
            PopupPosition.BottomRight => PopupPositions.BottomRight,
            PopupPosition.Center => PopupPositions.Center,
            PopupPosition.TopLeft => PopupPositions.TopLeft,
            PopupPosition.TopCenter => PopupPositions.TopCenter,
            PopupPosition.TopRight => PopupPositions.TopRight,
            PopupPosition.Fullscreen => PopupPositions.Fullscreen,
            _ => PopupPositions.Fullscreen,
        };
    }

    /// <summary>Gets the position.</summary>
    /// <param name="definition">The definition.</param>
    /// <returns></returns>
    public static PopupPositions GetPosition(CatalogPopupDefinition definition)
    {
        // Catalog popups use the same size and position rules as ordinary popups.
        return GetPosition(definition.Size, definition.Position);
    }
}
