/*
 * Filter view with no logic of its own; its XAML defines everything it shows.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Configurator2.Views;

/// <summary>
/// Interaktionslogik für InformationFilterView.xaml
/// </summary>
public partial class InformationFilterView : UserControl
{
	public InformationFilterView()
	{
		InitializeComponent();
	}
}
