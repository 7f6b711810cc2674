/*
 * Supplies the portal's view commands: one switches the application view, and the other derives
 * IsCompactView from window size events. Both commands are created in the constructor and cleared
 * on Dispose, after which RefreshCommands does nothing.
 */
using System.Linq;
using System.Windows;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Program.Navigation.PortalView.ViewModels.Details;

public class PortalCommandsViewModel : ViewModelBase
{
	public PortalCommandsViewModel()
	{
		RegistCommands();
	}

	public bool IsCompactView { get; set; }

	public DelegateCommand SwitchViewCommand { get; private set; }

	public DelegateCommand<object[]> GetWindowSizeCommand { get; private set; }

	#region Logic

	public override void Dispose()
	{
		base.Dispose();

		UnregistCommands();
	}

	private void OnSwitchViewCommandExecute()
	{
		// A new command object is created for each execution.
		new SwitchApplicationViewCommand().Execute(null);
	}

	public void RefreshCommands()
	{
		SwitchViewCommand?.RaiseCanExecuteChanged();
		GetWindowSizeCommand?.RaiseCanExecuteChanged();
	}

	#endregion

	#region Commands

	private void RegistCommands()
	{
		SwitchViewCommand = new DelegateCommand(OnSwitchViewCommandExecute, () => true);
		GetWindowSizeCommand = new DelegateCommand<object[]>(OnGetWindowSizeCommandExecute, OnGetWindowSizeCommandCanExecute);

	}

	private bool OnGetWindowSizeCommandCanExecute(object[] param)
	{
		return true;
	}

	private void OnGetWindowSizeCommandExecute(object[] param)
	{
		// Only the first SizeChangedEventArgs in the argument array counts; without one the flag
		// is left unchanged.
		var e = param.FirstOrDefault(item => item is SizeChangedEventArgs);

		if(e == null)
		{
			return;
		}

		// Compact when the height is below 600 units: a height of 599 is compact, 600 is not.
		IsCompactView = ((SizeChangedEventArgs)e).NewSize.Height < 600;
		RaisePropertyChanged(nameof(IsCompactView));
	}

	private void UnregistCommands()
	{
		SwitchViewCommand = null;
		GetWindowSizeCommand = null;
	}

	#endregion
}
