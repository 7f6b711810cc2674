/*
 * Sort states, with None declared first so it is the default value zero.
 */
namespace Cyravex.Plugin.Wpf.Controls;

public enum SortDirection
{
    None,
    Ascending,
    Descending,
}
