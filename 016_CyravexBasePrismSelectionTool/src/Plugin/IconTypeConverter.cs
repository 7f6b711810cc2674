using Cyravex.Plugin;
using Cyravex.Plugin.Wpf.Converters;

// This class is used to convert IconType to ImageSource from script land.

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

/// <summary>
/// Gives script code a way to turn an IconType into an image source without using the WPF converter
/// pipeline.
/// </summary>
public class IconTypeConverter
{
    public object ToIconSource(IconType iconType)
    {
        // The converter ignores target type, parameter and culture here, so all three are passed
        // as null.
        return new IconTypeToIconSourceConverter().Convert(iconType, null, null, null);
    }
}
