using System.Windows.Controls;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Views;

/// <summary>
///     Interaction logic for TileNumericListItemView.xaml
/// </summary>
public partial class TileNumericListItemView
{
    /// <summary>
    /// The base class comes from the XAML root element, which is a UserControl.
    /// </summary>
    public TileNumericListItemView()
    {
        // Tile_Actions and Tile_Content are null before this call.
        InitializeComponent();
    }
}
