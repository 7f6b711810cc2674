/*
 * WPF user control that adds no behavior beyond its XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Sidoor.Overview.Views
{
	/// <summary>
	/// Interaktionslogik für ComponentSlotView.xaml
	/// </summary>
	public partial class ComponentSlotView : UserControl
	{
		public ComponentSlotView()
		{
			// Parses the paired XAML and builds the visual tree.
			InitializeComponent();
		}
	}
}
