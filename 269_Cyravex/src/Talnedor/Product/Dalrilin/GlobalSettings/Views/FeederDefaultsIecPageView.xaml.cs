/*
 * WPF user control code-behind; the constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Views
{
	public partial class FeederDefaultsIecPageView : UserControl
	{
		public FeederDefaultsIecPageView()
		{
			InitializeComponent();
		}
	}
}
