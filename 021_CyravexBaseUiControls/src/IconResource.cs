using System;
using System.Windows.Media;

namespace Cyravex.Base.Ui.Controls;

/// <summary>
/// The picture an <see cref="IconPresenter"/> shows (see <see cref="IconResourceType"/>).
/// </summary>
public abstract class IconResource
{
    public abstract IconResourceType ResourceType { get; }
}

/// <summary>
/// An icon given as a bitmap.
/// </summary>
public class BitmapIconResource : IconResource
{
    public override IconResourceType ResourceType => IconResourceType.BitmapIcon;

    public ImageSource BitmapIconSource { get; set; }
}

/// <summary>
/// An icon given as SVG: a resource (markup, element or image) or the URI of an .svg file.
/// </summary>
public class SvgIconResource : IconResource
{
    public override IconResourceType ResourceType => IconResourceType.SvgIcon;

    public object SvgIconSource { get; set; }

    public Uri UriSource { get; set; }
}
