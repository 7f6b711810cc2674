/*
 * Builds the slot-based configurator view from an IManager. Update reads the selected main module,
 * the accessory groups and the loose accessories from the manager and rebuilds the bound
 * collections. UpdateSlotVisibility then rebuilds Slots with the main-module slot first and the
 * accessory slots after it. User actions (choosing a main module, editing or clearing a slot,
 * picking an accessory group) are passed back to the manager, and its Changed event runs Update,
 * so the view is rebuilt from the manager each time. Refresh must run before use, because it
 * subscribes to the manager and the messenger; Reset removes both subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Input;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.DesignPatterns;
using Cyravex.Messaging;
using Cyravex.Product.Dalrilin.Configurator;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.DalrilinConfigurator.Configurator2.Views;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Configurator2.ViewModels
{
    internal class ConfiguratorViewModel : ViewModelBase
    {
        private readonly ICommercialService _commercialService;
        private readonly IDialogService _dialogService;
        private readonly ILocaleAppComponent _locale;
        private readonly IManager _manager;
        private readonly IMessenger _messenger;
        private readonly IPopupService _popupService;
        private readonly IProductService _productService;
        private readonly ITechnicalCompareService _technicalCompareService;
        private readonly ITextProvider<string> _textProvider;
        private readonly IUserSelectionService _userSelectionService;
        /// <summary>
        /// Replaced by a new SlotViewModel on every Update and compared with SelectedSlot through
        /// == to tell the main-module slot apart from accessory slots.
        /// </summary>
        private SlotViewModel _mainModule;
        private AccessoryGroupViewModel _selectedAccessoryGroup;
        /// <summary>
        /// The setter keeps IsSelected true only on the slot stored here and clears it on the one
        /// it replaces.
        /// </summary>
        private SlotViewModel _selectedSlot;
        private bool _showMenuBar;

        /// <summary>
        /// Cleared and refilled on every Update, so its items are fresh view models each time.
        /// </summary>
        public ObservableCollection<AccessoryGroupViewModel> AccessoryGroups { get; } = new();

        public ObservableCollection<string> LooseAccessories { get; } = new();

        /// <summary>
        /// After UpdateSlotVisibility, the first entry is MainModule and the accessory slots follow
        /// it.
        /// </summary>
        public ObservableCollection<SlotViewModel> Slots { get; } = new();

        public ConfiguratorViewModel(IPopupService popupService, IProductService productService, ILocaleAppComponent locale,
            IManager manager, IMessenger messenger, IUserSelectionService userSelectionService,
            ITextProvider<string> textProvider, IDialogService dialogService, ICommercialService commercialService,
            ITechnicalCompareService technicalCompareService)
        {
            _popupService = popupService;
            _messenger = messenger;
            _userSelectionService = userSelectionService;
            _textProvider = textProvider;
            _dialogService = dialogService;
            _commercialService = commercialService;
            _technicalCompareService = technicalCompareService;
            _productService = productService;
            _locale = locale;
            _manager = manager;
            ChooseMainModuleCommand = new SynchronousDelegateCommand<object>(ChooseMainModule);
            SelectSlotCommand = new DelegateCommand<SlotViewModel>(SelectSlot);
            ShowInfoCommand = new SynchronousDelegateCommand<object>(ShowInfo);
            ClearSelectedSlotCommand = new SynchronousDelegateCommand<object>(ClearSelectedSlot);
            // CanEditSlot is evaluated again only where RaiseCanExecuteChanged is called, which
            // this class does after each change of SelectedSlot that matters to the command.
            EditSelectedSlotCommand = new SynchronousDelegateCommand<SlotInformation>(EditSelectedSlot,
                CanEditSlot);
            GoToOverviewCommand = new SynchronousDelegateCommand<object>(OnGoToOverviewCommandExecute);
        }

        public ICommand ChooseMainModuleCommand { get; }

        public ICommand ClearSelectedSlotCommand { get; }

        public SynchronousDelegateCommand<SlotInformation> EditSelectedSlotCommand { get; }

        public SynchronousDelegateCommand<object> GoToOverviewCommand { get; }

        public SlotViewModel MainModule
        {
            get => _mainModule;
            set
            {
                if (_mainModule == value)
                {
                    return;
                }

                _mainModule = value;
                OnPropertyChanged();
            }
        }

        public AccessoryGroupViewModel SelectedAccessoryGroup
        {
            get => _selectedAccessoryGroup;
            set
            {
                if (_selectedAccessoryGroup == value)
                {
                    return;
                }

                // The group with this id is never stored as selected: its choose command runs, and
                // the setter returns without notifying, so the previous selection stays.
                if (value is not null && value.Id == "TstApp.FreeAccessory")
                {
                    value.ChooseAccessoryCommand?.Execute(null);
                    return;
                }

                _selectedAccessoryGroup = value;
                OnPropertyChanged();

                // Setting null clears only the local selection; the manager is not told.
                if (value is not null)
                {
                    _manager.SelectAccessoryGroup(value.Id);
                }

                // In selectable mode the shown slots depend on the selected group, so they are
                // rebuilt.
                UpdateSlotVisibility();
            }
        }

        private SlotViewModel SelectedSlot
        {
            get => _selectedSlot;
            set
            {
                if (_selectedSlot == value)
                {
                    return;
                }

                if (_selectedSlot is not null)
                {
                    _selectedSlot.IsSelected = false;
                }

                _selectedSlot = value;

                if (_selectedSlot is not null)
                {
                    _selectedSlot.IsSelected = true;
                }

                OnPropertyChanged();
            }
        }

        public ICommand SelectSlotCommand { get; }

        public SynchronousDelegateCommand<object> ShowInfoCommand { get; }

        public bool ShowMenuBar
        {
            get => _showMenuBar;
            set
            {
                if (_showMenuBar == value)
                {
                    return;
                }

                // Hiding the menu bar also drops the slot selection, so its actions no longer
                // point at an old slot.
                if (value is false)
                {
                    SelectedSlot = null;
                }

                _showMenuBar = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Matches by Name, not by reference. For example, with slotsToShow {A, B} and
        /// availableSlots {A}, A is enabled and B is shown but disabled.
        /// </summary>
        private void CalculateEnabledStateForSlots(IList<SlotInformation> slotsToShow,
            IList<SlotInformation> availableSlots)
        {
            foreach (SlotInformation slotToShow in slotsToShow)
            {
                slotToShow.Enabled = availableSlots.Any(s => s.Name == slotToShow.Name);
            }
        }

        private bool CanEditSlot(object unused)
        {
            return SelectedSlot is not null && SelectedSlot.SlotInformation.Enabled;
        }

        /// <summary>
        /// The chooser view model is refreshed before the modal opens and reset in finally, so it
        /// is reset on cancel, on an empty selection and on an exception. A null popup service
        /// gives a null result and returns early.
        /// </summary>
        private void ChooseMainModule(object unused)
        {
            ChooseArticleViewModel vm = new(_popupService, _productService, _locale, _manager, _userSelectionService, _textProvider, _dialogService, _commercialService, _technicalCompareService);
            vm.Refresh();

            try
            {
                PopupResult? result = _popupService?.ShowModal<ChooseArticleView>(vm);
                if (result is null || result.ResultState != PopupCloseStates.Ok)
                {
                    return;
                }

                if (vm.SelectedMlfb is null)
                {
                    return;
                }

                _manager.SelectMainModule(vm.SelectedMlfb);
                // Selects the main-module slot and shows the menu bar, provided the manager now
                // reports a main module.
                HighlightMainModuleSlot();
            }
            finally
            {
                vm.Reset();
            }
        }

        private void ClearSelectedSlot(object unused)
        {
            string? slotName = SelectedSlot?.SlotName;
            if (slotName is null)
            {
                return;
            }

            // For the main-module slot the whole main module is removed; for any other slot, the
            // accessories are removed by slot name.
            if (SelectedSlot == MainModule)
            {
                _manager.RemoveMainModule();
            }
            else
            {
                _manager.RemoveAccessoriesFromSlot(slotName);
            }
        }

        private void EditAccessorySlot(string slotName)
        {
            // When slots are not selectable, the manager's accessory group is deselected before
            // the chooser opens.
            if (!_manager.UseSelectableSlots)
            {
                _manager.DeselectAccessoryGroup();
            }

            ChooseAccessoryViewModel vm = new(SelectedSlot!.SlotName, _popupService, _productService, _locale, _manager, _userSelectionService, _textProvider, _dialogService, _commercialService,_technicalCompareService);
            vm.Refresh();

            try
            {
                PopupResult? result = _popupService?.ShowModal<ChooseArticleView>(vm);
                if (result is null || result.ResultState != PopupCloseStates.Ok)
                {
                    return;
                }

                if (vm.SelectedMlfb is null)
                {
                    return;
                }

                // A cancelled or empty choice leaves the manager unchanged; otherwise the chosen
                // article goes into slotName.
                _manager.SelectAccessory(vm.SelectedMlfb, slotName);
            }
            finally
            {
                vm.Reset();
            }
        }

        [SuppressMessage("ReSharper", "PossibleNullReferenceException", Justification =
            "In this case SelectedSlot is never null, because this method is only called when method CanEditSlot returns true. CanEditSlot returns false when SelectedSlot is null.")]
        private void EditSelectedSlot(SlotInformation? slot)
        {
            // Disabled slots can't be edited; the call is ignored.
            if (slot is not null && !slot.Enabled)
            {
                return;
            }

            // A slot passed from its own command becomes the selection first, so the main-module
            // check and the chooser see that slot. Null (from SelectSlot) keeps the current
            // selection.
            if (slot is not null)
            {
                SelectedSlot = Slots.FirstOrDefault(s => s.SlotName == slot.Name);
            }

            string? slotName = slot?.Name ?? SelectedSlot?.SlotName;

            if (IsMainModuleSlotSelected())
            {
                ChooseMainModule(null);
            }
            else
            {
                EditAccessorySlot(slotName);
            }
        }

        /// <summary>
        /// In selectable mode with no group selected: if a main module is present, the possible
        /// slots for the current accessories are returned; otherwise none. With a group selected:
        /// available slots plus slots holding articles, deduplicated by Name with the available
        /// entry kept. For example, available {X1, X2} and with articles {X2, X3} give {X1, X2,
        /// X3}, with X3 disabled.
        /// </summary>
        private IEnumerable<SlotInformation> GetAccessorySlotsToShow()
        {
            if (_manager.UseSelectableSlots)
            {
                if (SelectedAccessoryGroup is null && !string.IsNullOrEmpty(_mainModule.Mlfb))
                {
                    return _manager.GetPossibleSlots(_manager.GetSelectedAccessories(), _mainModule.Mlfb);
                }
                if (SelectedAccessoryGroup is null)
                {
                    return Array.Empty<SlotInformation>();
                }

                List<SlotInformation> availableSlots = _manager.GetAvailableSlots().ToList();
                IEnumerable<SlotInformation> slotsWithArticles = _manager.GetSlotsWithArticles();
                List<SlotInformation> slotsToShow =
                availableSlots.Concat(slotsWithArticles).DistinctBy(s => s.Name).ToList();

                CalculateEnabledStateForSlots(slotsToShow, availableSlots);
                return slotsToShow;
            }

            // In non-selectable mode, only slots already holding articles are shown, and all of
            // them are enabled.
            List<SlotInformation> allSlots = _manager.GetSlotsWithArticles().ToList();
            {
                foreach (SlotInformation item in allSlots)
                {
                    item.Enabled = true;
                }
            }

            return allSlots;
        }

        /// <summary>
        /// Does nothing when the manager has no main module selected.
        /// </summary>
        private void HighlightMainModuleSlot()
        {
            if (!_manager.GetSelectedMainModules().Any())
            {
                return;
            }

            ShowMenuBar = true;
            SelectedSlot = MainModule;
            EditSelectedSlotCommand.RaiseCanExecuteChanged();
        }

        private bool IsMainModuleSlotSelected()
        {
            return SelectedSlot == MainModule;
        }

        private void OnChanged(object? sender, EventArgs e)
        {
            Update();
        }

        /// <summary>
        /// The message type follows the current state, portal or project; both ask for the same
        /// overview target.
        /// </summary>
        private void OnGoToOverviewCommandExecute(object unused)
        {
            IStateMachineClientApplication stateMachine
            = ServiceLocation.ServiceLocator.Current.GetInstance<IStateMachineClientApplication>();
            if (stateMachine.GetCurrentState() is ModuleInPortalSelectedState)
            {
                stateMachine.Process(new PortalModuleSelectedTechMessage(this, "DalrilinOverview"));
            }
            else
            {
                stateMachine.Process(new ProjectModuleSelectedTechMessage(this, "DalrilinOverview"));
            }
        }

        /// <summary>
        /// For a selected device whose type is a soft starter, an info popup is shown first. If the
        /// main module still has no article number, the main-module chooser opens after it.
        /// </summary>
        private void OnNewDeviceCreated(Cyravex.Base.Prism.SelectionTool.Messages.SelectMainModuleMessage obj)
        {
            if (_userSelectionService.GetSelectedBusinessObject() is Device selectedDevice
            && DeviceTypes.Dalrilin.SoftStarters.Contains(selectedDevice.DeviceTypeId))
            {
                ShowPopup();
            }

            if (!MainModule.HasMlfb)
            {
                ChooseMainModule(null);
            }
        }

        public override void Refresh()
        {
            base.Refresh();
            // Removing the handler before adding it keeps a single subscription when Refresh runs
            // more than once.
            _manager.Changed -= OnChanged;
            _manager.Changed += OnChanged;
            // Update must come first, because HighlightMainModuleSlot selects the MainModule that
            // Update builds.
            Update();
            _messenger.Subscribe<Cyravex.Base.Prism.SelectionTool.Messages.SelectMainModuleMessage>(OnNewDeviceCreated);
            HighlightMainModuleSlot();
        }

        public override void Reset()
        {
            _messenger.Unsubscribe<Cyravex.Base.Prism.SelectionTool.Messages.SelectMainModuleMessage>(OnNewDeviceCreated);
            _manager.Changed -= OnChanged;
            base.Reset();
        }

        private void SelectSlot(SlotViewModel slot)
        {
            SelectedSlot = slot;

            // A slot holding an article is selected and gets the menu bar. An empty slot goes
            // straight to editing with the current selection.
            if (slot.HasMlfb)
            {
                ShowMenuBar = true;
                EditSelectedSlotCommand.RaiseCanExecuteChanged();
            }
            else
            {
                EditSelectedSlot(null);
            }
        }

        private void ShowInfo(object unused)
        {
            string mlfb = SelectedSlot.Mlfb;
            InformationHelper.ShowArticlePopup(mlfb, _dialogService, _popupService);
        }

        private void ShowPopup()
        {
            // The text provider is resolved from the service locator here, and the two texts are
            // looked up by key.
            ITextProvider<string> textProvider = ServiceLocation.ServiceLocator.Current.GetInstance<ITextProvider<string>>();
            string title = textProvider.GetText("Dalrilin.SoftStarters.Popup.Title");
            string message = textProvider.GetText("Dalrilin.SoftStarters.Popup.Message");

            _popupService.ShowMessage(title, message, PopupButtons.OkOnly);
        }

        private void Update()
        {
            bool useSelectableSlots = _manager.UseSelectableSlots;

            // Only the first selected main module is used; it may be null when none is selected.
            string? mainModule = _manager.GetSelectedMainModules().FirstOrDefault();
            SlotInformation mainModuleSlot = _manager.GetSlotInformation(mainModule, "Main");
            // The main-module slot is always enabled, whatever the manager reports.
            mainModuleSlot.Enabled = true;

            MainModule = new SlotViewModel(mainModuleSlot, mainModule, ChooseMainModuleCommand, SelectSlotCommand);

            AccessoryGroups.Clear();

            List<AccessoryGroupViewModel> accessoryGroups = _manager.GetAvailableAccessoryGroups()
            .Select(a => new AccessoryGroupViewModel(_popupService, _productService, _locale, _manager, a, _userSelectionService, _textProvider, _dialogService, _commercialService,_technicalCompareService))
            .ToList();

            foreach (AccessoryGroupViewModel item in accessoryGroups)
            {
                item.IsSelectable = useSelectableSlots;
                AccessoryGroups.Add(item);
            }

            // The manager's group is restored only when slots are selectable and nothing is
            // selected locally. Writing the field directly skips the setter, so the manager is not
            // called back; UpdateSlotVisibility still runs at the end.
            if (useSelectableSlots && SelectedAccessoryGroup is null)
            {
                AccessoryGroupViewModel? currentAccessoryGroup = AccessoryGroups.FirstOrDefault(a => a.Id == _manager.GetSelectedAccessoryGroup());
                if (currentAccessoryGroup is not null)
                {
                    _selectedAccessoryGroup = currentAccessoryGroup;
                    OnPropertyChanged(nameof(SelectedAccessoryGroup));
                }
            }

            LooseAccessories.Clear();
            foreach (string looseAccessory in _manager.GetSelectedLooseAccessories())
            {
                LooseAccessories.Add(looseAccessory);
            }

            UpdateSlotVisibility();
        }

        private void UpdateSlotVisibility()
        {
            Slots.Clear();
            Slots.Add(MainModule);
            List<SlotInformation> selectableSlots = GetAccessorySlotsToShow().ToList();
            foreach (SlotInformation slot in selectableSlots)
            {
                // The slot shows the article number of its first accessory, or an empty string
                // when it has none.
                string mlfb = _manager.GetAccessoriesInSlot(slot.Name).FirstOrDefault()?.Mlfb ?? string.Empty;
                // Each slot gets its own command that captures its SlotInformation, so clicking it
                // edits that slot.
                SynchronousDelegateCommand<object> editSelectedSlot = new(_ => EditSelectedSlot(slot));
                SlotViewModel slotViewModel = new(slot, mlfb, editSelectedSlot, SelectSlotCommand);
                Slots.Add(slotViewModel);
            }

            // The old slot view models are gone, so the menu bar and the selection are reset and
            // the edit command is re-evaluated.
            ShowMenuBar = false;
            SelectedSlot = null;
            EditSelectedSlotCommand.RaiseCanExecuteChanged();
        }
    }
}
