/*
 * Properties area user control; its constructor builds the visual tree described by its XAML
 * markup.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.Views
{
	/// <summary>
	/// Interaktionslogik für PropertiesAreaView.xaml
	/// </summary>
	public partial class PropertiesAreaView : UserControl
	{
		public PropertiesAreaView()
		{
			// Named elements from the XAML cannot be used before this call.
			InitializeComponent();
		}
	}
}
