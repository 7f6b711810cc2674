/*
 * Restorer dialog window. However it is closed, it runs the view model's close command so that
 * CloseSignal is set. Exceptions from that async handler are logged instead of being rethrown.
 */
using System.Windows;
using Cyravex.Logging;
using Cyravex.SelectionTool.Program.Modules.ProjectRestorer.ViewModels;

namespace Cyravex.SelectionTool.Program.Modules.ProjectRestorer.Views;

public partial class ProjectRestorerDialogView : Window
{
	public ProjectRestorerDialogView()
	{
		InitializeComponent();
	}

	private async void OnClosed(object sender, EventArgs e)
	{
		try
		{
			if (base.DataContext is ProjectRestorerDialogViewModel projectRestorerDialogViewModel)
			{
				await projectRestorerDialogViewModel.OnButtonCloseCommand.Execute();
			}
		}
		catch (Exception ex)
		{
			GLog.Error(ex);
		}
	}
}
