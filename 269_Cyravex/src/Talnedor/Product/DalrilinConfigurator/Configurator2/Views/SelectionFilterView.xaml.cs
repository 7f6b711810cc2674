/*
 * Filter view with no code-behind logic; the constructor loads the XAML-declared controls.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Configurator2.Views;

/// <summary>
/// Interaktionslogik für SelectionFilterView.xaml
/// </summary>
public partial class SelectionFilterView : UserControl
{
	public SelectionFilterView()
	{
		InitializeComponent();
	}
}
