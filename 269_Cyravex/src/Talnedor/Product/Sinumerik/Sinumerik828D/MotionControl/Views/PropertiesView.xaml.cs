/*
 * WPF user control whose constructor does nothing but load the layout from its XAML markup.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Views;

public partial class PropertiesView : UserControl
{
	public PropertiesView()
	{
		InitializeComponent();
	}
}
