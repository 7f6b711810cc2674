/*
 * Drives the startup license popup. Refresh gets a presenter from the factory, refreshes it and
 * subscribes to its change event, and that event decides whether OK is enabled from the
 * LicenseConsidered app setting. OK can create a desktop shortcut before closing, Cancel clears
 * LicenseConsidered, and Reset unsubscribes and drops the presenter.
 */
using System;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.Core;
using Cyravex.Logging;
using Cyravex.SelectionTool.Platform.Siemens;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.ViewModels;

namespace Cyravex.SelectionTool.Program.Modules.AboutLicense.ViewModels
{
	public class StartupLicenseViewModel:BasePopupViewModel
	{
		public const string ApplikationModuleName = "StartupLicense";

		private readonly AboutLicenseServiceWrapper _serviceWrapper;

		public StartupLicenseViewModel(AboutLicenseServiceWrapper serviceWrapper)
		{
			_serviceWrapper = serviceWrapper;
		}

		public IStartupLicensePresenter ContentPresenter { get; set; }

		/// <summary>
		/// Failures are logged and swallowed, so a shortcut error does not stop the OK command from
		/// completing.
		/// </summary>
		private void CreateApplicationShortcut()
		{
			try
			{
				_serviceWrapper.ShortcutService.CreateTstShortcutOnDesktop(
					_serviceWrapper.AppAssemblyService.AssemblyTitle);
			}
			catch(Exception ex)
			{
				GLog.Error(this, ex);
			}
		}

		private void Init()
		{
			// The cast yields null when the factory returns a presenter that is not a startup
			// presenter; ContentPresenter is then null and OK skips shortcut creation.
			var viewModel =
				AboutLicensePresenterFactory.GetPresenter(_serviceWrapper, true) as IStartupLicensePresenter;
			viewModel?.Refresh();
			ContentPresenter = viewModel;
		}

		protected override void OnCancelCommandExecute()
		{
			_serviceWrapper.AppSettings.LicenseConsidered = false;
			base.OnCancelCommandExecute();
		}

		/// <summary>
		/// Makes the OK button query OnOkCommandCanExecute again after the presenter reports a
		/// change.
		/// </summary>
		private void OnLicenseConsideredChanged()
		{
			((DelegateCommand<object>)OkCommand)?.RaiseCanExecuteChanged();
		}

		protected override bool OnOkCommandCanExecute()
		{
			return _serviceWrapper.AppSettings.LicenseConsidered;
		}

		protected override void OnOkCommandExecute()
		{
			if(ContentPresenter != null && ContentPresenter.ShouldCreateShortcut)
			{
				CreateApplicationShortcut();
			}
			base.OnOkCommandExecute();
		}

		public override void Refresh()
		{
			base.Refresh();
			// Init must run before RegistEvents, otherwise there is no presenter to subscribe to.
			Init();
			RegistEvents();
		}

		protected sealed override void RegistEvents()
		{
			base.RegistEvents();
			if(ContentPresenter != null)
			{
				ContentPresenter.LicenseConsideredChanged += OnLicenseConsideredChanged;
			}
		}

		public override void Reset()
		{
			// Unsubscribing must come before the presenter is cleared, because UnregistEvents
			// reaches the handler only through ContentPresenter.
			UnregistEvents();
			ContentPresenter = null;

			base.Reset();
		}

		protected override void UnregistEvents()
		{
			if(ContentPresenter != null)
			{
				ContentPresenter.LicenseConsideredChanged -= OnLicenseConsideredChanged;
			}

			base.UnregistEvents();
		}
	}
}
