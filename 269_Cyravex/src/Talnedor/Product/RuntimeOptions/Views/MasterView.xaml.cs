/*
 * Gives a WPF user control whose constructor builds its XAML-declared element tree through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.RuntimeOptions.Views;

public partial class MasterView : UserControl
{
	public MasterView()
	{
		InitializeComponent();
	}
}
