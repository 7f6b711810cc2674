using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.Popups.Views;
/// <summary>
/// Interaktionslogik für MediaPopupView.xaml
/// </summary>
public partial class MediaPopupView : Cyravex.Windows.Prism.Popup.Controls.PopupControl
{
    /// <summary>
    ///  Initializes a new instance of the <see cref="MediaPopupView"/> class.
    /// </summary>
    public MediaPopupView()
    {
        // InitializeComponent loads the XAML markup and creates Button_Style_OpenInet; that field
        // is null before this call returns.
        InitializeComponent();
    }
}
