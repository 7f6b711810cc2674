/*
 * Lists where a dragged item may be inserted: inside, at one of four sides, or undefined.
 */
namespace Cyravex.DragAndDrop
{
    public enum InsertPositions
    {
        Inside,
        Top,
        Left,
        Bottom,
        Right,

        // the not-yet-known position
        Undefined,
    }
}
