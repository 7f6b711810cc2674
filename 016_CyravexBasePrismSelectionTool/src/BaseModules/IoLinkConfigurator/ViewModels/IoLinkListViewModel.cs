/*
 * Manages the item view models of one IO-Link list port, where the first item is the master slot
 * and further items are extra slots its article provides. Every item's Choose, ItemChanged and
 * ItemRemoved events are subscribed here and re-raised as ItemSelected, ItemChanged and
 * ItemRemoved. Whenever an item changes, UpdateAdditionalPorts adds or removes the extra slots to
 * match the first item's article before ItemChanged is passed on.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.IoLinkConfigurator.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoLink;
using Cyravex.Collections;
using Cyravex.Shared.Units;
using Cyravex.Windows.Prism;
using System.Collections.ObjectModel;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.IoLinkConfigurator.ViewModels;

public class IoLinkListViewModel : ViewModelBase
{
    #region Events

    /// <summary>
    /// should be raised if any item changes
    /// </summary>
    public event Action? ItemChanged;

    public event Action? ItemRemoved;

    public event Action<IoLinkItemViewModel>? ItemSelected;

    #endregion Events

    #region Fields

    private readonly IProductService _productService;
    private bool _hasAdditionalPorts;
    private ObservableCollection<IoLinkItemViewModel>? _ioLinkDevices;

    #endregion Fields

    #region Constructors

    public IoLinkListViewModel(IProductService productService)
    {
        _productService = productService;
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// returns the article number of the first slave device
    /// </summary>
    public string FirstItemMlfb => IoLinkDevices?.FirstOrDefault() is { } firstItem ? firstItem.ChosenItem! : string.Empty;

    /// <summary>
    /// Requires IoLinkDevices to be set; more than one item alone counts as having additional
    /// ports.
    /// </summary>
    public bool HasAdditionalPorts => _hasAdditionalPorts || IoLinkDevices!.Count > 1;

    public ObservableCollection<IoLinkItemViewModel>? IoLinkDevices
    {
        get => _ioLinkDevices;
        set
        {
            if (Equals(value, _ioLinkDevices)) return;
            _ioLinkDevices = value;
            RaisePropertyChanged(nameof(IoLinkDevices));
        }
    }

    #endregion Properties

    #region Methods

    private void AddAdditionalItems(int additionalPortCount, IoLinkPortInfos ports)
    {
        for (var i = 1; i <= additionalPortCount; i++)
        {
            // Extra items share the rack and list port and get item ports from 2 upward, so three
            // additional ports yield 2, 3 and 4.
            var additionalPort = new IoLinkPortInfos(ports.DeviceInRackPort, ports.IoLinkListPort, i + 1);

            var ioLinkItemViewModel = new IoLinkItemViewModel(_productService, additionalPort);
            ioLinkItemViewModel.Choose += OnItemChoose;
            ioLinkItemViewModel.ItemChanged += OnItemChanged;
            ioLinkItemViewModel.ItemRemoved += OnItemRemoved;
            IoLinkDevices!.Add(ioLinkItemViewModel);
        }
    }

    public void AddIoLinkItemDevices(IoLinkPortInfos ports, Module? module = null)
    {
        // When a module is given, ChosenItem is set in the initializer before the handlers below
        // are attached, so that change does not trigger UpdateAdditionalPorts or ItemChanged on
        // this list.
        var ioLinkItemViewModel = module == null ? new IoLinkItemViewModel(_productService, ports) : new IoLinkItemViewModel(_productService, ports)
        {
            ChosenItem = module.Mlfb,
            ChosenModule = module
        };
        ioLinkItemViewModel.Choose += OnItemChoose;
        ioLinkItemViewModel.ItemChanged += OnItemChanged;
        ioLinkItemViewModel.ItemRemoved += OnItemRemoved;

        // The collection is created on the first add, which raises PropertyChanged for
        // IoLinkDevices.
        if (IoLinkDevices == null)
            IoLinkDevices = new ObservableCollection<IoLinkItemViewModel> { ioLinkItemViewModel };
        else
            IoLinkDevices.Add(ioLinkItemViewModel);
    }

    public override void Dispose()
    {
        // Unsubscribes all three handlers from every item before disposing it; IoLinkDevices must
        // be set when this runs.
        IoLinkDevices!.ForEach(item => item.Choose -= OnItemChoose);
        IoLinkDevices!.ForEach(item => item.ItemChanged -= OnItemChanged);
        IoLinkDevices!.ForEach(item => item.ItemRemoved -= OnItemRemoved);
        IoLinkDevices!.ForEach(item => item.Dispose());
        IoLinkDevices = null;

        base.Dispose();
    }

    private void OnItemChanged()
    {
        UpdateAdditionalPorts();
        ItemChanged?.Invoke();
    }

    private void OnItemChoose(IoLinkItemViewModel selectedItem) => OnItemSelected(selectedItem);

    protected virtual void OnItemRemoved() => ItemRemoved?.Invoke();
    private void OnItemSelected(IoLinkItemViewModel selectedItem) => ItemSelected?.Invoke(selectedItem);

    private void RemoveAdditionalItems()
    {
        // Keeps only the first item; the ToList snapshot lets the collection be modified while
        // looping.
        foreach (var ioLinkItemViewModel in IoLinkDevices!.Skip(1).ToList())
            IoLinkDevices.Remove(ioLinkItemViewModel);
    }

    /// <summary>
    /// sets the maximum of allowed address space
    /// </summary>
    /// <param name="value"></param>
    public void SetAvailableAddressSpace(ValueWithUnit value)
    {
        // Only items present now are updated; items added later start at zero bits until this is
        // called again.
        foreach (var ioLinkItemViewModel in IoLinkDevices!)
            ioLinkItemViewModel.SetAvailableAddressSpace(value);
    }

    private void UpdateAdditionalPorts()
    {
        var firstIoLinkItem = IoLinkDevices!.FirstOrDefault();
        if (string.IsNullOrEmpty(firstIoLinkItem?.ChosenItem))
        {
            if (IoLinkDevices!.Count > 1) RemoveAdditionalItems();
            _hasAdditionalPorts = false;
            return;
        }

        // One slot belongs to the first item itself, so when the helper reports 4 slots, 3 extra
        // slots are added.
        var possibleSlaveNumber = IoLinkBusinessHelper.GetPossibleSlotCount(firstIoLinkItem.ChosenItem, _productService) - 1;
        if (possibleSlaveNumber == 0)
        {
            if (IoLinkDevices!.Count > 1) RemoveAdditionalItems();
            _hasAdditionalPorts = false;
            return;
        }

        // Existing extra items are kept as they are, even if the new article offers a different
        // count.
        if (IoLinkDevices!.Count > 1)
        {
            _hasAdditionalPorts = true;
            return;
        }

        AddAdditionalItems(possibleSlaveNumber, firstIoLinkItem.PortInfos);
        _hasAdditionalPorts = true;
    }

    #endregion Methods
}
