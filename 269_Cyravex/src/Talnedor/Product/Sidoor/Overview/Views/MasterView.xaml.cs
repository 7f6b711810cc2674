/*
 * WPF user control whose code-behind holds only the constructor.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Sidoor.Overview.Views
{
	/// <summary>
	/// Interaktionslogik für MasterView.xaml
	/// </summary>
	public partial class MasterView : UserControl
	{
		#region Konstruktor

		public MasterView()
		{
			// Instantiates the elements defined in the XAML file.
			InitializeComponent();
		}

		#endregion
	}
}
