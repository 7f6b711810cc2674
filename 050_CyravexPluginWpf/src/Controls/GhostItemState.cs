/*
 * State of a ghost item; an unset value defaults to Empty, the zero member.
 */
namespace Cyravex.Plugin.Wpf.Controls;

public enum GhostItemState
{
    Empty,
    Filled
}
