/*
 * WPF user control whose code-behind only builds its XAML-declared content on construction.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.CncSoftware.Views
{
	/// <summary>
	/// Logik für CncSoftwareMasterView.xaml
	/// </summary>
	public partial class CncSoftwareMasterView : UserControl
	{
		#region Constructors

		public CncSoftwareMasterView()
		{
			// Creates the elements declared in the XAML; without this call the view shows nothing.
			InitializeComponent();
		}

		#endregion
	}
}
