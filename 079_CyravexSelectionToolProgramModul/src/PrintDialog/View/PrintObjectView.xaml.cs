/*
 * Code-behind for one print object entry; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Modules.PrintDialog.View;

public partial class PrintObjectView : UserControl
{
	public PrintObjectView()
	{
		InitializeComponent();
	}
}
