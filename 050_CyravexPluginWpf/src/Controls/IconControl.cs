// IconControl: shows a plug-in icon (an IconType) at one of the named sizes, as the image that the application's
// resources hold for it (missing from the first commit; the project tree and the plug-in commands create it).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Cyravex.Plugin.Wpf.Converters;

namespace Cyravex.Plugin.Wpf.Controls;

public class IconControl : ContentControl
{
    private IconType _icon;
    private IconSize _size;

    public IconType Icon
    {
        get => _icon;
        set
        {
            _icon = value;
            Refresh();
        }
    }

    public IconSize Size
    {
        get => _size;
        set
        {
            _size = value;
            Refresh();
        }
    }

    /// <summary>The image of the icon; none while the resources hold no image for it.</summary>
    private void Refresh()
    {
        var source = Lookup.Icon.TryGetValue(_icon, out var key) ? Application.Current?.TryFindResource(key) as ImageSource : null;
        if (source == null)
        {
            Content = null;
            return;
        }

        var image = new Image { Source = source };
        var pixels = Lookup.Size.TryGetValue(_size, out var size) ? (double)size : 0d;
        if (pixels > 0)
        {
            image.Width = pixels;
            image.Height = pixels;
        }

        Content = image;
    }
}
