/*
 * Turns a project tree command's small and large icons into displayable objects: an IconType
 * becomes an IconControl of Normal or Large size, and anything else passes through.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Wpf.Controls;
using Cyravex.Plugin.Wpf.Converters;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

public static class GroupCommandExtensions
{
    /// <summary>
    /// Any value that is not an IconType, null included, is returned unchanged.
    /// </summary>
    private static object Convert(object icon, IconSize size)
    {
        if (icon is IconType iconType)
        {
            return new IconControl { Icon = iconType, Size = size };
        }

        return icon;
    }

    public static object GetIcon(this IProjectTreeCommand command)
    {
        return Convert(command.Icon, IconSize.Normal);
    }

    public static object GetLargeIcon(this IProjectTreeCommand command)
    {
        return Convert(command.LargeIcon, IconSize.Large);
    }
}
