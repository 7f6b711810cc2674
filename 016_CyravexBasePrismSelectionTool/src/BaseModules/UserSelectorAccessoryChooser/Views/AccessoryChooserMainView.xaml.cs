/*
 * WPF user control whose content and bindings come entirely from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.Views
{
	/// <summary>
	/// Interaktionslogik für AccessoryChooserMainView.xaml
	/// </summary>
	public partial class AccessoryChooserMainView : UserControl
	{
		public AccessoryChooserMainView()
		{
			// Loads the XAML-defined content; without this call the control stays empty.
			InitializeComponent();
		}
	}
}
