/*
 * Popup code-behind that adds only its XAML-defined content to the PopupControl base.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Views;

public partial class PluginRulesPopup : PopupControl
{
	public PluginRulesPopup()
	{
		InitializeComponent();
	}
}
