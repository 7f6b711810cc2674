using System.Windows.Controls;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Configurator2.Views;

/// <summary>
/// Interaction logic for MasterView.xaml
/// </summary>
public partial class MasterView : UserControl
{
	/// <summary>
	/// Plain UserControl although PopupControl is imported; the XAML root must match this base.
	/// </summary>
	public MasterView()
	{
		InitializeComponent();
	}
}
