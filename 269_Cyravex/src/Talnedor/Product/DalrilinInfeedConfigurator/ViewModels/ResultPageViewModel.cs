/*
 * View model for the result page, which rebuilds a preview of the configured components whenever
 * its selection state changes. UpdateResults runs the apply command against a new InfeedSystem
 * built on a dummy device wrapper rather than against _infeedSystem. It also uses a load-feeder
 * provider whose feeders ignore assignment and accessory calls. It then turns the items collected
 * in that wrapper into view models and loads prices for the article entries when IsUserLoggedIn is
 * true. The finish command only raises FinishConfigurationAction; UserSelectionMainViewModel
 * applies the real selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.ViewModels;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model.LoadFeeders;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.UserSelection.Commands;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.ViewModels
{
	internal class ResultPageViewModel : PageViewModel
	{
		private readonly IInfeedSystem                          _infeedSystem;
		private readonly IGroupService                          _groupService;
		private readonly IConfigurationItemViewModelFactory     _vmFactory;
		private readonly ApplyInfeedSelectionCommand            _applyInfeedSelectionCommand;
		private readonly PriceLoader                            _priceLoader;

		/// <summary>
		/// Cleared and refilled on every UpdateResults call.
		/// </summary>
		public FastObservableCollection<ConfigurationItemViewModel> ConfiguredComponents { get; } = new FastObservableCollection<ConfigurationItemViewModel>();

		public ResultPageViewModel(
			IUserSelectionConfiguratorCore core,
			UserSelectionConfiguratorComposition compositionModel,
			IInfeedSystem infeedSystem,
			IGroupService groupService,
			IConfigurationItemViewModelFactory vmFactory,
			ApplyInfeedSelectionCommand applyInfeedSelectionCommand,
			PriceLoader priceLoader)
			: base(core, compositionModel, "DalrilinInfeedConfigurator")
		{
			_infeedSystem = infeedSystem;
			_groupService = groupService;
			_vmFactory = vmFactory;
			_applyInfeedSelectionCommand = applyInfeedSelectionCommand;
			_priceLoader = priceLoader;

			FinishConfigCommand = new DelegateCommand(OnFinishConfigExecute);
		}

		/// <summary>
		/// Runs on any change of the selection flag, so both entering and leaving the page rebuild
		/// the list.
		/// </summary>
		protected override void OnIsSelectedChanged()
		{
			UpdateResults();
		}

		public DelegateCommand FinishConfigCommand { get; }

		public event Action FinishConfigurationAction;

		/// <summary>
		/// Evaluated on each access rather than cached.
		/// </summary>
		public bool IsUserLoggedIn => _priceLoader.IsMallMember();

		/// <summary>
		/// Only raises the event; with no subscriber, finishing does nothing.
		/// </summary>
		private void OnFinishConfigExecute()
		{
			FinishConfigurationAction?.Invoke();
		}

		private void UpdateResults()
		{
			// The executor writes its output into this wrapper, and the configuration item
			// provider below reads from the same instance.
			DeviceWrapperDummy deviceWrapper = new DeviceWrapperDummy();
			InfeedSystem infeedSystemDummy = new InfeedSystem(_infeedSystem, deviceWrapper);
			// The provider is wrapped so the feeders' AssignTo, ClearAssignment and
			// AddLinkModuleAccessory do nothing during the preview.
			_applyInfeedSelectionCommand.ExecuteSelectionExecutor(infeedSystemDummy, new LoadFeederProviderDummy(_applyInfeedSelectionCommand.LoadFeederProvider));

			DeviceWrapperConfigurationItemProvider configurationItemProvider = new DeviceWrapperConfigurationItemProvider(_groupService, deviceWrapper);

			// Cleared before AddRange so results from the previous update do not remain.
			ConfiguredComponents.Clear();
			ConfiguredComponents.AddRange(configurationItemProvider.GetConfigurationItems().Select(c => _vmFactory.CreateFor(c)));

			// BreadthFlatten walks the tree through Children, so articles nested below group items
			// are included too.
			var articleItems = ConfiguredComponents.BreadthFlatten(c => c.Children).OfType<ArticleViewModel>();
			if (IsUserLoggedIn)
			{
				_priceLoader.LoadPricesFor(articleItems);
			}
		}

		/// <summary>
		/// Passes GetAllLoadFeeders through to the actual provider but wraps every returned feeder.
		/// </summary>
		private sealed class LoadFeederProviderDummy : ILoadFeederProvider
		{
			private readonly ILoadFeederProvider _actualProvider;

			public LoadFeederProviderDummy(ILoadFeederProvider actualProvider)
			{
				_actualProvider = actualProvider;
			}

			public IEnumerable<ILoadFeeder> GetAllLoadFeeders()
			{
				// A new wrapper is created for each feeder on every call.
				return _actualProvider.GetAllLoadFeeders().Select(p => new LoadFeederDummyWrapper(p));
			}

			/// <summary>
			/// All reads and IsAssignableTo delegate to the wrapped feeder, while the three
			/// mutating methods have empty bodies.
			/// </summary>
			private sealed class LoadFeederDummyWrapper : ILoadFeeder
			{
				private readonly ILoadFeeder _loadFeeder;

				public LoadFeederDummyWrapper(ILoadFeeder loadFeeder)
				{
					_loadFeeder = loadFeeder;
				}

				public string Id => _loadFeeder.Id;
				public string DisplayName => _loadFeeder.DisplayName;
				public bool IsUsableForInfeedSystem => _loadFeeder.IsUsableForInfeedSystem;
				public string Size => _loadFeeder.Size;
				public int SlotCount => _loadFeeder.SlotCount;
				public int ContactorCount => _loadFeeder.ContactorCount;
				public string ConnectionType => _loadFeeder.ConnectionType;
				public string AssignedToInfeedSystemId => _loadFeeder.AssignedToInfeedSystemId;
				public bool RequiresSeparateLayout => _loadFeeder.RequiresSeparateLayout;
				public bool RequiresDerating80Percent => _loadFeeder.RequiresDerating80Percent;
				public bool HasIntegratedLinkModule => _loadFeeder.HasIntegratedLinkModule;
				public bool HasLinkModuleAccessory => _loadFeeder.HasLinkModuleAccessory;
				public bool IsUsableWithContactorBase => _loadFeeder.IsUsableWithContactorBase;

				public void AddLinkModuleAccessory(Business.SelectionTool.Model.Article accessory)
				{
					// do not add accessory here or there will be an accessory for every device
				}

				public bool IsAssignableTo(string infeedSystemId) => _loadFeeder.IsAssignableTo(infeedSystemId);

				public void AssignTo(string infeedSystemId)
				{
					// do not assign here, because every drawing will otherwise be assigned several times
				}

				public void ClearAssignment()
				{
					// do not clear the assignment here, it is not necessary and will cause the accidental removal of lay outs
				}
			}
		}
	}
}
