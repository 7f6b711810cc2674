/*
 * Named drop indicator positions: None plus the four edges Top, Left, Bottom and Right.
 */
namespace Cyravex.Windows.Extensions.ComponentOne.DragAndDrop;

public enum DropIndicatorPositions
{
    None,
    Top,
    Left,

    Bottom,
    Right
}
