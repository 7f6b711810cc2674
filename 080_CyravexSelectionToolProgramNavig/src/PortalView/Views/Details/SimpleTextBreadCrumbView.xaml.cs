/*
 * WPF user control code-behind whose constructor only loads the matching XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Navigation.PortalView.Views.Details
{
  /// <summary>
  /// Interaction logic for SimpleTextBreadCrumbView.xaml
  /// </summary>
  public partial class SimpleTextBreadCrumbView : UserControl
  {
    public SimpleTextBreadCrumbView() {
      // Named XAML elements are usable only after this call.
      InitializeComponent();
    }
  }
}
