/*
 * WPF user control code-behind whose constructor just builds the XAML-declared content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.Views;

/// <summary>
/// Interaktionslogik für SmartFilterArticleDetailsView.xaml
/// </summary>
public partial class SmartFilterArticleDetailsView : UserControl
{
  public SmartFilterArticleDetailsView()
  {
    InitializeComponent();
  }
}
