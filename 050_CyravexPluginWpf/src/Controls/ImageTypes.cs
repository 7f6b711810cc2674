/*
 * Kind of image wanted; an unset value defaults to Default, the zero member.
 */
namespace Cyravex.Plugin.Wpf.Controls;

public enum ImageTypes
{
    Default,
    Thumbnail,
}
