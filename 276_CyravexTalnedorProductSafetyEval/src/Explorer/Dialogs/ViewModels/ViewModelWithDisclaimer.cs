/*
 * Base for dialogs that require the user to accept a disclaimer. It holds the acceptance flag and
 * shows the disclaimer popup. Whenever the flag changes it calls the derived class's hook, so that
 * class can refresh whether its command is enabled.
 */
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels;

abstract class ViewModelWithDisclaimer : ViewModelBase
{
	private readonly IPluginPopupService _popupService;

	private bool _isDisclaimerAccepted;

	protected abstract void OnDisclaimerAcceptedChanged();

	protected ViewModelWithDisclaimer(IPluginPopupService popupService, ITranslatorFactory factory)
	{
		AcceptDisclaimerText = factory.ForText("SafetyEvaluation.CreateReport.AcceptDisclaimer");
		ShowDisclaimerText = factory.ForText("SafetyEvaluation.CreateReport.ShowDisclaimer");
		_popupService = popupService;
		ShowDisclaimerCommand = new DelegateCommand(ShowDisclaimer);
	}

	public IProgramText AcceptDisclaimerText { get; }
	public bool IsDisclaimerAccepted
	{
		get => _isDisclaimerAccepted;
		set
		{
			if (_isDisclaimerAccepted == value)
			{
				return;
			}

			_isDisclaimerAccepted = value;
			OnPropertyChanged(nameof(IsDisclaimerAccepted));
			// Runs after the change notification, so CanExecute checks in derived classes read the
			// new value.
			OnDisclaimerAcceptedChanged();
		}
	}

	public DelegateCommand ShowDisclaimerCommand { get; }
	public IProgramText ShowDisclaimerText { get; }

	private void ShowDisclaimer()
	{
		var viewModel = new DisclaimerDialogViewModel(_popupService);
		var queryDefinition = new PopupDefinition
		{
			Content = viewModel,
			HeaderButtons = PopupHeaderButtons.Close,
			Buttons = PopupFooterButtons.None,
			TitleTextId = "SafetyEvaluation.Disclaimer.Title",
			CloseCommand = viewModel.CloseCommand,
			CustomCommands =
			{
				viewModel.AcceptCommand
			}
		};

		_popupService.ShowModal(queryDefinition);

		// Read after ShowModal returns; declining leaves an earlier acceptance in place, because
		// this method only ever sets the flag to true.
		if (viewModel.UserHasAccepted)
		{
			IsDisclaimerAccepted = true;
		}
	}
}
