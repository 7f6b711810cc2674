/*
 * Drives the accessory selection popup of the configurator. Refresh takes the catalog items handed
 * to the popup and builds an accessory selection for the first item, the current device and the
 * first selected slot, then wires it to a view model factory and restores earlier choices.
 * Applying sends the choice to the accessory type service and flags the change on the core. When
 * the selection modifies an already plugged module, it also replaces that module's accessories,
 * then closes the popup with the accessory type as result. Apply relies on a selection produced by
 * an earlier Refresh.
 */
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection;
using Cyravex.Base.SelectionEngine.Wpf.Services;
using Cyravex.Base.SelectionEngine.Wpf.ViewModel;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;
using BasePopupViewModel = Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups.BasePopupViewModel;

namespace Cyravex.Talnedor.Product.ModularDeviceConfigurator2.ViewModels.Popups;

internal class AccessorySelectionViewModel : BasePopupViewModel
{
    private readonly Cyravex.Base.SelectionEngine.ITstServiceWrapper _tstServiceWrapper;

    private readonly IAccessoryTypeService _accessoryTypeService;

    private readonly AccessorySelectionFactory _accessorySelectionFactory;

    private readonly IDialogService _dialogService;

    private readonly IPopupService _popupService;

    private IAccessorySelection _accessorySelection;

    public IAccessorySelection AccessorySelection
    {
        get => _accessorySelection;
        private set
        {
            _accessorySelection = value;
            OnPropertyChanged(nameof(AccessorySelection));
        }
    }

    public DelegateCommand ApplySelectionCommand { get; }

    public AccessorySelectionViewModel(ConfiguratorCore core, Cyravex.Base.SelectionEngine.ITstServiceWrapper tstServiceWrapper,
        IDialogService dialogService, IPopupService popupService) : base(core, PopupTypes.AccessoriesChooser)
    {
        _tstServiceWrapper = tstServiceWrapper;
        _dialogService = dialogService;
        _popupService = popupService;
        _accessoryTypeService = tstServiceWrapper.AccessoryTypeService;
        _accessorySelectionFactory = new AccessorySelectionFactory(tstServiceWrapper);

        ApplySelectionCommand = new DelegateCommand(ApplyAccessorySelection);
    }

    private void ApplyAccessorySelection()
    {
        SendSelectedAccessoriesToMdc(AccessorySelection);

        // Only selections that modify an already plugged module trigger a replacement; otherwise
        // sending the choice and closing is all that happens.
        if (AccessorySelection.IsModifyingPluggedModule)
        {
            ReplaceAccessoriesForAlreadyPluggedModule(AccessorySelection);
        }

        // The accessory type is passed as the close result, and Wait blocks until the close task
        // finishes. With no close command set, nothing is executed.
        ClosePopupCommand?.Execute(AccessorySelection.AccessoryType).Wait();
    }

    public override void Refresh(object additionalInfos)
    {
        base.Refresh(additionalInfos);

        // Anything other than a non-empty list of CatalogItem sets CloseAgain and returns, leaving
        // the current AccessorySelection untouched.
        if (additionalInfos is not System.Collections.Generic.IList<Cyravex.Business.SelectionTool.Model.CatalogItem> catalogItems ||
            !catalogItems.Any())
        {
            CloseAgain = true;

            return;
        }

        var catalogItem = catalogItems.First();
        // With no selected slot, the factory receives null.
        var slot = Core.SelectedSlots.FirstOrDefault();

        AccessorySelection = _accessorySelectionFactory.ProduceAccessorySelection(catalogItem.Mlfb, Core.CurrentDevice, slot);

        var desktopSpecificServiceWrapper =
            new DesktopSpecificServiceWrapper(_popupService, _dialogService, _tstServiceWrapper);
        // The selection is produced first because the view model factory is constructed with it,
        // and Init then hands that factory back to the selection.
        var viewModelFactory = new TstViewModelFactory(_tstServiceWrapper, desktopSpecificServiceWrapper, AccessorySelection);

        AccessorySelection.Init(viewModelFactory);
        AccessorySelection.RestorePreviousSelection();
    }

    private void SendSelectedAccessoriesToMdc(IAccessorySelection accessorySelection)
    {
        accessorySelection.SendAccessoryChoiceToAccessoryTypeService();

        // Marks the change as user-made on the shared core before the accessory type service
        // raises its update for this accessory type and the current device type.
        Core.AccessoryChangedByUser = true;

        _accessoryTypeService.RaiseAccessoriesSelectionUpdated(accessorySelection.AccessoryType,
            Core.CurrentDevice.DeviceTypeId);
    }

    private void ReplaceAccessoriesForAlreadyPluggedModule(IAccessorySelection accessorySelection)
    {
        var replaceAccessoriesCommand = accessorySelection.ReplaceAccessoriesForPluggedModuleCommand(Core.CurrentDevice);

        // A null command means there is nothing to replace, and CanSelectNextSlot is then left
        // unchanged.
        if (replaceAccessoriesCommand == null)
            return;

        // Slot advancing is switched off before the replacement command runs.
        Core.CanSelectNextSlot = false;

        replaceAccessoriesCommand.Execute(null);
    }
}
