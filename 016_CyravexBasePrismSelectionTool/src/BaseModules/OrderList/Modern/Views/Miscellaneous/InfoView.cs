// The order item's details popup view, whose XAML is not in the tree: a plain popup control (its layout is not rebuilt).
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Views.Miscellaneous
{
    /// <summary>Order quantities of an order item (InfoViewModel).</summary>
    public class InfoView : PopupControl
    {
    }
}
