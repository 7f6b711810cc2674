using System.Windows;
using System.Windows.Controls;

namespace Desktop.Converter.UI.Frontend.LineModule.Views
{
	/// <summary>
	/// Interaction logic for SumStateConfigView.xaml
	/// </summary>
	public partial class SumStateConfigView : UserControl
	{
		/// <summary>
		/// Shows the summed configuration status; the code-behind only loads the XAML.
		/// </summary>
		public SumStateConfigView()
		{
			InitializeComponent();
		}
	}
}
