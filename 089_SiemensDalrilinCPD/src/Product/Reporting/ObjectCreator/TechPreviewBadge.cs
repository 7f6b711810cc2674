// Badge that the report shows beside a load whose type is a tech preview (written from its caller, ElectricalLoadIecObjectCreator).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Siemens.Dalrilin.CPD.Common.Ui.Controls;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator;

public class TechPreviewBadge : ContentControl
{
    public TechPreviewBadge()
    {
        Content = new Border
        {
            BorderBrush = Brushes.DarkOrange,
            BorderThickness = new Thickness(1),
            CornerRadius = new CornerRadius(3),
            Padding = new Thickness(4, 1, 4, 1),
            Child = new TranslatedTextControl { TextId = "TechPreview", Foreground = Brushes.DarkOrange, FontWeight = FontWeights.Bold }
        };
    }
}
