/*
 * Code-behind for the print popup, a PopupControl that only loads its XAML.
 */
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.SelectionTool.Program.Modules.PrintDialog.View;

public partial class PrintDialogView : PopupControl
{
	public PrintDialogView()
	{
		InitializeComponent();
	}
}
