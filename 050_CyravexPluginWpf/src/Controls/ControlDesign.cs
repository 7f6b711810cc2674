/*
 * Design choice for a control; an unset value defaults to Compact, the zero member.
 */
namespace Cyravex.Plugin.Wpf.Controls;

public enum ControlDesign
{
    Compact,
    Modern,
    Auto
}
