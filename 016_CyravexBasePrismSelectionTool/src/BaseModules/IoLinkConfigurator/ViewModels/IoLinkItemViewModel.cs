/*
 * Represents one IO-Link slot in the configurator, holding the chosen article number and its
 * module, a schematic image for it, and three commands. Picking an article does not happen here:
 * both the create and change commands only raise Choose, so the owner can pick an article and
 * assign ChosenItem. Setting ChosenItem refreshes the image and command states and raises
 * ItemChanged, which the owning list uses to add or remove follow-up slots.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using System.Globalization;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.IoLinkConfigurator.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using Cyravex.Windows.Prism;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.IoLinkConfigurator.ViewModels;

public class IoLinkItemViewModel : ViewModelBase
{
    public event Action<IoLinkItemViewModel>? Choose;

    public event Action? ItemChanged;

    public event Action? ItemRemoved;

    private readonly IProductService _productService;

    private string? _chosenItem;
    private IGraphicPresenterArea? _slaveImage;
    /// <summary>
    /// Starts at zero bits, which keeps the create command disabled until SetAvailableAddressSpace
    /// supplies more.
    /// </summary>
    private ValueWithUnit _availableAddressSpace = 0.As(Unit.Bit);

    public IoLinkItemViewModel(IProductService productService, IoLinkPortInfos ioLinkPortInfos)
    {
        _productService = productService;

        PortInfos = ioLinkPortInfos;
        DisplayPort = PortInfos.ToString();

        ChangeSlaveCommand = new DelegateCommand(OnChangeSlaveCommandExecute, OnChangeSlaveCommandCanExecute);
        RemoveElementCommand = new DelegateCommand(OnRemoveElementCommandExecute, OnRemoveElementCommandCanExecute);
        CreateElementCommand = new DelegateCommand(OnCreateElementCommandExecute, OnCreateElementCommandCanExecute);
    }

    public IEnumerable<string>? Accessories { get; set; }

    public DelegateCommand ChangeSlaveCommand { get; }

    public string? ChosenItem
    {
        get => _chosenItem;
        set
        {
            // Assigning the same article again does nothing, so no image rebuild or ItemChanged
            // fires.
            if (Equals(value, _chosenItem)) return;
            _chosenItem = value;

            // The image and command states are updated before ItemChanged, so listeners already
            // see the new state.
            RefreshImage();
            RefreshCommands();
            OnItemChanged();
            RaisePropertyChanged(nameof(ChosenItem));
        }
    }

    public Module? ChosenModule { get; set; }

    public DelegateCommand CreateElementCommand { get; }

    public string DisplayPort { get; }
    public bool IsEvenColumn => PortInfos.IoLinkListPort % 2 == 0;

    /// <summary>
    /// True when no module is assigned; otherwise the module's parent device type is checked first,
    /// and only if that is not IoLink is the product service asked whether the article belongs to
    /// that type.
    /// </summary>
    public bool IsIoLinkDevice
        => ChosenModule == null ||
           ServiceLocator.Current.GetInstance<ISolutionGraph>().GetParent<Device>(ChosenModule).DeviceTypeId == "IoLink" ||
           _productService.IsMemberOfDeviceType(ChosenModule.Mlfb, "IoLink");

    public IoLinkPortInfos PortInfos { get; }

    public DelegateCommand RemoveElementCommand { get; }

    /// <summary>
    /// Example: item port 2 gives G2, so items with the same item port share the group name.
    /// </summary>
    public string SizeGroupName => "G" + PortInfos.IoLinkItemPort.ToString(CultureInfo.InvariantCulture);

    public IGraphicPresenterArea? SlaveImage
    {
        get => _slaveImage;
        set
        {
            _slaveImage = value;
            RaisePropertyChanged(nameof(SlaveImage));
        }
    }

    public override void Dispose()
    {
        SlaveImage?.Dispose();
        // Setting null also raises PropertyChanged for SlaveImage, so bindings drop the disposed
        // image.
        SlaveImage = null;

        base.Dispose();
    }

    private bool OnChangeSlaveCommandCanExecute() => !string.IsNullOrEmpty(ChosenItem);

    private void OnChangeSlaveCommandExecute() => OnChoose(this);

    protected virtual void OnChoose(IoLinkItemViewModel chosenItem) => Choose?.Invoke(chosenItem);

    /// <summary>
    /// Creating is offered only for an empty slot while more than zero bits of address space
    /// remain.
    /// </summary>
    private bool OnCreateElementCommandCanExecute()
        => string.IsNullOrEmpty(ChosenItem) && _availableAddressSpace > 0.As(Unit.Bit);

    private void OnCreateElementCommandExecute() => OnChoose(this);

    protected virtual void OnItemChanged() => ItemChanged?.Invoke();

    protected virtual void OnItemRemoved() => ItemRemoved?.Invoke();

    private bool OnRemoveElementCommandCanExecute() => !string.IsNullOrEmpty(ChosenItem);

    private void OnRemoveElementCommandExecute()
    {
        // Clearing ChosenItem goes through its setter, so ItemChanged is raised before
        // ItemRemoved.
        ChosenItem = null;
        ChosenModule = null;

        OnItemRemoved();
    }

    private void RefreshCommands()
    {
        RemoveElementCommand.RaiseCanExecuteChanged();
        ChangeSlaveCommand.RaiseCanExecuteChanged();
        CreateElementCommand.RaiseCanExecuteChanged();
    }

    private void RefreshImage()
    {
        var graphicMetaInfos = new GraphicMetaInfos(_productService, ImageTypes.Schematic);

        SlaveImage = GraphicPresenterFactory.GetGraphicPresenter(ChosenItem, graphicMetaInfos);
    }

    public void SetAvailableAddressSpace(ValueWithUnit value)
    {
        _availableAddressSpace = value;

        RefreshCommands();
    }
}
