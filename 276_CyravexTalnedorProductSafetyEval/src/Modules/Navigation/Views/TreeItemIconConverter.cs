/*
 * Turns a node's TreeItemIcon value into one of the icon resources assigned to the converter's
 * properties, for one-way bindings.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Cyravex.Base.Ui.Controls;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.ViewModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.Views;

public class TreeItemIconConverter : IValueConverter
{
    public IconResource DetectionIcon { get; set; }
    public IconResource FolderIcon { get; set; }
    public IconResource EvaluationIcon { get; set; }
    public IconResource NoneIcon { get; set; }
    public IconResource ReactionIcon { get; set; }
    public IconResource TwoChannelIcon { get; set; }
    public IconResource SafetyAreaIcon { get; set; }
    public IconResource SafetyFunctionIcon { get; set; }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not TreeItemIcon icon)
        {
            // Values that are not a TreeItemIcon, such as null, leave the target unchanged instead
            // of clearing it.
            return Binding.DoNothing;
        }

        // None and any value not listed fall back to NoneIcon; if an icon property was never set,
        // the result is null.
        return icon switch
        {
            TreeItemIcon.Folder => FolderIcon,
            TreeItemIcon.Detection => DetectionIcon,
            TreeItemIcon.Evaluation => EvaluationIcon,
            TreeItemIcon.Reaction => ReactionIcon,
            TreeItemIcon.TwoChannel => TwoChannelIcon,
            TreeItemIcon.SafetyArea => SafetyAreaIcon,
            TreeItemIcon.SafetyFunction => SafetyFunctionIcon,
            _ => NoneIcon
        };
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Converting back is not supported, so values coming from the target are ignored.
        return Binding.DoNothing;
    }
}
