/*
 * Portal entry that hosts the configurator modules for the selected business object, a device or a
 * project, and tracks which one is shown. Each business state change rebuilds the list from the
 * modules that the object's group type or product application offers, minus hidden ones. Refresh
 * and the SelectedConfigurator setter then keep the selection and the state machine's current
 * module in agreement by sending PortalModuleSelectedTechMessage. The GeneralConnections tab is
 * added and removed separately, and a lookup by any listed module id resolves to this entry.
 */
using Cyravex.Base.Prism.SelectionTool.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Collections.Generic;
using Cyravex.Collections.ObjectModel;
using Cyravex.SelectionTool.Program.Navigation.Helpers;
using Cyravex.SelectionTool.Program.Navigation.PortalView.ViewModels.Details.BreadCrumbs;
using Cyravex.ServiceLocation;
using Cyravex.State;

namespace Cyravex.SelectionTool.Program.Navigation.PortalView.ViewModels.Details;

internal class ConfigurationsViewModel : AppItemViewModel
{
	private const string ConfigurationAppId = "PortalConfigurations";

	private readonly IStateMachineClientBusiness _businessStateClient;
	private readonly ObservableCollection<ModuleViewModelBase> _configurators;
	private readonly IExtensibleGroupRepository _extensibleGroupRepository;
	private readonly INavigationManager _navigationManager;
	private readonly IProductApplicationService _productApplicationService;
	private ModuleViewModelBase _selectedConfigurator;
	private readonly ModulesManager _modulesManager;

	public ConfigurationsViewModel() : base(ConfigurationAppId)
	{
		_navigationManager = ServiceLocator.Current.GetInstance<INavigationManager>();
		_productApplicationService = ServiceLocator.Current.GetInstance<IProductApplicationService>();

		_businessStateClient = ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>();
		_extensibleGroupRepository = ServiceLocator.Current.GetInstance<IExtensibleGroupRepository>();

		ShowSave = true;

		BreadCrumb = new ProjectNavigationViewModel();

		// The filter accepts every state, so each business state change reaches
		// OnBusinessStateChanged.
		_businessStateClient.Subscribe<IState>(OnBusinessStateChanged, state => true);

		_modulesManager = new ModulesManager();

		_configurators = [];

		_configurators.CollectionChanged += OnCollectionChanged;
	}

	private void OnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
	{
	}

	/// <summary>
	/// Passes the current list and the wanted modules to the modules manager, then selects
	/// whichever module the manager reports.
	/// </summary>
	public void UpdateVisibleModules(IList<ModuleViewModelBase> modulesToShow)
	{
		_modulesManager.UpdateModules(Configurators, modulesToShow);
		SelectedConfigurator = _modulesManager.ModuleToSelect();
	}

	public ObservableCollection<ModuleViewModelBase> Configurators
	{
		get
		{
			return _configurators;
		}
	}

	public override bool IsSelected
	{
		get
		{
			return base.IsSelected;
		}
		set
		{
			var moduleInPortalSelectedState = ApplicationStateClient.GetCurrentState() as ModuleInPortalSelectedState;

			var selectedModule = Configurators.FirstOrDefault(config => config.ModuleNameId == moduleInPortalSelectedState?.AppModule);

			// When the state machine already shows one of this entry's configurators, only the
			// flag, the notification and the breadcrumb are updated: no message is sent and
			// Refresh is not called. Otherwise the base setter handles the selection.
			if(selectedModule != null)
			{
				IsSelectedInternal = value;

				RaisePropertyChanged("IsSelected");

				if(BreadCrumb != null)
				{
					BreadCrumb.IsActive = IsSelectedInternal;
				}

				return;
			}

			base.IsSelected = value;
		}
	}

	public ModuleViewModelBase SelectedConfigurator
	{
		get
		{
			return _selectedConfigurator;
		}
		set
		{
			var oldModuleId = _selectedConfigurator?.ModuleNameId;
			var newModuleId = value?.ModuleNameId;

			_selectedConfigurator = value;

			_modulesManager.SelectionChanged(_selectedConfigurator);

			// Navigation needs both ids non-empty and different. Going from null to "A" only
			// stores the selection; going from "A" to "B" with the portal active first selects the
			// current device or project in the business state.
			if(IsModuleNavigationRequired(oldModuleId, newModuleId) && _selectedConfigurator != null && _navigationManager.IsPortalActive())
			{
				var selectedBusinessObject = GetSelectedIdentifiable();

				switch(selectedBusinessObject)
				{
					case Device device:
						_businessStateClient.SelectDevice(device);
						break;
					case Project project:
						_businessStateClient.SelectProject(project);
						break;
				}

				// The message is sent only if the new module is among those offered for the
				// selected object; with no selected object the module list is empty and nothing is
				// sent.
				if(GetIdentifiableProgramModules(selectedBusinessObject).Contains(_selectedConfigurator.ModuleNameId))
				{
					ApplicationStateClient.Process(new PortalModuleSelectedTechMessage(this, _selectedConfigurator.ModuleNameId));
				}
			}

			RaisePropertyChanged("SelectedConfigurator");
		}
	}

	/// <summary>
	/// Does nothing when the tab is already present; throws NavigationManagerException when the
	/// navigation manager returns no ModuleViewModelBase for it.
	/// </summary>
	public void AddConnectionTab()
	{
		if(Configurators.Any(config => config.ModuleNameId == "GeneralConnections"))
		{
			return;
		}

		var connectionModule = _navigationManager.GetViewModelForModule("GeneralConnections") as ModuleViewModelBase;
		if(connectionModule == null)
		{
			throw new NavigationManagerException("No general connection module found.");
		}

		Configurators.Add(connectionModule);
	}

	/// <summary>
	/// Any configurator's module id resolves to this entry; other ids fall back to the base check
	/// against PortalConfigurations.
	/// </summary>
	public override AppItemViewModel GetAppItemInstance(string appModule)
	{
		return Configurators.Select(item => item.ModuleNameId).Contains(appModule)
			? this
			: base.GetAppItemInstance(appModule);
	}

	/// <summary>
	/// Lazy iterator: an ExtensibleGroup contributes its group type's program modules and a Device
	/// contributes its product application's modules, both filtered by ProgramModuleHelper; any
	/// other object, or null, yields nothing.
	/// </summary>
	private IEnumerable<string> GetIdentifiableProgramModules(Identifiable identifiable)
	{
		if(identifiable is ExtensibleGroup group)
		{
			var groupType = _extensibleGroupRepository.GetGroupType(group);

			if(groupType != null)
			{
				var modules = groupType.ProgramModules.Select(m => m.GetId()).ToList();

				var filtered = ProgramModuleHelper.FilterHideableProgramModules(_navigationManager, identifiable, modules);

				foreach(var module in filtered)
				{
					yield return module;
				}
			}
		}

		if(identifiable is Device device)
		{
			var moduleIds = _productApplicationService.GetModules(device, SolutionGraph).Select(m => m.ModuleId);

			var filtered = ProgramModuleHelper.FilterHideableProgramModules(_navigationManager, identifiable, moduleIds);

			foreach(var module in filtered)
			{
				yield return module;
			}
		}
	}

	/// <summary>
	/// The device is checked after the project, so when both are selected the device wins.
	/// </summary>
	private Identifiable GetSelectedIdentifiable()
	{
		Identifiable result = null;

		var project = _businessStateClient.GetSelectedProject();
		if(project != null)
		{
			result = project;
		}

		var device = _businessStateClient.GetSelectedDevice();
		if(device != null)
		{
			result = device;
		}

		return result;
	}

	private static bool IsModuleNavigationRequired(string oldModuleId, string newModuleId)
	{
		return !string.IsNullOrEmpty(oldModuleId) && !string.IsNullOrEmpty(newModuleId) && oldModuleId != newModuleId;
	}

	private void OnBusinessStateChanged(IState state)
	{
		ArgumentNullException.ThrowIfNull(state, nameof(state));

		// Computed both before and after the rebuild: with no selected object the method returns
		// early and this first value stands.
		IsEnabled = state is BusinessWaitingForInputState && Configurators.Any();

		var identifiable = GetSelectedIdentifiable();
		if(identifiable == null)
		{
			return;
		}

		RefreshConfigurators(identifiable);

		IsEnabled = state is BusinessWaitingForInputState && Configurators.Any();
	}

	public override void Refresh()
	{
		base.Refresh();

		// With an empty list nothing is selected and IsEnabled keeps its previous value.
		if(!Configurators.Any())
		{
			return;
		}

		var moduleInPortalSelectedState = ApplicationStateClient.GetCurrentState() as ModuleInPortalSelectedState;

		// main part of function: if no module is selected, select any available
		if(SelectedConfigurator == null || (moduleInPortalSelectedState != null && moduleInPortalSelectedState.AppModule != SelectedConfigurator.ModuleNameId))
		{
			// try to select last module, if not found, get first module
			var configToSelect = Configurators.FirstOrDefault(config => config.ModuleNameId == moduleInPortalSelectedState?.AppModule)
								 ?? Configurators.FirstOrDefault();

			if(configToSelect != null)
			{
				// The message is skipped when the state already names the chosen module, for
				// example state "A" with configurator "A"; falling back to the first configurator
				// sends it.
				if(moduleInPortalSelectedState?.AppModule != configToSelect.ModuleNameId)
				{
					ApplicationStateClient.Process(new PortalModuleSelectedTechMessage(this, configToSelect.ModuleNameId));
				}
			}

			// Assigned after the message, so the setter sees the new state; the setter then runs
			// its own navigation check against the previous selection.
			SelectedConfigurator = configToSelect;
		}

		IsEnabled = Configurators.Any();
	}

	/// <summary>
	/// Merges the offered modules into the list in place, keeping their order. Example: list
	/// ["B","A"], offered ["A","B"]. Index 0 holds "B", so "A", found elsewhere in the list, is
	/// inserted at 0, giving ["A","B","A"]. Index 1 holds "B" and matches. The trailing loop then
	/// removes index 2, leaving ["A","B"]. An empty offer leaves the list untouched.
	/// </summary>
	internal void RefreshConfigurators(Identifiable identifiable)
	{
		ArgumentNullException.ThrowIfNull(identifiable, nameof(identifiable));

		var modules = GetIdentifiableProgramModules(identifiable).ToList();

		if(!modules.Any())
		{
			return;
		}

		int newIndex = -1;

		for(int i = 0; i < modules.Count; i++)
		{
			newIndex++;

			var configurable = Configurators.TryGet(newIndex);
			// A null from TryGet counts as a mismatch, just like a different module id.
			if(configurable == null || configurable.ModuleNameId != modules[i])
			{
				var module = Configurators.FirstOrDefault(item => item.ModuleNameId == modules[i])
							 ?? _navigationManager.GetViewModelForModule(modules[i]) as ModuleViewModelBase;

				// A hidden module is not inserted, and the index steps back so the next module
				// reuses this slot.
				if(module is IHideableModule && !(module as IHideableModule).IsModuleVisible(identifiable))
				{
					newIndex--;
				}
				else if(module != null)
				{
					Configurators.Insert(newIndex, module);
				}
			}
		}

		// Removes every entry past the last placed index, working backwards from the end.
		for(int i = Configurators.Count; i > newIndex + 1; i--)
		{
			var index = i - 1;
			if(Configurators.Count >= i)
			{
				Configurators.RemoveAt(index);
			}
		}

		// Only enables here; an empty list does not disable the entry.
		if(Configurators.Any())
		{
			IsEnabled = true;
		}
	}

	/// <summary>
	/// Rebuilds the list from scratch. Names that give no ModuleViewModelBase are dropped by
	/// OfType, hidden modules are removed, and the first entry is selected only when nothing was
	/// selected before.
	/// </summary>
	public void RefreshConfigurators(IEnumerable<string> moduleNames, Identifiable selectedBusinessItem)
	{
		var moduleViews = moduleNames.Select(moduleName => _navigationManager.GetViewModelForModule(moduleName)).OfType<ModuleViewModelBase>().ToList();

		moduleViews.RemoveAll(module => module is IHideableModule && !(module as IHideableModule).IsModuleVisible(selectedBusinessItem));

		Configurators.Clear();
		Configurators.AddRange(moduleViews);

		if(SelectedConfigurator == null && Configurators.Any())
		{
			SelectedConfigurator = Configurators.First();
		}
	}

	public void RemoveConnectionTab()
	{
		// Copies the matches with ToList before removing, so the collection is not changed while
		// it is being enumerated; every GeneralConnections entry is removed.
		foreach(var module in Configurators.Where(config => config.ModuleNameId == "GeneralConnections").ToList())
		{
			Configurators.Remove(module);
		}
	}
}
