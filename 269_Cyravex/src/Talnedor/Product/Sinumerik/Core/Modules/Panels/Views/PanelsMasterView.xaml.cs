/*
 * Code-behind for the panels master view, which only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Panels.Views;

public partial class PanelsMasterView : UserControl
{
	public PanelsMasterView() =>
		InitializeComponent();
}
