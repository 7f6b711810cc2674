/*
 * Builds and maintains the rack-and-slot overview of the configurator's current device, and keeps
 * the user's selection in step with the configurator core and the business state machine. The
 * constructor registers commands and events and then starts DefineProductOverviewAsync. That
 * method creates rack view models on a background task and hands them to DefineProductMetaInfos on
 * the core's scheduler, which fills Racks, restores or picks an initial slot selection and builds
 * the action connections. The selection commands, the outside-mark handler and the context-menu
 * handlers all read or replace _internalSelectedItems, then mirror it into the core's
 * SelectedRacks or SelectedSlots. UpdateRacks and UpdateSlots reconcile the existing view models
 * with the solution graph after changes, and ReceiveData forwards drag-and-drop payloads to the
 * core.
 */
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Tasks;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.ProductDefinition;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.UI;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ValueObjects;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Configurator.Details;
using Cyravex.Windows.DragAndDrop;
using Cyravex.Windows.Prism.Popup;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.ActionFields.Connections;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Configurator;

/// <summary>
/// Also acts as a drop target through IDataReceiver. Most members read _core, and Dispose sets it
/// to null, so after disposal the methods that guard on it return early.
/// </summary>
public class ProductOverviewViewModel : MdcBaseViewModel, IDataReceiver
{
    #region Members

    /// <summary>
    /// DataSource für alle ActionConnections auf der Produktübersicht
    /// </summary>
    private ObservableCollection<IActionConnectionPresenter> _actionConnections;

    /// <summary>
    /// Core-Objekt, enthält Daten und Auswahlnavigationsmethoden für den Konfigurator
    /// </summary>
    private ConfiguratorCore _core;

    /// <summary>
    /// True from the start of DefineProductOverviewAsync until its continuation on the core
    /// scheduler has finished or found no result.
    /// </summary>
    private bool _isDefineProductOverviewRunning;

    /// <summary>
    /// DataSource für Produktübersicht
    /// </summary>
    private ObservableCollection<RackViewModel> _racks;

    /// <summary>
    /// The four services are not used here directly; they are handed to every RackViewModel and
    /// PanelControlRackViewModel this class creates.
    /// </summary>
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;
    private readonly IPluginModuleIconProvider _iconProvider;
    private readonly IPluginGraphAccessorFactory _accessorFactory;

    #endregion
    #region Fields

    /// <summary>
    /// Current selection. The ctrl and shift paths keep it to racks only or slots only. It is often
    /// replaced with a new list rather than cleared, and Dispose sets it to null.
    /// </summary>
    private List<SelectableViewModelBase> _internalSelectedItems = new List<SelectableViewModelBase>();

    /// <summary>
    /// Starts as true and is overwritten by IsRacksOrientationVertical each time
    /// DefineProductMetaInfos runs with racks.
    /// </summary>
    private bool _isVerticalRacksOrientation = true;

    #endregion
    #region Constructor

    /// <summary>
    /// Commands must exist before the overview is built, because SelectSlot and
    /// SetDefaultSlotSelection return false while SingleSelectionCommand is null.
    /// </summary>
    public ProductOverviewViewModel(ConfiguratorCore core, IDialogService dialogService, IPopupService popupService, IPluginModuleIconProvider iconProvider, IPluginGraphAccessorFactory accessorFactory)
    {
        this._core = core;
        this._dialogService = dialogService;
        this._popupService = popupService;
        this._iconProvider = iconProvider;
        this._accessorFactory = accessorFactory;

        RegistCommands();
        RegistEvents();
        // Only this call asks for the default slot preselection; the parameter's default is false.
        DefineProductOverviewAsync(preferredDefaultSlotSelection: true); //Slot-Vorauswahl soll gesetzt werden
    }

    #endregion
    #region Properties

    /// <summary>
    /// DataSource fuer alle ActionConnections auf der Produktuebersicht
    /// </summary>
    public ObservableCollection<IActionConnectionPresenter> ActionConnections
    {
        // Created lazily. After Dispose sets the field to null, the next read creates a fresh
        // empty collection.
        get { return this._actionConnections ?? (this._actionConnections = new ObservableCollection<IActionConnectionPresenter>()); }
    }

    /// <summary>
    /// Text auf Produktübersicht für Property 'Höhe'
    /// </summary>
    public string ConfiguredHeightText
    {
        // Computed on every read from the current device; the rack-building and update methods
        // raise its change notification after the racks change.
        get { return DeviceDimensionHelper.GetText("Limits.DeviceDimension.Height", this._core.CurrentDevice); }
    }

    /// <summary>
    /// Text auf Produktübersicht für Property 'Breite'
    /// </summary>
    public string ConfiguredWidthText
    {
        get { return DeviceDimensionHelper.GetText("Limits.DeviceDimension.Width", this._core.CurrentDevice); }
    }

    /// <summary>
    /// Liefert true falls Racks vom Typ Switch vorhanden sind
    /// </summary>
    public bool HasSwitchRacks
    {
        get {
            // The getter always returns a collection, so this null check never triggers through
            // it.
            if (this.Racks == null) return false;

            // RackType is nullable; GetValueOrDefault maps a missing type to the enum's default
            // value, which then is compared with Swicht.
            return this.Racks.Any(r => r.RackType.GetValueOrDefault() == RackTypes.Swicht);
        }
    }

    /// <summary>
    /// Setting it always raises PropertyChanged, even when the value is unchanged.
    /// </summary>
    public bool IsDefineProductOverviewRunning
    {
        get { return this._isDefineProductOverviewRunning; }
        set {
            this._isDefineProductOverviewRunning = value;
            RaisePropertyChanged("IsDefineProductOverviewRunning");
        }
    }

    /// <summary>
    /// Ist true falls die Racks vertikal der Workflowrichtung ausgerichtet werden sollen, false falls eine Horizontale
    /// Ausrichtung erwuenscht ist.
    /// </summary>
    public bool IsVerticalRacksOrientation
    {
        get { return this._isVerticalRacksOrientation; }
        set {
            this._isVerticalRacksOrientation = value;
            RaisePropertyChanged("IsVerticalRacksOrientation");
        }
    }

    /// <summary>
    /// Toggles one rack or slot in or out of the selection; created in RegistCommands and set to
    /// null in UnregistCommands.
    /// </summary>
    public DelayedDelegateCommand<SelectableViewModelBase> MultiCtrlSelectionCommand { get; set; }

    /// <summary>
    /// Selects a contiguous range from the first selected item to the clicked one.
    /// </summary>
    public DelayedDelegateCommand<SelectableViewModelBase> MultiShiftSelectionCommand { get; set; }

    public DelayedDelegateCommand<SelectableViewModelBase> OpenArticlePropertiesCommand { get; set; }

    /// <summary>
    /// Liefert true falls es sich bei diesem Konfigurator um einen PanelControlKonfigurator handelt, false falls nicht.
    /// </summary>
    public bool PanelControlModuleType => _core != null && _core.ModuleNameId == "PanelControlConfigurator";

    /// <summary>
    /// Gibt den Zoomfactor zurueck, mit welchem die Produktuebersicht zunaechst dargestellt werden soll
    /// </summary>
    public double ProductDefaultZoomFactor => 0.6;

    /// <summary>
    /// Reads the shared UI setting on every get; OnZoomFactorChanged only re-raises this property
    /// so bindings fetch the new value.
    /// </summary>
    public double ProductZoomFactor => UISettings.ZoomFactor;

    /// <summary>
    /// DataSource für die RackAreas auf der Produktübersicht
    /// </summary>
    public ObservableCollection<RackViewModel> Racks
    {
        get { return this._racks ?? (this._racks = new ObservableCollection<RackViewModel>()); }
    }

    /// <summary>
    /// Switches to a single selection before a context menu opens, unless the clicked item is
    /// already selected.
    /// </summary>
    public DelayedDelegateCommand<SelectableViewModelBase> SelectBeforContextMenuCommand { get; set; }

    /// <summary>
    /// Replaces the whole selection with one rack or slot and pushes it to the business context.
    /// </summary>
    public DelayedDelegateCommand<SelectableViewModelBase> SingleSelectionCommand { get; set; }

    #endregion
    #region Methods

    /// <summary>
    /// Generiert die ActionConnections aus den auf der Produktübersicht bekannten ActionFields und ActionDependencies
    /// </summary>
    private void DefineActionConnections()
    {
        // The old presenters are disposed before they are dropped, because the collection is
        // rebuilt from scratch on every call.
        ActionConnections.ForEach(item => item.Dispose());
        ActionConnections.Clear();

        // Each slot refreshes its connections first, so the action fields collected below are
        // current.
        Racks.SelectMany(rackArea => rackArea.Slots).ForEach(slot => {
            slot.RefreshConnections();
        });
        // Only the action fields of each rack's direct slots are collected; sub-slots are not
        // walked here.
        var actionFieldMetaInfo = new ActionFieldMetaInfo {
		    ActionFieldsType = ActionFieldsTypes.BackplaneBusPort,
            ProductService = ServiceHelper.ProductService,
            SolutionGraph = ServiceHelper.SolutionGraph,
            Device = this._core.CurrentDevice,
            ActionFields = Racks.SelectMany(rackArea => rackArea.Slots.SelectMany(slotArea => slotArea.ActionFields)).ToList(),
        };

        // The factory turns the collected backplane bus port fields into connection presenters for
        // the current device.
        ActionConnections.AddRange(ActionFieldsFactory.GetActionConnections(actionFieldMetaInfo));
    }

    /// <summary>
    /// Runs on the core scheduler. It returns early unless the racks are a non-empty IList.
    /// DefineProductOverview returns a List, so a non-empty result passes this check.
    /// </summary>
    private void DefineProductMetaInfos(IEnumerable<RackViewModel> racks, bool preferredDefaultSlotSelection)
    {
        //Racks kommen aus der Verarbeitungsklasse

        if (!(racks is IList<RackViewModel>) || !racks.Any()) return;

        if (this._core == null) return;

        // The orientation is set before the racks are added, so the first layout already uses it.
        this.IsVerticalRacksOrientation = IsRacksOrientationVertical(racks);

        this.Racks.AddRange(racks);
        // Graphic refresh is enabled only after all racks are in the collection.
        this.Racks.ForEach(rackArea => rackArea.AllowGraphicRefresh());

        // Selection priority: the last slot selection stored for this device; else the configured
        // default or fallback slot when requested; else the first slot with no articles; else the
        // first slot of all.
        List<Slot> lastSlotSelection = this._core.GetLastSlotSelection(this._core.CurrentDevice).ToList();
        if (lastSlotSelection.Any()) {
            SelectSlotsInBusinessContext(GetSuitableSlotViewModels(lastSlotSelection.ToArray()).ToArray());
        } else {
            bool defaultSelectionSet = false;

            //Hier muss zwischen 'persistenten' Selektionen (von einem anderen Konfigurator) und einem
            //Konfigurator-eigenen initialen Raum-Slot-Selektion unterschieden werden
            var propertyValue = ServiceHelper.ProductService.GetArticlePropertyValue(this._core.CurrentDevice.DeviceTypeId, "DefaultSlotSelection").AsString();
            var fallback = ServiceHelper.ProductService.GetArticlePropertyValue(this._core.CurrentDevice.DeviceTypeId, "FallbackDefaultSlotSelection").AsString();
            bool setDefaultSelection = preferredDefaultSlotSelection; //Bestimmende Variable ist hier der preferredDefaultSlotSelection Bool
            if (setDefaultSelection) {
                // When only the fallback property is set, SetDefaultSlotSelection still returns
                // false at its first check on DefaultSlotSelection, so the generic selection below
                // applies.
                if (!string.IsNullOrEmpty(propertyValue) || !string.IsNullOrEmpty(fallback))
                    defaultSelectionSet = SetDefaultSlotSelection();
            }

            if (!defaultSelectionSet) {
            // SelectSlot searches all slots including sub-slots in level order. An example with
            // slots A (has a module) and B (empty): B is selected, and A is selected only when
            // every slot has articles.
            if (!SelectSlot(viewModel => !viewModel.Slot.GetArticlesAll(ServiceHelper.SolutionGraph).Any())) {
                SelectSlot(viewModel => true);
              }
            }
        }

        // Connections are built after the selection, then the derived properties are announced
        // together.
        DefineActionConnections();

        RaisePropertyChanged("HasSwitchRacks");
        RaisePropertyChanged("ConfiguredHeightText");
        RaisePropertyChanged("ConfiguredWidthText");
    }

    /// <summary>
    /// Runs on a thread-pool thread and only builds view models; the Racks collection is filled
    /// later on the core scheduler.
    /// </summary>
    private IEnumerable<RackViewModel> DefineProductOverview()
    {
        if (this._core == null) return Enumerable.Empty<RackViewModel>();

        var panelControlRacks = GetPanelControlRacks().ToList();
        // Racks are ordered by their graph position, and only racks whose group names include
        // ExtenderModule, Switch or Rack are kept; other unplugged racks of the device get no view
        // model.
        var racks = this._core.CurrentDevice.GetArticlesUnplugged<Rack>(ServiceHelper.SolutionGraph)
                                      .OrderBy(rack => rack.GetPosition(ServiceHelper.SolutionGraph))
                                      .Select(rack => new {rack, groupNames = ServiceHelper.GroupService.GetGroupNames(rack.Mlfb).ToList()})
                                      .Where(a => a.groupNames.Contains("ExtenderModule") || a.groupNames.Contains("Switch") || a.groupNames.Contains("Rack"))
                                      .Select(a => new RackViewModel(this._core, a.rack, this._dialogService, this._popupService, this._iconProvider, this._accessorFactory)).ToList();

		// A panel control rack, when present, always comes before the ordinary racks.
		panelControlRacks.AddRange(racks);
        return panelControlRacks;
    }

    /// <summary>
    /// The background task uses TaskScheduler.Default, and the continuation runs on the core's
    /// CurrentScheduler, where the bound collections may be changed.
    /// </summary>
    private void DefineProductOverviewAsync(bool preferredDefaultSlotSelection = false) // Spalten-/Zeilenübersicht
    {
        IsDefineProductOverviewRunning = true;
        // # die Arbeit außerhalb der UI in einem neuen Thread machen
        Task.Factory.StartNew(DefineProductOverview, CancellationToken.None, TaskCreationOptions.DenyChildAttach, TaskScheduler.Default)
            .ExceptionHandler(this) // Ausnahmebehandlung
            // # Nach der Pflege der Daten aus einem anderen Thread müssen sich diese im BindingContext der Konfiguration befinden (CurrentScheduler).
            .ContinueWith(taskResult => {
                // The old racks are disposed only now, so the previous overview stays visible
                // until the new one is ready.
                if (Racks != null) {
                    Racks.ForEach(item => item.Dispose());
                    Racks.Clear();
                }

                // With no result, only the running flag is reset and Racks stays empty.
                if (taskResult?.Result == null) {
                    IsDefineProductOverviewRunning = false;
                    return;
                }

                DefineProductMetaInfos(taskResult.Result, preferredDefaultSlotSelection);
                IsDefineProductOverviewRunning = false;
            }, this._core.CurrentScheduler)
            .ExceptionHandler(this);
    }

    /// <summary>
    /// The base class is disposed first, then the owned rack and connection view models. Clearing
    /// _core makes later guarded calls return early.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();

        // The getters recreate empty collections if they are read again after these fields are set
        // to null.
        Racks.ForEach(item => item.Dispose());
        this._racks = null;
        ActionConnections.ForEach(item => item.Dispose());
        this._actionConnections = null;
        this._internalSelectedItems = null;
        this._core = null;
    }

    /// <summary>
    /// Gibt Liste aller SlotViewModels inkl. aller Untermodule
    /// zurück. Übergabe eines oder mehrerer (Unter)Module
    /// </summary>
    public List<SlotViewModel> GetAllSlotViewModel(IList<SlotViewModel> slots)
    {
        // Recursion ends when a level has no sub-slots, because an empty input returns an empty
        // list.
        if (slots == null || !slots.Any()) return new List<SlotViewModel>();

        var result = new List<SlotViewModel>();
        var subSlots = new List<SlotViewModel>();

        // The result is level order: all given slots first, then all of their sub-slots, and so
        // on. Example: A with subs A1 and A2, and B with sub B1, gives A, B, A1, A2, B1.
        foreach (SlotViewModel slot in slots) {
            result.Add(slot);

            if (slot.SubSlots.Any())
                subSlots.AddRange(slot.SubSlots);
        }

        result.AddRange(GetAllSlotViewModel(subSlots));
        return result;
    }

    /// <summary>
    /// Gibt Liste aller SlotViewModels inkl. aller Untermodule zurück
    /// aller vorhandenen Gerüste
    /// </summary>
    public IEnumerable<SlotViewModel> GetAllSlotViewModel()
    {
        // All racks' top-level slots come before any sub-slot, so the order interleaves racks at
        // each depth; shift-selection uses this order.
        return !Racks.Any() ? new List<SlotViewModel>() : GetAllSlotViewModel(Racks.SelectMany(item => item.Slots).ToList());
    }

    /// <summary>
    /// Example with slot names [X, Y, Z]: DefaultSlotSelection "Y" gives 1; "Q" with fallback "Z"
    /// gives 2; "Q" with no fallback gives 0.
    /// </summary>
    public int GetDefaultDeviceSlotSelectionIndex(IList<SlotViewModel> slotAreas)
    {
        var propertyValue = ServiceHelper.ProductService.GetArticlePropertyValue(this._core.CurrentDevice.DeviceTypeId, "DefaultSlotSelection").AsString();
        // When DefaultSlotSelection is empty the result is 0 and the fallback is not consulted.
        if (string.IsNullOrEmpty(propertyValue))
            return 0;

        var slotAreaVm = slotAreas.FirstOrDefault(slotVm => slotVm.Slot.Name == propertyValue);
        if (slotAreaVm != null) {
            return slotAreas.IndexOf(slotAreaVm);
        }

        var fallback = ServiceHelper.ProductService.GetArticlePropertyValue(this._core.CurrentDevice.DeviceTypeId, "FallbackDefaultSlotSelection").AsString();
        if (string.IsNullOrEmpty(fallback)) {
            return 0;
        }

        var slotAreaFallbackVm = slotAreas.FirstOrDefault(slotVm => slotVm.Slot.Name == fallback);
        return slotAreaFallbackVm != null ? slotAreas.IndexOf(slotAreaFallbackVm) : 0;
    }

    /// <summary>
    /// Liefert die PanelControlRacks, die im PanelControlKonfigurator angezeigt werden sollen.
    /// </summary>
    private IEnumerable<RackViewModel> GetPanelControlRacks()
    {
        // Only the PanelControlConfigurator module outside an ExtensionUnit device gets a panel
        // control rack; every other case yields no racks.
        if (this._core.ModuleNameId != "PanelControlConfigurator" || this._core.CurrentDevice.DeviceTypeId == "ExtensionUnit")
            return Enumerable.Empty<RackViewModel>();

        var panelControlModules = this._core.CurrentDevice.GetArticlesUnplugged<Module>(ServiceHelper.SolutionGraph).ToList();

        // Only the first unplugged module is used, so at most one panel control rack is produced.
        var panelControlModule = panelControlModules.FirstOrDefault();
        if (panelControlModule == null)
            return Enumerable.Empty<RackViewModel>();

        // A rack object is created from the module's Mlfb so that the module can be shown through
        // a rack view model.
        var panelControlRack = SolutionFactory.CreateRack(panelControlModule.Mlfb);

        return new[] { new PanelControlRackViewModel(this._core, panelControlRack, panelControlModule, this._core.CurrentDevice, this._dialogService, this._popupService, this._iconProvider, this._accessorFactory)};
    }

    /// <summary>
    /// Matches by slot Id instead of by reference, and returns -1 when the slot area or its slot
    /// is null (a disposed area), the list is empty, or no match is found.
    /// </summary>
    private int GetSlotAreaIndex(List<SlotViewModel> slotAreas, SlotViewModel slotArea)
    {
        // Callers index into the list from GetAllSlotViewModel, so the result is a position in
        // that level order.
        if (slotArea?.Slot == null) return -1;
        if (slotAreas == null || !slotAreas.Any()) return -1;

        var item = slotAreas.FirstOrDefault(area => area.Slot.Id == slotArea.Slot.Id);
        if (item == null) return -1;

        return slotAreas.IndexOf(item);
    }

    private RackViewModel GetSuitableRackViewModel(SlotViewModel slotArea)
    {
        // Builds the full slot tree of each rack and returns the first rack whose tree contains
        // the given slot view model, or null.
        return slotArea == null
            ? null
            : Racks.Select(rackArea => new {rackArea, allSlots = GetAllSlotViewModel(rackArea.Slots.ToList())})
                    .Where(a => a.allSlots.Contains(slotArea))
                    .Select(a => a.rackArea).FirstOrDefault();
    }

    /// <summary>
    /// Gibt die zugehörigen Visualisierungsmodelle auf der Zeilen-/Spaltenübersicht
    /// zu den im Parameter übergebenen Modellen zurück.
    /// </summary>
    public IEnumerable<RackViewModel> GetSuitableRackViewModels(params Rack[] racks)
    {
        // Racks are matched by Id and returned in argument order; racks without a view model are
        // skipped, and a repeated argument yields the same view model twice.
        return racks == null || !racks.Any()
            ? new List<RackViewModel>()
            : racks.Select(rack => Racks.FirstOrDefault(item => null != item.Rack && item.Rack.Id == rack.Id))
                    .Where(findingRack => findingRack != null)
                    .ToList();
    }

    /// <summary>
    /// Gibt die zugehörigen Visualisierungsmodelle auf der Zeilen-/Spaltenübersicht
    /// zu den im Parameter übergebenen Modellen zurück.
    /// </summary>
    public IEnumerable<SlotViewModel> GetSuitableSlotViewModels(params Slot[] slots)
    {
        // An empty or null argument returns an empty list without walking the racks.
        if (slots == null || !slots.Any()) return new List<SlotViewModel>();

		var allSlotsViewModels = GetAllSlotViewModel(Racks.SelectMany(item => item.Slots).ToList());
        var result = new List<SlotViewModel>();

        foreach (Slot slot in slots) {
		    // Slots are matched with ==, not by Id as in GetSlotAreaIndex.
		    SlotViewModel suitableSlotViewModel = allSlotsViewModels.FirstOrDefault(item => item.Slot == slot);

		    if (suitableSlotViewModel != null) {
		        result.Add(suitableSlotViewModel);
                // A matched view model is removed from the search list, so a repeated input slot
                // cannot return it twice.
                allSlotsViewModels.Remove(suitableSlotViewModel);
		    }
		}

        return result;
    }

    /// <summary>
    /// Vertical is the default. Only when a Swicht rack exists does the first such rack's
    /// membership in the RacksOrientationVertical group decide.
    /// </summary>
    private static bool IsRacksOrientationVertical(IEnumerable<RackViewModel> rackViewModels)
    {
        RackViewModel rackViewModel = rackViewModels.FirstOrDefault(rack => rack.RackType.GetValueOrDefault() == RackTypes.Swicht);
        if (rackViewModel == null) return true;

        return ServiceHelper.ProductService.IsMemberOfArticleGroup(rackViewModel.Rack.Mlfb, "RacksOrientationVertical");
    }

    /// <summary>
    /// Sources other than Slot or Rack get null instead of false from this handler.
    /// </summary>
    private bool? OnCanExecuteContextAction(ContextMenuAction menuAction, ActionSource source, object additionalInfos)
    {
        if (source != ActionSource.Slot && source != ActionSource.Rack)
            return null;

        switch (menuAction)
        {
            case ContextMenuAction.OpenOnlineSupport:
            case ContextMenuAction.ShowProperties:

                // Properties and online support need exactly one selected item that has an
                // article.
                if (this._internalSelectedItems.Count != 1) return false;
                return null != this._internalSelectedItems.First().GetArticle();

            case ContextMenuAction.CloseGap:
                var slotsToClose = this._internalSelectedItems.OfType<SlotViewModel>().ToList();
                if (!slotsToClose.Any()) return false;

                // CloseGap is offered when at least one selected slot holds neither a module nor
                // an accessory.
                return slotsToClose.Any(slotArea => !slotArea.Slot.HasModuleOrAccessory(ServiceHelper.SolutionGraph));

            case ContextMenuAction.ExportGraphic:
                return true;

            case ContextMenuAction.ChangeAccessory:
                // For ChangeAccessory the slot comes from additionalInfos, not from the selection.
                if (!(additionalInfos is Slot slot)) return false;

                Module pluggedModule = slot.PluggedModule(ServiceHelper.SolutionGraph);
                if (PluggedModuleIsRightHalfModule(pluggedModule)) return false;

                // Allowed only when a module is plugged, it is not a right half module, and the
                // accessory service reports accessories for its Mlfb in this slot.
                return null != pluggedModule && ServiceHelper.AccessoryTypeService.HasAccessoriesType(ServiceHelper.SolutionGraph, pluggedModule.Mlfb, slot);

            default:
                // Every other action, including MoveRight, OpenSlaveEditor and OpenIoLinkEditor,
                // gets false from this handler.
                return false;
        }
    }

    private static bool PluggedModuleIsRightHalfModule(Module module)
    {
        // Convert.ToBoolean on null returns false, so a null module or a missing property counts
        // as not a right half module.
        return Convert.ToBoolean(module?.GetProperty("RightHalfModule"));
    }

    private void OnExecuteContextAction(ContextMenuAction menuAction, ActionSource source, object additionalInfos)
    {
        // Unlike the can-execute handler, this one also accepts Module as a source.
        if (source != ActionSource.Slot && source != ActionSource.Rack && source != ActionSource.Module) return;

        switch (menuAction)
        {
            case ContextMenuAction.ChangeAccessory:
                // The accessory change acts on the articles of all selected items; items without
                // an article are dropped, and nothing happens if none remain.
                List<Article> selectedModules = this._internalSelectedItems.Select(item => item.GetArticle()).Where(item => null != item).ToList();
                if (!selectedModules.Any()) return;

                this._core.TryChangeAccessories(selectedModules);
                break;

            case ContextMenuAction.CloseGap:
                var slotsToClose = this._internalSelectedItems.OfType<SlotViewModel>().ToList();
                if (!slotsToClose.Any()) return;

                // Execution tests the slot view model's Articles, whereas the can-execute check
                // uses HasModuleOrAccessory; only the first empty slot is passed to the command.
                var availableSlots = slotsToClose.Where(slotArea => !slotArea.Articles.Any()).ToList();
                if (!availableSlots.Any()) return;

                new CloseGapCommand { Slot = availableSlots.First().Slot }.Execute(null);

                break;

            case ContextMenuAction.MoveRight:
                var currentSlot = additionalInfos as Slot;
                if (null == currentSlot) return;

                new MoveModulesRightCommand() { Slot = currentSlot }.Execute(null);
                break;

            case ContextMenuAction.ExportGraphic:
                // The export popup opens only for a Slot, Rack or Module; anything else ends the
                // case.
                if (!(additionalInfos is Slot) && !(additionalInfos is Rack) && !(additionalInfos is Module)) break;

                ConfiguratorLayoutHelper.RaiseOpenInfoPopup(PopupTypes.GraphicExport, PopupAreas.Full, additionalInfos);
                break;

            case ContextMenuAction.ShowProperties:
                // Here the article comes from additionalInfos, not from the selection as in
                // OpenArticlePropertiesCommand.
                if (!(additionalInfos is Article item)) return;

                ConfiguratorLayoutHelper.RaiseShowDetailsArea(DetailsAreaTypes.ArticleProperties, item);
                break;

            case ContextMenuAction.OpenOnlineSupport:
                if (null == additionalInfos) break;

                // The support lookup uses the payload's ToString as the article number, together
                // with the current culture.
                string articleNumber = additionalInfos.ToString();
                ServiceHelper.CommercialService.OpenSupportUrl(articleNumber, ServiceHelper.CultureService.CurrentCulture);
                break;

            case ContextMenuAction.OpenSlaveEditor:
                if (!(additionalInfos is Slot slot2)) return;

                ConfiguratorLayoutHelper.RaiseOpenInfoPopup(PopupTypes.SlaveEditor, PopupAreas.Full, slot2);
                break;

            case ContextMenuAction.OpenIoLinkEditor:
                // The popup is opened even when additionalInfos is not a Slot; it then receives
                // null.
                ConfiguratorLayoutHelper.RaiseOpenInfoPopup(PopupTypes.IoLinkEditor, PopupAreas.Full, additionalInfos as Slot);
                break;
        }
    }

    private void OnInfoPopupClose(PopupTypes type, object additionalInfos)
    {
    }

    /// <summary>
    /// Only payloads whose runtime type is List&lt;Slot&gt; or List&lt;Rack&gt; are handled; other
    /// enumerables are ignored. An empty list returns before the current selection is touched.
    /// </summary>
    private void OnMarkFromOutside(IEnumerable<IIdentifiable<string>> identifiables)
    {
        if (identifiables is List<Slot>) {
            var slots = (List<Slot>) identifiables;
            if (!slots.Any()) return;
            if (this.MultiCtrlSelectionCommand == null) return;

            // The selection is emptied first, so each following ctrl command adds its item instead
            // of toggling it off.
            this._internalSelectedItems.ForEach(item => item.IsSelected = false);
            this._internalSelectedItems = new List<SelectableViewModelBase>();

            // Each command call is awaited with Wait, so the items are added one after another and
            // each pushes the growing selection to the business context.
            GetSuitableSlotViewModels(slots.ToArray())
                .ForEach(area => { this.MultiCtrlSelectionCommand.Execute(area).Wait(); });
        }
        else if (identifiables is List<Rack>) {
            var racks = (List<Rack>) identifiables;
            if (!racks.Any()) return;
            if (this.MultiCtrlSelectionCommand == null) return;

            this._internalSelectedItems.ForEach(item => item.IsSelected = false);
            this._internalSelectedItems = new List<SelectableViewModelBase>();

            GetSuitableRackViewModels(racks.ToArray())
                .ForEach(area => { this.MultiCtrlSelectionCommand.Execute(area).Wait(); });
        }
    }

    /// <summary>
    /// Only racks and slots can take part in a ctrl selection.
    /// </summary>
    private bool OnMultiCtrlSelectionCommandCanExecute(SelectableViewModelBase selectedItem)
    {
        if (!(selectedItem is RackViewModel) && !(selectedItem is SlotViewModel))
            return false;

        return true;
    }

    /// <summary>
    /// After the toggle, RefreshCommand lets the base class re-evaluate command states.
    /// </summary>
    private void OnMultiCtrlSelectionCommandExecute(SelectableViewModelBase selectedItem)
    {
        if (selectedItem == null) return;

        if (selectedItem is RackViewModel) {
            SelectMultiCtrlRacks((RackViewModel) selectedItem);
        }
        else if (selectedItem is SlotViewModel) {
            SelectMultiCtrlSlots((SlotViewModel) selectedItem);
        }

        RefreshCommand();
    }

    private bool OnMultiShiftSelectionCommandCanExecute(SelectableViewModelBase selectedItem)
    {
        if (!(selectedItem is RackViewModel) && !(selectedItem is SlotViewModel)) return false;

        return true;
    }

    /// <summary>
    /// Dispatches to the rack or slot range logic; other types fall through to the command refresh
    /// only.
    /// </summary>
    private void OnMultiShiftSelectionCommandExecute(SelectableViewModelBase selectedItem)
    {
        if (selectedItem == null) return;

        RackViewModel rackVm = selectedItem as RackViewModel;
        if (null != rackVm) {
            SelectMultiShiftRacks(rackVm);
        }
        else {
            SlotViewModel slotAreaVm = selectedItem as SlotViewModel;
            if (null != slotAreaVm)
                SelectMultiShiftSlots(slotAreaVm);
        }

        RefreshCommand();
    }

    private bool OnOpenArticlePropertiesCommandCanExecute(SelectableViewModelBase selectedItem)
    {
        if (selectedItem == null) return false;

        return true;
    }

    /// <summary>
    /// Opens the details area for the item's article; items without an article are ignored.
    /// </summary>
    private void OnOpenArticlePropertiesCommandExecute(SelectableViewModelBase selectedItem)
    {
        if (selectedItem == null) return;

        Article articleForProperties = selectedItem.GetArticle();
        if (null == articleForProperties) return;

        ConfiguratorLayoutHelper.RaiseShowDetailsArea(DetailsAreaTypes.ArticleProperties, articleForProperties);
    }

    private bool OnSelectBeforContextMenuCommandCanExecute(SelectableViewModelBase selectedItem)
    {
        return selectedItem != null;
    }

    /// <summary>
    /// An item that is already selected keeps the current multi-selection, so the context menu acts
    /// on all selected items.
    /// </summary>
    private void OnSelectBeforContextMenuCommandExecute(SelectableViewModelBase selectedItem)
    {
        if (selectedItem == null) return;
        if (selectedItem.IsSelected) return;

        // Execute returns a task; Wait blocks until the single selection is complete.
        this.SingleSelectionCommand?.Execute(selectedItem).Wait();
    }

    private bool OnSingleSelectionCommandCanExecute(SelectableViewModelBase selectedItem)
    {
        return selectedItem is RackViewModel ||
               selectedItem is SlotViewModel;
    }

    /// <summary>
    /// Unlike the ctrl and shift paths, this does not reset the other kind in the core, so
    /// selecting a slot leaves SelectedRacks as it was.
    /// </summary>
    private void OnSingleSelectionCommandExecute(SelectableViewModelBase selectedItem)
    {
        if (selectedItem == null) return;
        if (this._core == null) return;

        // The null-conditional covers a list cleared by Dispose.
        this._internalSelectedItems?.ForEach(item => item.IsSelected = false);
        selectedItem.IsSelected = true;
        this._internalSelectedItems = new List<SelectableViewModelBase> { selectedItem };

        if (selectedItem is SlotViewModel slotArea) {
            SelectSlotsInBusinessContext(slotArea);
        }
        else if (selectedItem is RackViewModel rack) {
            SelectRacksInBusinessContext(rack);
        }
    }

    /// <summary>
    /// The new value is ignored because ProductZoomFactor reads UISettings directly.
    /// </summary>
    private void OnZoomFactorChanged(double newZoomValue)
    {
        RaisePropertyChanged("ProductZoomFactor");
    }

    /// <summary>
    /// Collects the incoming slots of the origin slot's parent article, then of each of those
    /// slots' parent articles, until an article has none or a slot has no parent article. The
    /// origin slot itself is not in the result.
    /// </summary>
    private IEnumerable<Slot> ParentSlots(Slot originSlot, ISolutionGraph solutionGraph)
    {
        // A stack, so the walk is depth-first; Distinct only removes repeats within one article's
        // incoming slots.
        var slotQueue = new Stack<Slot>();

        slotQueue.Push(originSlot);

        var list = new List<Slot>();
        while (slotQueue.Any()) {
            Slot current = slotQueue.Pop();
            Article article = current.ParentArticle(solutionGraph);
            if (null == article) continue;

            var incomingSlots = article.GetSlotsIncoming(solutionGraph).Where(s => null != s).Distinct().ToList();
            incomingSlots.ForEach(s => slotQueue.Push(s));
            list.AddRange(incomingSlots);
        }

        return list;
    }

    /// <summary>
    /// Commands werden erstellt und an ViewModels gebunden
    /// </summary>
    internal sealed override void RegistCommands()
    {
        // The base class registers its commands first; this override is sealed, so subclasses
        // cannot change the command set.
        base.RegistCommands();

        SingleSelectionCommand = new DelayedDelegateCommand<SelectableViewModelBase>(OnSingleSelectionCommandExecute, OnSingleSelectionCommandCanExecute);
        MultiCtrlSelectionCommand = new DelayedDelegateCommand<SelectableViewModelBase>(OnMultiCtrlSelectionCommandExecute, OnMultiCtrlSelectionCommandCanExecute);
        MultiShiftSelectionCommand = new DelayedDelegateCommand<SelectableViewModelBase>(OnMultiShiftSelectionCommandExecute, OnMultiShiftSelectionCommandCanExecute);
        SelectBeforContextMenuCommand = new DelayedDelegateCommand<SelectableViewModelBase>(OnSelectBeforContextMenuCommandExecute, OnSelectBeforContextMenuCommandCanExecute);
        OpenArticlePropertiesCommand = new DelayedDelegateCommand<SelectableViewModelBase>(OnOpenArticlePropertiesCommandExecute, OnOpenArticlePropertiesCommandCanExecute);
    }

    /// <summary>
    /// Registriert alle benoetigten Events
    /// </summary>
    internal sealed override void RegistEvents()
    {
        // These subscriptions stay in place until UnregistEvents removes them, each with a
        // matching handler.
        base.RegistEvents();

        UISettings.Default.ZoomFactorChanged += OnZoomFactorChanged;
        ContextMenuHelper.CanExecuteContextAction += OnCanExecuteContextAction;
        ContextMenuHelper.ExecuteContextAction += OnExecuteContextAction;
        ConfiguratorLayoutHelper.CloseInfoPopup += OnInfoPopupClose;

        // _core is still set during construction, so the outside-mark handler is attached whenever
        // a core was passed in.
        if (this._core != null) this._core.MarkFromOutside += OnMarkFromOutside;
    }


    /// <summary>
    /// Raumslots, die z.b. nach einer Umsecherung auf der Zeilen-/Spaltenübersicht zu entfernen sind, werden entsorgt
    /// </summary>
    private void RemoveNonExistenceSlotAreas(RackViewModel rackArea)
    {
        // Slot areas whose slot has no edge in the solution graph are removed; areas with a null
        // Slot are left alone.
        if (rackArea == null) return;

        // ToList takes a snapshot first, because TryRemoveSlotArea changes rackArea.Slots while
        // the removal runs.
        rackArea.Slots.Where(slotArea => null != slotArea.Slot)
            .Where(slotArea => !ServiceHelper.SolutionGraph.ExistsEdge(slotArea.Slot)).ToList()
            .ForEach(rackArea.TryRemoveSlotArea);
    }

    /// <summary>
    /// Builds a position-sorted copy and replaces the collection only if some element differs.
    /// OrderBy is stable, so racks with equal positions keep their order and cause no update.
    /// </summary>
    private void ResortRacks()
    {
        var sortedList = new ObservableCollection<RackViewModel>();
        sortedList.AddRange(Racks.OrderBy(rackArea => rackArea.Rack.GetPosition(ServiceHelper.SolutionGraph)).ToList());

        bool needUpdating = false;

        for (int i = 0; i < sortedList.Count; i++) {
            if (Racks[i] != sortedList[i]) {
                needUpdating = true;
            }
        }

        if (!needUpdating) return;
        // The backing field is swapped for a new collection instead of moving items, so bindings
        // pick up the new order through the Racks notification.
        this._racks = sortedList;
        RaisePropertyChanged("Racks");
    }

    /// <summary>
    /// Toggles one rack. Example: selection [R1, R2] with a ctrl-click on R2 gives [R1]; a
    /// ctrl-click on R3 gives [R1, R2, R3].
    /// </summary>
    private void SelectMultiCtrlRacks(RackViewModel selectedItem)
    {
        // Nicht den selben Rack mit Slots mischen
        if (null == selectedItem) return;
        if (this._core == null) return;
        // A rack click drops any selected slots first, because racks and slots are never mixed in
        // one selection.
        if (this._internalSelectedItems.Any(item => item is SlotViewModel)) {
            this._internalSelectedItems.ForEach(item => item.IsSelected = false);
            this._internalSelectedItems = new List<SelectableViewModelBase>();
        }

        // Presence is checked by rack Id, but the removal below uses the view model instance.
        var selectedItemExists = this._internalSelectedItems.OfType<RackViewModel>()
                                            .FirstOrDefault(item => null != item.Rack && item.Rack.Id == selectedItem.Rack.Id);
        if (null == selectedItemExists) {
            selectedItem.IsSelected = true;
            if (this._internalSelectedItems == null)
                this._internalSelectedItems = new List<SelectableViewModelBase>
                    {(SelectableViewModelBase) selectedItem};
            else
                this._internalSelectedItems.Add(selectedItem);
        }

        else {
            selectedItem.IsSelected = false;
            if (this._internalSelectedItems != null)
                this._internalSelectedItems.Remove(selectedItem);
            else
                this._internalSelectedItems = new List<SelectableViewModelBase>();
        }

        // The core's slot selection is emptied before the rack selection is pushed.
        SelectSlotsInBusinessContext(null);
        SelectRacksInBusinessContext(this._internalSelectedItems.OfType<RackViewModel>().ToArray());
    }

    /// <summary>
    /// Slot counterpart of SelectMultiCtrlRacks: any selected racks are dropped, then the slot is
    /// toggled by Slot.Id.
    /// </summary>
    private void SelectMultiCtrlSlots(SlotViewModel selectedItem)
    {
        // Nicht den selben Rack mit Slots mischen
        if (selectedItem == null) return;
        if (this._core == null) return;
        if (this._internalSelectedItems.Any(item => item is RackViewModel)) {
            this._internalSelectedItems.ForEach(item => item.IsSelected = false);
            this._internalSelectedItems = new List<SelectableViewModelBase>();
        }

        var selectedItemExists = this._internalSelectedItems.OfType<SlotViewModel>()
                                     .FirstOrDefault(item => item.Slot.Id == selectedItem.Slot.Id);
        if (null == selectedItemExists) {
            selectedItem.IsSelected = true;
            if (this._internalSelectedItems == null)
                this._internalSelectedItems = new List<SelectableViewModelBase> { selectedItem };
            else
                this._internalSelectedItems.Add(selectedItem);
        }
        else {
            selectedItem.IsSelected = false;
            if (this._internalSelectedItems != null)
                this._internalSelectedItems.Remove(selectedItem);
            else
                this._internalSelectedItems = new List<SelectableViewModelBase>();
        }

        // Clears the core's rack selection, then pushes the remaining selected slots.
        SelectRacksInBusinessContext(null);
        SelectSlotsInBusinessContext(this._internalSelectedItems.OfType<SlotViewModel>().ToArray());
    }

    /// <summary>
    /// The anchor is the first rack in the selection. Example: Racks R0 to R4 with R1 selected; a
    /// shift-click on R3 selects R1, R2, R3, and a shift-click on R0 selects R1, R0.
    /// </summary>
    private void SelectMultiShiftRacks(RackViewModel selectedItem)
    {
        if (selectedItem == null) return;
        if (this._core == null) return;

        var alreadySelectedRack = this._internalSelectedItems.OfType<RackViewModel>().FirstOrDefault();
        if (null != alreadySelectedRack) {
            this._internalSelectedItems.ForEach(item => item.IsSelected = false);
            this._internalSelectedItems = new List<SelectableViewModelBase>();
            // The anchor is added first in both loops, so it stays first in the list and later
            // shift-clicks reuse the same anchor.
            int selectedIndex = this.Racks.IndexOf(alreadySelectedRack);
            int selectItemIndex = this.Racks.IndexOf(selectedItem);
            if (selectedIndex < selectItemIndex) {
                for (var i = selectedIndex; i <= selectItemIndex; i++) {
                    this.Racks[i].IsSelected = true;
                    this._internalSelectedItems.Add(this.Racks[i]);
                }
            }

            else {
                for (int i = selectedIndex; i >= selectItemIndex; i--) {
                    this.Racks[i].IsSelected = true;
                    this._internalSelectedItems.Add(this.Racks[i]);
                }
            }
        }

        else {
            // With no rack anchor, any selected slots are cleared and the clicked rack becomes the
            // only selected rack.
            if (this._internalSelectedItems.Any(item => item is SlotViewModel)) {
                this._internalSelectedItems.ForEach(item => item.IsSelected = false);
                this._internalSelectedItems = new List<SelectableViewModelBase>();
            }

            selectedItem.IsSelected = true;
            if (this._internalSelectedItems == null)
                this._internalSelectedItems = new List<SelectableViewModelBase>() { selectedItem };
            else
                this._internalSelectedItems.Add(selectedItem);
        }

        SelectRacksInBusinessContext(this._internalSelectedItems.OfType<RackViewModel>().ToArray());
        SelectSlotsInBusinessContext(null);
    }

    /// <summary>
    /// Same range logic as for racks, but positions come from the level-ordered list of all slots,
    /// so a range can span sub-slots and several racks.
    /// </summary>
    private void SelectMultiShiftSlots(SlotViewModel selectedItem)
    {
        if (selectedItem == null) return;
        if (this._core == null) return;

        var alreadySelectedSlot = this._internalSelectedItems.OfType<SlotViewModel>().FirstOrDefault();
        if (null != alreadySelectedSlot) {
            this._internalSelectedItems.ForEach(item => item.IsSelected = false);
            this._internalSelectedItems = new List<SelectableViewModelBase>();
            var allSlots = GetAllSlotViewModel().ToList();
            var selectedIndex = GetSlotAreaIndex(allSlots, alreadySelectedSlot);
            var selectItemIndex = GetSlotAreaIndex(allSlots, selectedItem);
            // If the anchor is no longer found (index -1), the range shrinks to the clicked slot
            // alone.
            if (selectedIndex < 0) selectedIndex = selectItemIndex;
            if (selectedIndex < selectItemIndex) {
                for (var i = selectedIndex; i <= selectItemIndex; i++) {
                    // Slots whose SlotVisibility is false stay unselected in this ascending range.
                    if (!allSlots[i].SlotVisibility) continue;
                    allSlots[i].IsSelected = true;
                    this._internalSelectedItems.Add(allSlots[i]);
                }
            }

            else {
                for (int i = selectedIndex; i >= selectItemIndex; i--) {
                    allSlots[i].IsSelected = true;
                    this._internalSelectedItems.Add(allSlots[i]);
                }
            }
        }

        else {
            if (this._internalSelectedItems.Any(item => item is RackViewModel)) {
                this._internalSelectedItems.ForEach(item => item.IsSelected = false);
                this._internalSelectedItems = new List<SelectableViewModelBase>();
            }

            selectedItem.IsSelected = true;
            if (this._internalSelectedItems == null)
                this._internalSelectedItems = new List<SelectableViewModelBase> { selectedItem };
            else
                this._internalSelectedItems.Add(selectedItem);
        }

        SelectRacksInBusinessContext(null);
        SelectSlotsInBusinessContext(this._internalSelectedItems.OfType<SlotViewModel>().ToArray());
    }

    /// <summary>
    /// Marks every slot active, searches the preferred racks' slots first, then all other slots,
    /// and finally falls back to the first slot overall.
    /// </summary>
    public void SelectNextEmptySlot(IList<RackViewModel> preferredRacks)
    {
        var allSlotAreas = GetAllSlotViewModel().ToList();
        if (!allSlotAreas.Any()) return;

        allSlotAreas.ForEach(item => item.IsActive = true);

        var preferredSlotAreas = new List<SlotViewModel>();
        if (preferredRacks.Any()) {
            var slotsToSearch = preferredRacks.SelectMany(rackArea => rackArea.Slots);
            preferredSlotAreas = GetAllSlotViewModel(slotsToSearch.ToList()).ToList();
            if (SelectNextSlotWithNoArtcle(preferredSlotAreas)) return;
        }

        // Except removes the preferred slots, so they are not searched twice.
        List<SlotViewModel> remainingSlotsAreas = allSlotAreas.Except(preferredSlotAreas).ToList();
        if (SelectNextSlotWithNoArtcle(remainingSlotsAreas)) return;

        TrySelectSlotArea(allSlotAreas.FirstOrDefault());
    }

    /// <summary>
    /// Returns false only for null input, no visible slot, or when every visible slot holds a
    /// module; otherwise a slot has been selected.
    /// </summary>
    public bool SelectNextSlotWithNoArtcle(IEnumerable<SlotViewModel> possibleSlotAreas)
    {
        if (possibleSlotAreas == null) return false;
        List<SlotViewModel> listVisible = possibleSlotAreas.Where(s => s.Slot.Visible).ToList();
        if (!listVisible.Any()) return false;

        // This test counts any article, while the searches below only look for modules.
        var firstSlotAreaWithArticle = listVisible.FirstOrDefault(item => item.Articles.Any());
        if (null == firstSlotAreaWithArticle) {
            TrySelectSlotArea(listVisible.FirstOrDefault());
            return true;
        }

        // Example: visible [A empty, B module, C empty, D empty] with the default slot at index 3
        // gives index 1; C is skipped because 2 < 3, and D is selected. With default index 0, C is
        // selected.
        int index = listVisible.IndexOf(firstSlotAreaWithArticle);
        int defaultDeviceSlotSelectionIndex = GetDefaultDeviceSlotSelectionIndex(listVisible);

        //Search in front ...
        for (int i = index + 1; i < listVisible.Count; i++) {
            SlotViewModel slotViewModel = listVisible[i];
		    IEnumerable<Article> articles = slotViewModel.Articles;
		    if (null != articles && articles.OfType<Module>().Any()) continue;
            if (i < defaultDeviceSlotSelectionIndex) continue;

            TrySelectSlotArea(slotViewModel);
            return true;
        }

        // When nothing after the first occupied slot qualifies, the first slot without a module
        // anywhere in the list is taken, which may lie before it.
        SlotViewModel firstSlotAreaWithOutArticle = listVisible.FirstOrDefault(item => !item.Articles.OfType<Module>().Any());
        if (null == firstSlotAreaWithOutArticle) return false;

        TrySelectSlotArea(firstSlotAreaWithOutArticle);
        return true;
    }

    /// <summary>
    /// A null or empty argument only resets the core's rack list; the state machine is not told.
    /// </summary>
    private void SelectRacksInBusinessContext(params RackViewModel[] racks)
    {
        if (racks == null || !racks.Any()) {
            this._core.SelectedRacks = new List<Rack>();
            return;
        }

        var list = racks.Select(item => item.Rack).ToList();
        this._core.SelectedRacks = list;

        ServiceHelper.BusinessStateMachine.SelectRacks(list);

        //Rack-Image muss neu gezeichnet werden
        this.Racks.ForEach(rackArea => { rackArea.RefreshCommand(); });

        var allSlots = GetAllSlotViewModel().ToList();
        if (!allSlots.Any()) return;

        // Every slot is marked active again after a rack selection.
        allSlots.ForEach(item => item.IsActive = true);
    }

    /// <summary>
    /// Returns false when no filter is given, the commands are unregistered, or no slot matches;
    /// otherwise it waits for the single selection to finish.
    /// </summary>
    private bool SelectSlot(Func<SlotViewModel, bool> slotFilter)
    {
        if (slotFilter == null || this.SingleSelectionCommand == null) return false;

        SlotViewModel slotArea = GetAllSlotViewModel(Racks.SelectMany(item => item.Slots).ToList()).FirstOrDefault(slotFilter);
        if (slotArea == null) return false;

        this.SingleSelectionCommand.Execute(slotArea).Wait();
        return true;
    }

    /// <summary>
    /// A null or empty argument only resets the core's slot list; no SlotsSelectedMessage is sent.
    /// </summary>
    private void SelectSlotsInBusinessContext(params SlotViewModel[] slots)
    {
        if (slots == null || !slots.Any()) {
            this._core.SelectedSlots = new List<Slot>();
            return;
        }

        var list = slots.Select(item => item.Slot).ToList();
        this._core.SelectedSlots = list;

        // The message carries this view model as its sender together with the selected slots.
        ServiceHelper.BusinessStateMachine.Process(new SlotsSelectedMessage(this, list));

        var allSlots = GetAllSlotViewModel().ToList();
        if (!allSlots.Any()) return;

        // All slots, selected or not, become active and refresh their commands.
        allSlots.ForEach(item => {
            item.IsActive = true;
            item.RefreshCommand();
        });
    }

    /// <summary>
    /// Selects the slot named by DefaultSlotSelection, or else the one named by
    /// FallbackDefaultSlotSelection, but only if that slot holds no articles.
    /// </summary>
    private bool SetDefaultSlotSelection()
    {
        if (this._core == null) return false;
        if (this.SingleSelectionCommand == null) return false;

        var propertyValue = ServiceHelper.ProductService.GetArticlePropertyValue(this._core.CurrentDevice.DeviceTypeId, "DefaultSlotSelection").AsString();
        if (string.IsNullOrEmpty(propertyValue))
            return false;

        SlotViewModel slotArea = GetAllSlotViewModel().FirstOrDefault(area => area.Slot.Name == propertyValue);
        if (slotArea != null) {
            // If the default slot exists but is occupied, the result is false and the fallback is
            // not tried.
            if (slotArea.Articles.Any()) return false;
            this.SingleSelectionCommand.Execute(slotArea).Wait();
            return true;
        }

        var fallback = ServiceHelper.ProductService.GetArticlePropertyValue(this._core.CurrentDevice.DeviceTypeId, "FallbackDefaultSlotSelection");
        // The fallback is tested with IsNull here, not with an empty-string check.
        if (fallback.IsNull) return false;

        SlotViewModel slotAreaFallback = GetAllSlotViewModel().FirstOrDefault(area => area.Slot.Name == fallback.AsString());
        if (slotAreaFallback == null) return false;

        if (slotAreaFallback.Articles.Any()) return false;
        this.SingleSelectionCommand.Execute(slotAreaFallback).Wait();
        return true;
    }

    /// <summary>
    /// Sorts only when some adjacent pair is out of order, so an ordered rack causes no collection
    /// changes. Example: positions [2, 1, 3] become [1, 2, 3].
    /// </summary>
    private void SortSlotViewModels(RackViewModel rackArea)
    {
        bool sortRequired = false;
        List<int> slotPositions = rackArea.Slots.Select(item => item.Slot.SlotPositionInRack).ToList();
        for (int i = 0; i < slotPositions.Count - 1; i++) {
            if (slotPositions[i] > slotPositions[i + 1]) {
                sortRequired = true;
                break;
            }
        }

        if (sortRequired) {
            var oldArray = rackArea.Slots.ToArray();
            // Array.Sort is not stable, so slots with equal positions may swap.
            Array.Sort(oldArray, (slotViewModel1, slotViewModel2) => slotViewModel1.Slot.SlotPositionInRack.CompareTo(slotViewModel2.Slot.SlotPositionInRack));
            rackArea.Slots.Clear();
            rackArea.Slots.AddRange(oldArray);
        }
    }

    /// <summary>
    /// The article is matched first against rack Ids; if no rack matches, it is looked up as a slot
    /// with the same Id and removed from its rack.
    /// </summary>
    private void TryRemoveRackArea(Article parentArticle)
    {
        if (null == parentArticle) return;

        var removeItem = Racks.FirstOrDefault(item => null != item.Rack && item.Rack.Id == parentArticle.Id) as SelectableViewModelBase;
        if (null == removeItem) {
            removeItem = GetAllSlotViewModel().FirstOrDefault(item => item.Slot.Id == parentArticle.Id);
            if (null == removeItem) return;

            RackViewModel suitableRackArea = GetSuitableRackViewModel((SlotViewModel) removeItem);
            if (suitableRackArea == null) return;

            suitableRackArea.TryRemoveSlotArea((SlotViewModel) removeItem);
            return;
        }

        // A removed rack is disposed, dropped from the selection and from Racks, and then the
        // first slot overall is selected.
        removeItem.Dispose();
        this._internalSelectedItems.Remove(removeItem);
        Racks.Remove((RackViewModel) removeItem);
        SelectSlot(viewModel => true);
    }

    /// <summary>
    /// Runs the single selection and waits for it; without commands it does nothing.
    /// </summary>
    private void TrySelectSlotArea(SlotViewModel slotArea)
    {
        this.SingleSelectionCommand?.Execute(slotArea).Wait();
    }

    /// <summary>
    /// Registrierte Commands werden resettet
    /// </summary>
    internal override void UnregistCommands()
    {
        // After this, SelectSlot, SetDefaultSlotSelection, OnMarkFromOutside and
        // UpdateCurrentSelection do nothing because they check for null commands.
        base.UnregistCommands();

        MultiCtrlSelectionCommand = null;
        MultiShiftSelectionCommand = null;
        SingleSelectionCommand = null;
        SelectBeforContextMenuCommand = null;
        OpenArticlePropertiesCommand = null;
    }

    /// <summary>
    /// Entfernt alle Event-Registrierungen
    /// </summary>
    internal override void UnregistEvents()
    {
        // Removes the same handlers that RegistEvents added.
        base.UnregistEvents();

        UISettings.Default.ZoomFactorChanged -= OnZoomFactorChanged;
        ContextMenuHelper.CanExecuteContextAction -= OnCanExecuteContextAction;
        ContextMenuHelper.ExecuteContextAction -= OnExecuteContextAction;
        ConfiguratorLayoutHelper.CloseInfoPopup -= OnInfoPopupClose;

        if (this._core != null) this._core.MarkFromOutside -= OnMarkFromOutside;
    }

    /// <summary>
    /// Re-pushes the current selection to the core and the state machine without changing any
    /// flags. Slots take precedence when the list holds both kinds.
    /// </summary>
    public void UpdateCurrentSelection()
    {
        if (this._internalSelectedItems == null || !this._internalSelectedItems.Any() ||
            this._core == null) return;
        // A null MultiCtrlSelectionCommand means the commands are unregistered, and then nothing
        // is pushed.
        if (this.MultiCtrlSelectionCommand == null) return;

        List<SelectableViewModelBase> selectedViewModels = this._internalSelectedItems.ToList();

        if (selectedViewModels.Any(item => item is SlotViewModel))
            SelectSlotsInBusinessContext(selectedViewModels.OfType<SlotViewModel>().ToArray());
        else if (selectedViewModels.Any(item => item is RackViewModel))
            SelectRacksInBusinessContext(selectedViewModels.OfType<RackViewModel>().ToArray());
    }

    /// <summary>
    /// For each rack: create a view model if it is missing and belongs to the current device;
    /// remove it if the rack left the graph; otherwise prune, sort and refresh its slots.
    /// Afterwards the order, connections and derived texts are updated.
    /// </summary>
    public void UpdateRacks(params Rack[] racks)
    {
        if (racks == null || this._core?.CurrentDevice == null) return;

        foreach (Rack rack in racks) {
            RackViewModel oldArea = this.Racks.FirstOrDefault(item => null != item.Rack && item.Rack.Id == rack.Id);
            if (oldArea == null) {
                // Racks of other devices are skipped and get no view model.
                if (ServiceHelper.SolutionGraph.GetParent<Device>(rack) != this._core.CurrentDevice) continue;
                oldArea = new RackViewModel(this._core, rack, this._dialogService, this._popupService, this._iconProvider, this._accessorFactory);
                this.Racks.Add(oldArea);
            }

            if (!ServiceHelper.SolutionGraph.ExistsIdentifiable(rack)) {
                oldArea.Dispose();
                this.Racks.Remove(oldArea);
                this._internalSelectedItems.Remove(oldArea);
            }
            else {
                RemoveNonExistenceSlotAreas(oldArea);
                SortSlotViewModels(oldArea);

                // Swicht racks use RefreshAfterGraphicExport; all others use Refresh.
                if (oldArea.RackType.GetValueOrDefault() == RackTypes.Swicht) {
                    oldArea.RefreshAfterGraphicExport();
                }
                else {
                    oldArea.Refresh();
                }
            }
        }

        // Resorting runs before the connections are rebuilt, and the Racks notification follows
        // both.
        ResortRacks();
        DefineActionConnections();

        RaisePropertyChanged("Racks");
        RaisePropertyChanged("HasSwitchRacks");
        RaisePropertyChanged("ConfiguredHeightText");
        RaisePropertyChanged("ConfiguredWidthText");
    }

    /// <summary>
    /// Handles each non-null slot by case: detached, parent gone, moved or removed from its rack,
    /// newly added to a rack, or a plain update. Returns true for any non-empty input.
    /// </summary>
    public bool UpdateSlots(params Slot[] slots)
    {
        if (slots == null || !slots.Any()) return false;

        foreach (Slot slot in slots.Where(item => null != item)) {
            var parentArticle = slot.ParentArticle(ServiceHelper.SolutionGraph);
            SlotViewModel oldSlotViewModel = GetAllSlotViewModel().ToList().FirstOrDefault(item => item.Slot == slot);
            // Slot ohne vorhandenes Rack: Die Referenz muss zuerst aus der Auswahlliste entfernt werden, da sonst eine unnötige SlotArea angelegt wird
            if (null == parentArticle && oldSlotViewModel != null) {
                // The owning rack is looked up before disposal; if none is found, no slot area is
                // removed.
                var parentRack = GetSuitableRackViewModel(oldSlotViewModel);
                oldSlotViewModel.Dispose();
                Racks.FirstOrDefault(rackVm => rackVm == parentRack)?.TryRemoveSlotArea(oldSlotViewModel);
                continue;
            }

            // Slot wird entfernt
            if (null == parentArticle) continue;

			// Slot wird entfernt
            if (!ServiceHelper.SolutionGraph.ExistsIdentifiable(parentArticle )) {
                // The rack view model with the vanished parent's Id is refreshed before
                // TryRemoveRackArea removes it or the slot area.
                Racks.FirstOrDefault(item => null != item.Rack && item.Rack.Id == parentArticle.Id)?.Refresh();

                TryRemoveRackArea(parentArticle);
                continue;
            }

            RackViewModel suitableRackArea = Racks.FirstOrDefault(item => null != item.Rack && item.Rack.Id == parentArticle.Id);

            // Umsecherung: Slot wurde an einem anderen Rack gehängt
            if (null != oldSlotViewModel && null != suitableRackArea) {
                // The slot is looked up by Id among the rack's outgoing slots: if it is missing,
                // its area is removed, otherwise it is refreshed.
                Slot stillExistingSlot = suitableRackArea.Rack.GetSlotsOutgoing(ServiceHelper.SolutionGraph).FirstOrDefault(item => item.Id == slot.Id);

                if (null == stillExistingSlot) {
                    suitableRackArea.TryRemoveSlotArea(oldSlotViewModel);
                }
                else {
                    oldSlotViewModel.Refresh();
                }
            }
            // Slot wurde an neuem Rack hinzugefügt
            else if (parentArticle is Rack) {
                // A slot on a rack without a view model adds that rack only when the slot's device
                // is the current device.
                if (suitableRackArea == null) {
                    var parentDevice = ServiceHelper.SolutionGraph.GetParent<Device>(slot);
                    if (null != parentDevice && this._core != null && parentDevice == this._core.CurrentDevice)
                        this.Racks.Add(new RackViewModel(this._core, parentArticle as Rack, this._dialogService, this._popupService, this._iconProvider, this._accessorFactory));
                }
                else if (ServiceHelper.SolutionGraph.ExistsIdentifiableAssociation(slot)) {
                    // A new slot area is created only when the graph holds an association for the
                    // slot.
                    suitableRackArea.CreateSlotAreaAsync(slot);
                }
            }
            // Normales Update
            else if (null != oldSlotViewModel) {
                oldSlotViewModel.Refresh();
                var rack = ServiceHelper.SolutionGraph.GetParent<Rack>(oldSlotViewModel.Slot);
                if (null == rack) continue;

                var refreshSuccesful = false;
                // Rack komplett neu zeichnen
                RackViewModel rackVm = Racks.FirstOrDefault(item => item.Rack == rack);
                // Comparing the nullable RackType with != lets racks of unknown type be redrawn
                // too; central racks are excluded here.
                if (rackVm != null && rackVm.RackType != RackTypes.CentralRack) {
                    rackVm.ArticleImage.RefreshPresenter();
                    refreshSuccesful = true;
                }

                // Slot rekursiv zum RootSlot hochlaufen
                foreach (Slot parentSlot in  ParentSlots(oldSlotViewModel.Slot, ServiceHelper.SolutionGraph)) {
                    if (!refreshSuccesful && null != parentSlot) {
                        SlotViewModel slotArea = GetAllSlotViewModel().ToList().FirstOrDefault(item => item.Slot == parentSlot);
                        slotArea?.ArticleImage.RefreshPresenter();
                    }
                }
            }
        }

        RaisePropertyChanged("HasSwitchRacks");
        return true;
    }

    #endregion

    #region Implementation of IDataReceiver

    /// <summary>
    /// Prueft, ob das Eintreffen bestimmter Daten
    /// akzeptiert wird (Reserve)
    /// </summary>
    public bool CanReceiveData(ReceiverData data)
    {
        // Only the first entry of the data is checked; a container is accepted when its Source is
        // 0 or Slot.
        var container = data.Datas.FirstOrDefault() as DragAndDropContainer;
        if (container == null) return false;

        return container.Source == 0 ||
               container.Source == DragAndDropSource.Slot;
    }

    /// <summary>
    /// Empfaengt den uebergebenen Datencontainer
    /// </summary>
    public void ReceiveData(ReceiverData data)
    {
        var container = data.Datas.FirstOrDefault() as DragAndDropContainer;
        if (container == null) return;

        switch (container.Source) {
            case DragAndDropSource.Catalog:
                // Each catalog item is placed once in the current device; duplicate items in the
                // list make ToDictionary throw.
                this._core.RaisePlaceCatalogItems(container.CatalogItems.ToDictionary(item => item, item => 1), this._core.CurrentDevice);
                break;
            case DragAndDropSource.Slot:
                List<Article> existing = container.ExistingArticles.ToList();
                // Existing articles dragged from slots are replugged into the current device;
                // sources other than Catalog or Slot are ignored.
                this._core.ReplugArticles(this._core.CurrentDevice, existing);
                break;
        }
    }

    #endregion
}
