/*
 * Names two vertical directions: top to bottom and bottom to top.
 */
namespace Desktop.DQ.UI.WiringEditor.Enums
{
    public enum Direction
    {
        TopToBottom,
        BottomToTop
    }
}
