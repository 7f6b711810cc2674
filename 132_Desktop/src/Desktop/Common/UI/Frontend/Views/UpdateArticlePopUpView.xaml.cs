using System.Windows.Controls;

namespace Desktop.Common.UI.Frontend.Views;

/// <summary>
///     Interaction logic for UpdateArticlePopUpView.xaml
/// </summary>
public partial class UpdateArticlePopUpView : UserControl
{
    public UpdateArticlePopUpView()
    {
        // InitializeComponent loads the pop-up's XAML; named elements stay null until it has run.
        InitializeComponent();
    }
}
