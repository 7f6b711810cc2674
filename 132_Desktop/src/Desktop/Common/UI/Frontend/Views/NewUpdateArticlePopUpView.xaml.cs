/*
 * Code-behind for a user control whose constructor does nothing except load the layout its XAML
 * defines.
 */
using System.Windows.Controls;

#nullable disable
namespace Desktop.Common.UI.Frontend.Views
{
  /// <summary>Interaction logic for NewUpdateArticlePopUpView.xaml</summary>
  public partial class NewUpdateArticlePopUpView : UserControl
  {
    public NewUpdateArticlePopUpView()
    {
      this.InitializeComponent();
    }
  }
}
