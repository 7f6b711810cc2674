/*
 * Drives one antenna entry of the IWLAN configurator list: the antenna option, its image and the
 * create, edit and reset commands. Create and edit both open a smart-filter popup over the
 * "IwlanAntennas" catalog. Picking an antenna stores its article number. For non-male connectors
 * it then opens an accessory selection popup. Finally it recalculates accessories and writes them
 * into the composition inside one core transaction. Every option change rebuilds the image and
 * re-evaluates all three commands. Reset clears the composition in a transaction and refreshes.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.SmartFilters;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.IWlanConfigurator.Helper;
using Cyravex.Talnedor.Product.IWlanConfigurator.ViewModel.Popups;
using Cyravex.Talnedor.Product.IWlanConfigurator.View.Popups;
using Cyravex.Talnedor.Product.IWlanConfigurator.Model;
using Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.ViewModel;

public sealed class AntennaViewModel : IwlanListElementViewModelBase
{
    private readonly IProductService _productService;
    private readonly ServiceWrapper _serviceWrapper;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;

    private IGraphicPresenterArea? _articleImage;

    public AntennaViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel, 
        IProductService productService, ServiceWrapper serviceWrapper, 
        IStateMachineClientBusiness stateMachineClientBusiness) : 
        base(core, listElementModel)
    {
        _productService = productService;
        _serviceWrapper = serviceWrapper;
        // The global solution graph is kept for building the article image.
        _solutionGraph = serviceWrapper.GlobalSolutionGraph;
        
        // Can-execute depends on AntennaExists, which changes only through option changes;
        // OnOptionChanged re-queries all three commands.
        CreateAntennaCommand = new DelegateCommand(OnCreateAntennaCommandExecute, OnCreateAntennaCommandCanExecute);
        EditCommand = new DelegateCommand(OnEditCommandExecute, OnEditCommandCanExecute);
        ResetCommand = new DelegateCommand(OnResetCommandExecute, OnResetCommandCanExecute);

        _stateMachineClientBusiness = stateMachineClientBusiness;
    }

    /// <summary>
    /// True only when the underlying option object exists and holds a value.
    /// </summary>
    public bool AntennaExists => AntennaOption.Option != null && AntennaOption.HasValue;

    [UserSelectionTextOption("Antenna", OptionStringDisplayTypes.HistTableWithLabel)]
    public TextOptionViewModel AntennaOption { get; set; }

    public IGraphicPresenterArea? ArticleImage
    {
        get => _articleImage;
        set
        {
            // Same-instance assignments raise no notification.
            if (ReferenceEquals(_articleImage, value))
            {
                return;
            }
            _articleImage = value;
            RaisePropertyChanged(nameof(ArticleImage));
        }
    }

    public DelegateCommand CreateAntennaCommand { get; }
    public DelegateCommand EditCommand { get; }
    public DelegateCommand ResetCommand { get; }

    private void CreateImage()
    {
        // With no antenna, a null article number is passed to the image helper.
        string? antennaMlfb = AntennaOption.Option != null && AntennaOption.HasValue ? AntennaOption.SelectedValue : null;
        ArticleImage = IwlanCalculationHelper.CreateImage(_solutionGraph, _productService, antennaMlfb);
    }

    /// <summary>
    /// Create is enabled exactly when Edit and Reset are disabled, because the predicates are
    /// negations of each other.
    /// </summary>
    private bool OnCreateAntennaCommandCanExecute()
    {
        return !AntennaExists;
    }

    private void OnCreateAntennaCommandExecute()
    {
        OpenAntennaChooserPopup();
    }

    private bool OnEditCommandCanExecute()
    {
        return AntennaExists;
    }

    private void OnEditCommandExecute()
    {
        OpenAntennaChooserPopup();
    }
    
    /// <summary>
    /// The base handler runs first. The image is rebuilt next, then the commands and AntennaExists
    /// are re-queried, so bindings see the new state.
    /// </summary>
    protected override void OnOptionChanged(object? sender, PropertyChangedEventArgs e)
    {
        base.OnOptionChanged(sender, e);
        CreateImage();
        CreateAntennaCommand.RaiseCanExecuteChanged();
        EditCommand.RaiseCanExecuteChanged();
        ResetCommand.RaiseCanExecuteChanged();
        
        RaisePropertyChanged(nameof(AntennaExists));
    }

    // Add antenna to Option-Device
    private void OnAntennaSelectionFinished(string articleMlfb)
    {
        // Stored before the composition is read, so the helpers below see the new antenna.
        AntennaOption.SelectedValue = articleMlfb;

        // Any connection design other than exactly "male" opens the accessory selection popup.
        // That popup is modal, so it closes before the calculation starts.
        if (_productService.GetArticlePropertyValue(articleMlfb, "AntennaConnectionDesign").AsString() != "male")
        {
            OpenAntennaSelectionPopup();
        }
        
        var selectedAntenna = IwlanStructureHelper.GetDeviceOptionForAntennaComposition(Core.Model, CompositionModel);
        var antennaOption = IwlanStructureHelper.GetAntennaOption(Core.Model, CompositionModel);
        // The calculation and the writing of accessories share one transaction.
        Core.OpenTransaction();
        var accessoryCalculator = new AccessoryCalculator(Core.Model, selectedAntenna, antennaOption, _productService);
        accessoryCalculator.StartCalculation();
        // Each calculator entry becomes an (article number, count) pair; for example, key "A" with
        // value 2 becomes ("A", 2).
        var accessoryList = accessoryCalculator.AccessoryList
            .Select(dicElement =>
                new Tuple<string, int>(dicElement.Key, dicElement.Value)).ToList();
        IwlanStructureHelper.SetAccessories(Core, Core.Model, CompositionModel, accessoryList);
        Core.CloseTransaction();
    }
    
    private bool OnResetCommandCanExecute()
    {
        return AntennaExists;
    }
    
    private void OnResetCommandExecute()
    {
        Core.OpenTransaction();
        IwlanStructureHelper.ResetComposition(Core.Model, Core.ModelInitializer, CompositionModel);
        Core.CloseTransaction();
        // Refresh runs after the transaction has closed.
        Refresh();
    }
    
    private void OpenAntennaChooserPopup()
    {
        var catalog = _productService.GetCatalog("IWLAN").GetSubCatalog("IwlanAntennas");
        // Only article items are offered; folders are skipped.
        var mlfbs = catalog.GetAllItems(d => d.IsArticle).Select(d => d.Mlfb).ToList();

        // Maps each article number to its technical data, keyed by Item1 with value Item2.
        // ToDictionary throws if an article number or a data key occurs twice.
        var technicalDatas = mlfbs.ToDictionary(mlfb => mlfb, 
                mlfb => _productService.GetTechnicalDatas(mlfb)
                    .ToDictionary(td => td.Item1, td => td.Item2));

        // Get the device type to use in the smart filter.
        var device = _stateMachineClientBusiness.GetSelectedDevice();
        var deviceTypeId = device.DeviceTypeId;
        
        var smartFilterPopupViewModel = new Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.ViewModels.SmartFilterPopupViewModel(
            new Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.Models.SmartFilterParameter(new SmartFilterServiceParameter(mlfbs, technicalDatas, deviceTypeId, catalog.Root.Position, AllowMultiSelection(catalog.Root)),
                (mlfb, _) => OnAntennaSelectionFinished(mlfb)));
        smartFilterPopupViewModel.Refresh();
        _serviceWrapper.PopupService?.ShowModal<Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.Views.SmartFilterPopupView>(smartFilterPopupViewModel);
    }

    private bool AllowMultiSelection(ICatalogItem folderWithSmartFilter)
    {
        // Multi-selection is allowed when the root folder's "SmartFilterSingleSelectionOnly"
        // property reads as falsy.
        return _productService.GetArticlePropertyValue(folderWithSmartFilter.Id, "SmartFilterSingleSelectionOnly").AsBool().IsFalsy();
    }
    
    private void OpenAntennaSelectionPopup()
    {
        // Works on the composition model of the antenna option itself.
        var antennaSelectionViewModel = new AntennaSelectionViewModel(Core, AntennaOption.CompositionModel);
        antennaSelectionViewModel.Refresh();
        
        var popupViewmodel = new SelectionPopupViewModelBase(antennaSelectionViewModel, _serviceWrapper, "IwlanConfigurator.Antenna.Accessory");
        _serviceWrapper.PopupService?.ShowModal<SelectionPopup>(popupViewmodel);
        // Runs after the modal popup closes, so the accessory choices are reflected.
        Refresh();
    }
    
    public override void Refresh()
    {
        base.Refresh();
        // The image is rebuilt after the base refresh so it uses the refreshed option values.
        CreateImage();
    }
}
