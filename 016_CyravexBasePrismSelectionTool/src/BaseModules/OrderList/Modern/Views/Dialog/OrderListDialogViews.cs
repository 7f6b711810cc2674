// The order list's dialog views, whose XAML is not in the tree: plain popup controls (their layout is not rebuilt).
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Views.Dialog
{
    /// <summary>Notice that drive trains are exported only when signed in to the mall (DriveTrainViewModel).</summary>
    public class ExportWithDriveTrainNoticeView : PopupControl
    {
    }

    /// <summary>Notice that drive-train prices are not ready yet (DriveTrainViewModel).</summary>
    public class DriveTrainPriceNotReadyView : PopupControl
    {
    }

    /// <summary>Direct order dialog of an order grouping (DirectOrderViewModel).</summary>
    public class DirectOrderPopup : PopupControl
    {
    }

    /// <summary>Product selector dialog (SelectorViewModel).</summary>
    public class SelectorView : PopupControl
    {
    }

    /// <summary>Manufacturer selector dialog (ManufacturerSelectorViewModel).</summary>
    public class ManufacturerSelectorView : PopupControl
    {
    }

    /// <summary>Extended exchange offer dialog (EeoSelectorViewModel).</summary>
    public class EeoSelectorView : PopupControl
    {
    }

    /// <summary>Order optimization dialog (OptimizeOrderListPopupViewModel).</summary>
    public class OptimizeOrderListPopup : PopupControl
    {
    }
}
