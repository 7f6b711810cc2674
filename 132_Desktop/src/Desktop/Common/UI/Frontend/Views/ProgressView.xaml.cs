using System.Windows.Controls;

#nullable disable
namespace Desktop.Common.UI.Frontend.Views
{
  /// <summary>ProgressView</summary>
  public partial class ProgressView : UserControl
  {
    /// <summary>Initializes a new instance of the ProgressView class.</summary>
    public ProgressView()
    {
      // Without this call the XAML content never loads and nothing shows.
      this.InitializeComponent();
    }
  }
}
