#nullable disable
namespace Desktop.Common.UI.Frontend.Views
{
  /// <summary>
  /// Interaction logic for this container view, in which other views can be navigated to.
  /// </summary>
  public partial class ContainerForNavigatableView : NavigatableView
  {
    /// <summary>
    /// Initializes a new instance of the ContainerForNavigatableView class.
    /// </summary>
    public ContainerForNavigatableView()
    {
      // The XAML root must also be NavigatableView, because partial parts cannot declare different
      // base classes.
      this.InitializeComponent();
    }
  }
}
