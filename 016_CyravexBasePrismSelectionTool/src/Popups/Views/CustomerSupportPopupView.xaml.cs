using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.Popups.Views;

/// <summary>
///  Interaktionslogik für CustomerSupportPopupView.xaml
/// </summary>
public partial class CustomerSupportPopupView : Cyravex.Windows.Prism.Popup.Controls.PopupControl
{
    /// <summary>
    ///  Initializes a new instance of the <see cref="CustomerSupportPopupView"/> class.
    /// </summary>
    public CustomerSupportPopupView()
    {
        // InitializeComponent loads the XAML markup and creates NotesTextBox; the field stays null
        // until this call, so code touching it must run afterwards.
        InitializeComponent();
    }
}
