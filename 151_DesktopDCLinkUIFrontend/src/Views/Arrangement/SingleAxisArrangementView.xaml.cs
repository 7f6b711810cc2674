namespace Desktop.DCLink.UI.Frontend.Views.Arrangement;

/// <summary>
/// Interaction logic for SingleAxisArrangementView.xaml
/// </summary>
public partial class SingleAxisArrangementView
{
    /// <summary>
    /// The base class is taken from the XAML root element.
    /// </summary>
    public SingleAxisArrangementView()
    {
        InitializeComponent();
    }
}
