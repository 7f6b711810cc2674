// The order list's export popup view, whose XAML is not in the tree: a plain popup control (its layout is not rebuilt).
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Views.Export
{
    /// <summary>Export popup of the order list (ExportViewModel).</summary>
    public class ExportView : PopupControl
    {
    }
}
