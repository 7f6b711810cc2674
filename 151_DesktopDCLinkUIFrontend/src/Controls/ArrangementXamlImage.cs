/*
 * Supplies the visual for an arrangement image. When the helper returns a XAML stream for the id,
 * that stream is parsed into an element. When it returns null, a white placeholder canvas is built
 * instead, sized from numbers embedded in the id and holding a black border one unit thick.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Desktop.Common.Infrastructure.Commons.XamlImageHelper;
using Desktop.Common.UI.Controls;

namespace Desktop.DCLink.UI.Frontend.Controls;

public class ArrangementXamlImage : XamlImage
{
    private const double WIDTHRATIO = 1.363;
    private const double HEIGHTRATIO = 1.35;

    static ArrangementXamlImage()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(ArrangementXamlImage),
            new FrameworkPropertyMetadata(typeof(ArrangementXamlImage)));
    }

    protected override UIElement LoadXaml(string id)
    {
        using (var stream = XamlImageHelper.GetStream(id))
        {
            if (stream == null)
            {
                var canvas = new Canvas();
                canvas.Background = Brushes.White;

                // For id "x.600_400.y", the width is 600 and the height is 400, so the canvas is
                // 817.8 by 540 and the border is 815.8 by 538.
                DimonsionsFromPath(id, out var width, out var height);
                canvas.Width = width * WIDTHRATIO;
                canvas.Height = height * HEIGHTRATIO;

                var border = new Border();
                border.Width = width * WIDTHRATIO - 2;
                border.Height = height * HEIGHTRATIO - 2;
                border.BorderBrush = Brushes.Black;
                border.BorderThickness = new Thickness(1);
                border.HorizontalAlignment = HorizontalAlignment.Left;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                canvas.Children.Add(border);

                return canvas;
            }
            else
            {
                // Yields null when the loaded root element is not a UIElement.
                return XamlReader.Load(stream) as UIElement;
            }
        }
    }

    /// <summary>
    /// The width is the last dot-separated piece before the first underscore, and the height is the
    /// first dot-separated piece after it. int.Parse throws if either piece is not an integer.
    /// </summary>
    private static void DimonsionsFromPath(string id, out int width, out int height)
    {
        var splitted = id.Split('_');
        width = int.Parse(splitted[0].Split('.').Last());
        height = int.Parse(splitted[1].Split('.').First());
    }
}
