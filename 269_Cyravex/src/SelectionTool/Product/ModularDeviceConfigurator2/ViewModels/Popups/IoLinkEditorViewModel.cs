/*
 * A popup view model for choosing which IO-Link devices sit on each port of an IO-Link master
 * article found in a slot. Refresh locates the master and builds one list view model per port. It
 * fills each list with empty items, or with the modules of devices already connected to the
 * master. Selecting an item opens a chooser popup whose catalog filter depends on what the other
 * ports already use, and closing it writes the choice back. Apply, the close path and Dispose each
 * compute an add/remove delta against the originally loaded device ports and run an update command
 * when that delta is non-empty.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.IoLinkConfigurator.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.IoLinkConfigurator.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.IoLinkConfigurator.ViewModels;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Specific.IoLink;
using Cyravex.Collections;
using Cyravex.Logging;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Shared.Units;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.Windows.Prism;
using DelegateCommand = Microsoft.Practices.Prism.Commands.DelegateCommand;
using PopupCloseStates = Cyravex.Windows.Prism.Popup.PopupCloseStates;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups;

public class IoLinkEditorViewModel : BasePopupViewModel
{
    #region Fields

    private readonly IDialogService _dialogService;
    private const string SaveChangesMessage = "MDC.Popup.IoLinkEditor.SaveChanges.Message";
    private const string SaveChangesTitle = "MDC.Popup.IoLinkEditor.SaveChanges.Title";

    /// <summary>
    /// Baseline of (device, port) pairs read from the master's existing connections; it stays empty
    /// when Refresh finds none. Every delta is computed against it.
    /// </summary>
    private IEnumerable<Tuple<Device, int>> _devicesPorts = new List<Tuple<Device, int>>();
    private Project _currentProject;
    private ObservableCollection<IoLinkListViewModel> _ioLinkListDevices;
    /// <summary>
    /// Position of the master in its rack; passed as the first value of every IoLinkPortInfos built
    /// here.
    /// </summary>
    private int _mainPort;
    private Article _masterArticle;
    private Cyravex.Windows.Prism.Popup.BasePopupViewModel _popupArea;
    /// <summary>
    /// Item whose chooser popup is open; OnPopupClosed writes the chosen article into it.
    /// </summary>
    private IoLinkItemViewModel _selectedItem;

    #endregion

    #region Constructors

    public IoLinkEditorViewModel(ConfiguratorCore core, IDialogService dialogService)
        : base(core, PopupTypes.IoLinkEditor)
    {
        _dialogService = dialogService;
        // Marks a regular close so Dispose does not apply pending changes on its own afterwards.
        PopupClosed += OnSelfClosed;
    }

    #endregion

    #region Properties

    public DelegateCommand AbortCommand { get; set; }
    public DelegateCommand ApplyChangesCommand { get; set; }
    public bool ClosedNormally { get; private set; }

    public ObservableCollection<IoLinkListViewModel> IoLinkListDevices
    {
        get => _ioLinkListDevices;
        set
        {
            if (Equals(value, _ioLinkListDevices))
            {
                return;
            }

            _ioLinkListDevices = value;
            OnPropertyChanged();
        }
    }

    public Cyravex.Windows.Prism.Popup.BasePopupViewModel PopupArea
    {
        get => _popupArea;
        set
        {
            if (Equals(value, _popupArea))
            {
                return;
            }

            _popupArea = value;
            OnPropertyChanged();
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Gives every port list one empty item with list port index + 1 (1-based) and item port 1,
    /// then recomputes the address space.
    /// </summary>
    private void AddBasicIoDeviceItemsInList()
    {
        for (var index = 0; index < IoLinkListDevices.Count; index++)
        {
            var portInfos = new IoLinkPortInfos(_mainPort, index + 1, 1);
            IoLinkListDevices[index].AddIoLinkItemDevices(portInfos);
        }

        UpdateAddressSpace();
    }

    /// <summary>
    /// For each port, GetDevicePort finds the device connected at that index. With no device, the
    /// port gets one empty item. Otherwise it gets one item per slot of the device, with a 1-based
    /// item port. Example: a device on index 2 whose slots hold [A, null, B] yields items (main, 3,
    /// 1) with A, (main, 3, 2) empty and (main, 3, 3) with B.
    /// </summary>
    private void AddIoLinkDevices()
    {
        for (var index = 0; index < IoLinkListDevices.Count; index++)
        {
            var devicePort = IoLinkBusinessHelper.GetDevicePort(index, _devicesPorts);
            var ioLinkList = IoLinkListDevices[index];

            if (devicePort == null)
            {
                var portInfos = new IoLinkPortInfos(_mainPort, index + 1, 1);
                ioLinkList.AddIoLinkItemDevices(portInfos);
            }
            else
            {
                var modulesInSlots = IoLinkBusinessHelper.GetModulesInSlots(devicePort.Item1, ServiceHelper.SolutionGraph);
                for (int i = 1; i <= modulesInSlots.Count; i++)
                {
                    var module = modulesInSlots[i - 1];

                    var portInfos = new IoLinkPortInfos(_mainPort, index + 1, i);
                    if (module == null)
                    {
                        ioLinkList.AddIoLinkItemDevices(portInfos);
                    }
                    else
                    {
                        ioLinkList.AddIoLinkItemDevices(portInfos, module);
                    }
                }
            }
        }

        UpdateAddressSpace();
    }

    private void AddIoLinkListItems()
    {
        // The number of port lists comes from the master's Mlfb, so each list index matches a
        // master port.
        int portCount = IoLinkBusinessHelper.GetPortCount(ServiceHelper.ProductService, _masterArticle.Mlfb);

        IoLinkListDevices = new ObservableCollection<IoLinkListViewModel>();
        for (var i = 1; i <= portCount; i++)
        {
            IoLinkListDevices.Add(new IoLinkListViewModel(ServiceHelper.ProductService));
        }

        // These subscriptions are removed again in Dispose.
        IoLinkListDevices.ForEach(item => item.ItemSelected += OnItemSelected);
        IoLinkListDevices.ForEach(item => item.ItemRemoved += OnItemRemoved);
    }

    private static bool AreIoLinkItemsChanged(IEnumerable<IoLinkDevice> newIoLinkDevices,
        IEnumerable<Article> ioDevicesToRemove) =>
        newIoLinkDevices.Any() || ioDevicesToRemove.Any();

    /// <summary>
    /// When no closing path has set ClosedNormally and a delta exists, pending changes are applied
    /// before teardown. If Refresh never built the lists, the method returns right after that step.
    /// </summary>
    public override void Dispose()
    {
        if (!ClosedNormally && CanExecuteApplyChanges())
        {
            OnApplyChangesCommandExecute();
        }

        if (IoLinkListDevices == null)
        {
            return;
        }


        IoLinkListDevices.ForEach(item => item.ItemSelected -= OnItemSelected);
        IoLinkListDevices.ForEach(item => item.ItemRemoved -= OnItemRemoved);
        IoLinkListDevices.ForEach(item => item.Dispose());
        IoLinkListDevices = null;

        base.Dispose();
    }

    /// <summary>
    /// True when any item after the first in the given port list already has a chosen article.
    /// </summary>
    private static bool FollowingIoLinkListDevicesAreNotSet(IoLinkListViewModel ioLinkListDevice)
        => ioLinkListDevice.IoLinkDevices.Skip(1).Any(ioLinkDevice => !string.IsNullOrEmpty(ioLinkDevice.ChosenItem));

    private ValueWithUnit GetAvailableAddressSpace()
    {
        // Chosen Mlfbs across all ports; the helper derives the remaining address space of the
        // master from them.
        var mlfbs = IoLinkListDevices.SelectMany(i => i.IoLinkDevices)
            .Where(d => d.ChosenItem != null).Select(d => d.ChosenItem);

        return IoLinkBusinessHelper.GetAvailableAddressSpace(ServiceHelper.ProductService, _masterArticle, mlfbs);
    }

    private IoLinkDeviceCatalogFilter GetCatalogFilter(IoLinkPortInfos ioLinkPortInfos)
    {
        // Only articles chosen on other ports go into the filter; items of the same list port are
        // excluded.
        var mlfbs = IoLinkListDevices.SelectMany(i => i.IoLinkDevices)
            .Where(d => d.PortInfos.IoLinkListPort != ioLinkPortInfos.IoLinkListPort && d.ChosenItem != null)
            .Select(d => d.ChosenItem);

        if (IoLinkListDevices.Count <= 0)
        {
            return new IoLinkDeviceCatalogFilter(ServiceHelper.ProductService, _masterArticle, mlfbs);
        }

        // Without a valid 1-based list port, or without lists at all, an unrestricted filter is
        // returned.
        if (ioLinkPortInfos.IoLinkListPort < 1)
        {
            return new IoLinkDeviceCatalogFilter(ServiceHelper.ProductService, _masterArticle, mlfbs);
        }

        // List ports are 1-based, so port 3 maps to index 2.
        IoLinkListViewModel ioLinkListItem = IoLinkListDevices[ioLinkPortInfos.IoLinkListPort - 1];

        // The first item of a port stays unrestricted while later items of that port already hold
        // choices.
        if (IsIoLinkItemFirst(ioLinkPortInfos) && FollowingIoLinkListDevicesAreNotSet(ioLinkListItem))
        {
            return new IoLinkDeviceCatalogFilter(ServiceHelper.ProductService, _masterArticle, mlfbs);
        }

        if (ioLinkListItem.HasAdditionalPorts == false)
        {
            return new IoLinkDeviceCatalogFilter(ServiceHelper.ProductService, _masterArticle, mlfbs);
        }

        // Otherwise, when the port list has additional ports, the filter is also bound to the
        // list's first item Mlfb.
        return new IoLinkDeviceCatalogFilter(ServiceHelper.ProductService, _masterArticle, mlfbs,
            ioLinkListItem.FirstItemMlfb);
    }

    private static bool IsIoLinkItemFirst(IoLinkPortInfos ioLinkPortInfos) => ioLinkPortInfos.IoLinkItemPort == 1;

    /// <summary>
    /// Closes with a null argument, which OnClosePopupCommandExecute treats as quitting, so the
    /// user is still asked about pending changes.
    /// </summary>
    private async void OnAbortCommandExecute()
    {
        try
        {
            ClosedNormally = true;
            if (ClosePopupCommand != null)
            {
                await ClosePopupCommand.Execute(null);
            }
        }
        catch (Exception e)
        {
            GLog.Error(e);
        }
    }

    /// <summary>
    /// Rebuilds the delta on every call, so the Apply button is enabled only while something would
    /// be added or removed.
    /// </summary>
    private bool CanExecuteApplyChanges()
    {
        var ioDeviceChangeDelta =
            IoLinkCalculator.GetAddRemoveIoDevices(IoLinkCalculator.ConvertTo(IoLinkListDevices), _devicesPorts,
                ServiceHelper.SolutionGraph);

        return AreIoLinkItemsChanged(ioDeviceChangeDelta.DevicesToAdd, ioDeviceChangeDelta.ArticlesToRemove);
    }

    private async void OnApplyChangesCommandExecute()
    {
        try
        {
            // Set before saving so Dispose does not apply the same delta a second time.
            ClosedNormally = true;

            var ioDeviceChangeDelta =
                IoLinkCalculator.GetAddRemoveIoDevices(IoLinkCalculator.ConvertTo(IoLinkListDevices), _devicesPorts,
                    ServiceHelper.SolutionGraph);

            SaveIoLinkDevicesChanges(ioDeviceChangeDelta.DevicesToAdd, ioDeviceChangeDelta.ArticlesToRemove);

            if (ClosePopupCommand != null)
            {
                // Passing false makes OnClosePopupCommandExecute skip the save prompt, because the
                // changes were just saved.
                await ClosePopupCommand.Execute(false);
            }
        }
        catch (Exception e)
        {
            GLog.Error(e);
        }
    }

    internal override void OnClosePopupCommandExecute(object obj)
    {
        var delta = IoLinkCalculator.GetAddRemoveIoDevices(IoLinkCalculator.ConvertTo(IoLinkListDevices),
            _devicesPorts, ServiceHelper.SolutionGraph);
        var anyItemChanged = AreIoLinkItemsChanged(delta.DevicesToAdd, delta.ArticlesToRemove);

        // Anything other than a bool counts as quitting. Example: Execute(false) gives shouldQuit
        // false and no prompt, while Execute(null) or Execute(true) prompts if changes exist.
        var shouldQuit = !(obj is bool boolVal) || boolVal;

        if (shouldQuit && anyItemChanged)
        {
            var saveChangesMessage = ServiceHelper.LocaleText.GetText(SaveChangesMessage);
            var saveChangesTitle = ServiceHelper.LocaleText.GetText(SaveChangesTitle);
            // Yes saves the delta; No discards it. Both answers then close through the base
            // implementation.
            if (_dialogService.ShowMessageBox(this, saveChangesMessage, saveChangesTitle, MessageBoxButton.YesNo,
                    MessageBoxImage.Question)
                is MessageBoxResult.Yes)
            {
                SaveIoLinkDevicesChanges(delta.DevicesToAdd, delta.ArticlesToRemove);
            }
        }

        base.OnClosePopupCommandExecute(obj);
    }

    private void OnItemRemoved()
    {
        // Removing an item changes the delta, so the Apply command must re-evaluate its enabled
        // state.
        ApplyChangesCommand?.RaiseCanExecuteChanged();

        UpdateAddressSpace();
    }

    private void OnItemSelected(IoLinkItemViewModel selectedItem)
    {
        // The filter is computed for the clicked item's port before the chooser is created, and an
        // existing choice is preselected.
        IoLinkDeviceCatalogFilter catalogFilter = this.GetCatalogFilter(selectedItem.PortInfos);
        var popup = new IoLinkChooserPopupViewModel(ServiceHelper.ProductService, ServiceHelper.CultureService,
            ServiceHelper.AccessoryTypeService, ServiceHelper.ConfigurationWizardService,
            ServiceHelper.MlfbSearchService, catalogFilter);
        if (!string.IsNullOrEmpty(selectedItem.ChosenItem))
        {
            popup.Content.SelectMainArticle(selectedItem.ChosenItem);
        }

        _selectedItem = selectedItem;
        PopupArea = popup;
        // The subscription is removed when the chooser closes.
        PopupArea.PopupClosed += OnPopupClosed;
    }

    private void OnPopupClosed(PopupCloseStates popupCloseState, object arg2)
    {
        // Only an Ok close with a non-null main article updates the item. The address space is
        // recomputed in every case.
        if (popupCloseState is PopupCloseStates.Ok)
        {
            var result = PopupArea as IoLinkChooserPopupViewModel;

            var mlfb = result?.Result.MainArticleMlfb;
            if (mlfb != null)
            {
                _selectedItem.ChosenItem = mlfb;
                _selectedItem.Accessories = result.Result.AccessoryMlfbs;
                ApplyChangesCommand?.RaiseCanExecuteChanged();
            }
        }

        UpdateAddressSpace();

        if (PopupArea == null)
        {
            return;
        }

        // Detaching before clearing PopupArea keeps the handler from staying attached to a
        // discarded chooser.
        PopupArea.PopupClosed -= OnPopupClosed;
        PopupArea = null;
    }

    private void OnSelfClosed(PopupTypes arg1, object arg2)
    {
        ClosedNormally = true;
    }

    public override void Refresh(object additionalInfos)
    {
        base.Refresh(additionalInfos);
        // Only a Slot argument starts loading. Each following lookup that fails returns early and
        // leaves the port lists as they were.
        if (null == additionalInfos as Slot)
        {
            return;
        }

        _currentProject = ServiceHelper.SolutionGraph.GetProject(additionalInfos as Slot);
        _masterArticle =
            (additionalInfos as Slot)
            .GetArticlesAll(ServiceHelper.SolutionGraph,
                article => ServiceHelper.GroupService.IsMemberOfGroup(article.Mlfb, "IoLinkMaster"))
            .FirstOrDefault();

        if (null == _masterArticle)
        {
            return;
        }

        Rack rack = (additionalInfos as Slot).GetRack(ServiceHelper.SolutionGraph);

        if (rack == null)
        {
            return;
        }

        _mainPort = IoLinkBusinessHelper.GetCurrentMasterPositionInRack(rack, _masterArticle,
            ServiceHelper.SolutionGraph,
            ServiceHelper.ProductService);

        AddIoLinkListItems();

        // With no IoLink network or no IoLinkDevice connections, every port just gets an empty
        // item.
        var ioLinkNetwork = _masterArticle.GetNetworks(ServiceHelper.SolutionGraph)
            .FirstOrDefault(network => network.NetworkType == "IoLink");

        if (null == ioLinkNetwork)
        {
            AddBasicIoDeviceItemsInList();
            return;
        }

        var masterConnections = ConnectionHelper
            .GetConnections(ServiceHelper.SolutionGraph, _masterArticle, false,
                connection => connection.ConnectionType == "IoLinkDevice").ToList();

        if (!masterConnections.Any())
        {
            AddBasicIoDeviceItemsInList();
            return;
        }

        // Each connection becomes a (device, port) pair. The pairs become the baseline for all
        // later deltas.
        IEnumerable<Tuple<Device, int>> devicesPorts =
            masterConnections.Select(IoLinkBusinessHelper.CreateDevicePort);
        _devicesPorts = devicesPorts;
        if (_devicesPorts.Any())
        {
            AddIoLinkDevices();
        }
    }

    internal override void RegistCommands()
    {
        base.RegistCommands();
        // Apply's enabled state is driven by CanExecuteApplyChanges.
        ApplyChangesCommand = new DelegateCommand(OnApplyChangesCommandExecute, CanExecuteApplyChanges);
        AbortCommand = new DelegateCommand(OnAbortCommandExecute);
    }

    private void SaveIoLinkDevicesChanges(IEnumerable<IoLinkDevice> newIoLinkDevices,
        IEnumerable<Article> ioDevicesToRemove)
    {
        // Set so Dispose does not repeat the save.
        ClosedNormally = true;
        var command = new UpdateIoLinkDevicesCommand
        {
            TargetProject = _currentProject,
            MasterArticle = _masterArticle,
            IoDevicesToAdd = newIoLinkDevices,
            IoDevicesToRemove = ioDevicesToRemove
        };
        // The update runs right away against the project and master captured in Refresh.
        command.Execute(null);
    }

    /// <summary>
    /// Commands are set to null here, which is why the handlers raise CanExecuteChanged through ?.
    /// </summary>
    internal override void UnregistCommands()
    {
        base.UnregistCommands();
        AbortCommand = null;
        ApplyChangesCommand = null;
    }

    /// <summary>
    /// Every port list receives the same value, computed from all chosen articles. It is called
    /// after each load, selection and removal.
    /// </summary>
    private void UpdateAddressSpace()
    {
        var addressSpace = GetAvailableAddressSpace();
        IoLinkListDevices.ForEach(item => item.SetAvailableAddressSpace(addressSpace));
    }

    #endregion
}
