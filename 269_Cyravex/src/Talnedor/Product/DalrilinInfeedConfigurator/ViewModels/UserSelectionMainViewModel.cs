/*
 * Main view model of the infeed configurator. Refresh builds a fresh selection core, and GetPages
 * creates the three page view models from it. The core receives a persistence manager created
 * without persistence, a new DalrilinInfeedModelInitializer and a Factory sharing that
 * initializer. When the result page raises its finish event, a new ApplyInfeedSelectionCommand
 * applies the selection to the real infeed system, and only after that is
 * FinishConfigurationAction raised.
 */
using System;
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.UserSelection;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.UserSelection.Commands;
using Cyravex.Windows.Prism.Popup;
using Accessories = Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.UserSelection.StructureNames.Accessories;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.ViewModels
{
	internal class UserSelectionMainViewModel : UserSelectionConfiguratorMainViewModel
	{
		private readonly IInfeedSystem                          _infeedSystem;
		private readonly UserSelectionInitializationServices    _services;
		private readonly IGroupService                          _groupService;
		private readonly IConfigurationItemViewModelFactory     _vmFactory;
		private readonly PriceLoader                            _priceLoader;

		public UserSelectionMainViewModel(IInfeedSystem infeedSystem, UserSelectionInitializationServices services, IGroupService groupService, IConfigurationItemViewModelFactory vmFactory, PriceLoader priceLoader, IPopupService popupService)
			: base("DalrilinInfeedConfigurator", services.UserSelectionService, popupService)
		{
			_infeedSystem = infeedSystem;
			_services = services;
			_groupService = groupService;
			_vmFactory = vmFactory;
			_priceLoader = priceLoader;

			AutomationId = "InfeedSystem3RV29MainView";
		}

		public event Action FinishConfigurationAction;

		protected override IEnumerable<PageViewModel> GetPages(IUserSelectionConfiguratorCore core)
		{
			// Pages are looked up by the names Factory registered: nameof(InfeedSystem),
			// nameof(Accessories) and "Result".
			yield return new InfeedSystemPageViewModel(core, core.GetPage(nameof(InfeedSystem)), _services.TextAppComponent);
			yield return new AccessoriesPageViewModel(core, core.GetPage(nameof(Accessories)), _services.TextAppComponent);

			// This command instance serves only the result page's previews; finishing builds a
			// separate one in ApplyInfeedSelection.
			var applyInfeedSelectionCommand = new ApplyInfeedSelectionCommand(_infeedSystem, core, _services.LoadFeederProvider);
			var resultPage = new ResultPageViewModel(core, core.GetPage("Result"), _infeedSystem, _groupService, _vmFactory, applyInfeedSelectionCommand, _priceLoader);
			// The lambda captures core, so finishing applies against the same core the pages were
			// built from.
			resultPage.FinishConfigurationAction += () => ResultPage_FinishConfigurationAction(core);
			yield return resultPage;
		}

		private void ResultPage_FinishConfigurationAction(IUserSelectionConfiguratorCore core)
		{
			// The selection is applied before the event is raised, so listeners run after the
			// infeed system has been updated.
			ApplyInfeedSelection(core);
			FinishConfigurationAction?.Invoke();
		}

		private void ApplyInfeedSelection(IUserSelectionConfiguratorCore core)
		{
			var applyInfeedSelectionCommand = new ApplyInfeedSelectionCommand(_infeedSystem, core, _services.LoadFeederProvider);
			// Execute is called with a null parameter.
			applyInfeedSelectionCommand.Execute(null);
		}

		public override void Refresh()
		{
			base.Refresh();

			var persistenceManager = UserSelectionPersistenceManager.CreateManagerWithoutPersistence(UserSelectionService);
			// The same initializer instance goes to both the Factory and the core, so option
			// clearing and list element creation follow the same rules.
			var modelInitializer = new DalrilinInfeedModelInitializer();
			var factory = new Factory(modelInitializer, _services.LoadFeederProvider, _infeedSystem);

			var core = new UserSelectionConfiguratorCore(
				persistenceManager,
				_services.ChangeTrackingService,
				factory,
				modelInitializer,
				_services.TextAppComponent,
				_services.CommercialService,
				_services.InfoWaitingPopUpService,
				_services.LocaleAppComponent,
				_services.DialogService,
				UserSelectionService,
				false
			);

			// Order used here: base.Refresh() first, then the core is built, then base.Reset(),
			// Loaded is set, and finally base.Refresh(core) receives the new core.
			base.Reset();
			Loaded = true;
			base.Refresh(core);
		}
	}
}
