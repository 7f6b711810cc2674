namespace Desktop.DCLink.UI.Frontend.Views.Arrangement;

/// <summary>
/// Interaction logic for MultiAxisArrangementView.xaml
/// </summary>
public partial class MultiAxisArrangementView
{
    /// <summary>
    /// The base class comes from the XAML root element, not here.
    /// </summary>
    public MultiAxisArrangementView()
    {
        InitializeComponent();
    }
}
