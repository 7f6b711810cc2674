using System.Windows.Media;

namespace Cyravex.Base.Ui.Controls;

/// <summary>
/// One font icon of a <see cref="CompoundFontIcon"/>: the resource key of its glyph (see
/// <see cref="IconResourceType.FontIcon"/>) and the brush it is drawn with.
/// </summary>
public class FontIconResource : IconResource
{
    public override IconResourceType ResourceType => IconResourceType.FontIcon;

    public string ResourceKey { get; set; }

    public Brush Foreground { get; set; }
}
