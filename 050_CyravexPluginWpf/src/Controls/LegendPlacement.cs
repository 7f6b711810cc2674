/*
 * Lists four edges, six top or bottom alignments, and None for placing a legend.
 */
namespace Cyravex.Plugin.Wpf.Controls;

public enum LegendPlacement
{
    Left,
    Top,
    Right,
    Bottom,
    TopLeft,
    TopCenter,
    TopRight,
    BottomLeft,
    BottomCenter,
    BottomRight,
    None
}
