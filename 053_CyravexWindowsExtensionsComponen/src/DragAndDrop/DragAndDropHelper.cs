using System.Windows;
using System.Windows.Controls.Primitives;
using CoreDragAndDrop = Cyravex.DragAndDrop;

namespace Cyravex.Windows.Extensions.ComponentOne.DragAndDrop;

/// <summary>
/// Offers helper functions for exposing the component one forwarded drag and drop behavior to the Cyravex drag and drop interfaces
/// </summary>
public static class DragAndDropHelper
{
    /// <summary>
    /// Gets the <see cref="CoreDragAndDrop.InsertPositions"/> from a <see cref="DropIndicator"/>
    /// </summary>
    /// <param name="indicator">The handled instance</param>
    /// <returns>The requested insert position</returns>
    /// <exception cref="ArgumentOutOfRangeException">If the indicators position is not within the accepted enumeration values</exception>
    public static CoreDragAndDrop.InsertPositions GetInsertPosition(DropIndicator? indicator)
    {
        // A null indicator and one with position None both mean no insert position was picked.
        switch (indicator?.Position)
        {
            case DropIndicatorPositions.None or null:
                return CoreDragAndDrop.InsertPositions.Undefined;
            case DropIndicatorPositions.Top:
                return CoreDragAndDrop.InsertPositions.Top;
            case DropIndicatorPositions.Left:
                return CoreDragAndDrop.InsertPositions.Left;
            case DropIndicatorPositions.Bottom:
                return CoreDragAndDrop.InsertPositions.Bottom;
            case DropIndicatorPositions.Right:
                return CoreDragAndDrop.InsertPositions.Right;
            default:
                // Raised for enum values outside the named cases, for example a cast integer.
                throw new ArgumentOutOfRangeException(
                    "Position",
                    indicator?.Position,
                    $"Not specified postion of indicator (Value: '{indicator?.Position}')");
        }
    }
}
