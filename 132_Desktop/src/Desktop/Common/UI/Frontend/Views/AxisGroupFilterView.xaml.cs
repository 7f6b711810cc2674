/*
 * Code-behind for a user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;

#nullable enable
namespace Desktop.Common.UI.Frontend.Views
{
  /// <summary>A filter for axis groups</summary>
  public partial class AxisGroupFilterView : UserControl
  {
    public AxisGroupFilterView()
    {
      this.InitializeComponent();
    }
  }
}
