/*
 * Filter view whose constructor only builds the controls declared in its XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Configurator2.Views;

/// <summary>
/// Interaktionslogik für RangeFilterView.xaml
/// </summary>
public partial class RangeFilterView : UserControl
{
	public RangeFilterView()
	{
		InitializeComponent();
	}
}
