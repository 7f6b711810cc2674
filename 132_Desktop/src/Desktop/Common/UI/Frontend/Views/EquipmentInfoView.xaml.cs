using System.Windows.Controls;

#nullable disable
namespace Desktop.Common.UI.Frontend.Views
{
  /// <summary>EquipmentInfoView</summary>
  public partial class EquipmentInfoView : UserControl
  {
    /// <summary>Initializes a new instance of the EquipmentInfoView class.</summary>
    public EquipmentInfoView()
    {
      // Must run first, because named elements and bindings come from the XAML here.
      this.InitializeComponent();
    }
  }
}
