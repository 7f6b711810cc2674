/*
 * Maps a PageIcon value to the matching IconResource property set on the converter instance. The
 * mapping runs one way only.
 */
using System.Globalization;
using System.Windows.Data;
using Cyravex.Base.Ui.Controls;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.ViewModels.Pages;

internal class PageIconConverter : IValueConverter
{
    public IconResource InfrastructureIcon { get; set; }
    public IconResource CentralControllerIcon { get; set; }
    public IconResource DistributedControllerIcon { get; set; }
    public IconResource UnitIcon { get; set; }
    public IconResource ResultIcon { get; set; }

    public object Convert(object? value, Type targetType, object parameter, CultureInfo culture)
    {
        // Null, or any value that is not a PageIcon, gives null.
        if (value is not PageIcon pageIcon)
            return null;

        switch (pageIcon)
        {
            case PageIcon.CentralController:
                return CentralControllerIcon;
            case PageIcon.DistributedController:
                return DistributedControllerIcon;
            case PageIcon.Infrastructure:
                return InfrastructureIcon;
            case PageIcon.Unit:
                return UnitIcon;
            case PageIcon.Result:
                return ResultIcon;
            // PageIcon.None and any undefined enum value, such as a cast integer, fall through to
            // null here.
            default:
                return null;
        }
    }

    public object ConvertBack(object? value, Type targetType, object parameter, CultureInfo culture)
    {
        // Binding.DoNothing tells WPF to leave the source unchanged, so a two-way binding never
        // writes an icon back.
        return Binding.DoNothing;
    }
}
