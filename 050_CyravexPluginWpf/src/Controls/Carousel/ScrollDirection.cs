/*
 * Names the two vertical scroll directions used in the carousel namespace.
 */
namespace Cyravex.Plugin.Wpf.Controls.Carousel;

internal enum ScrollDirection
{
    Up,
    Down
}
