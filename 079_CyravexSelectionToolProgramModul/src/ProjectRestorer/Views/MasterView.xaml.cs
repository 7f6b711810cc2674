/*
 * Code-behind for the portal restorer view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Modules.ProjectRestorer.Views;

public partial class MasterView : UserControl
{
	public MasterView()
	{
		InitializeComponent();
	}
}
