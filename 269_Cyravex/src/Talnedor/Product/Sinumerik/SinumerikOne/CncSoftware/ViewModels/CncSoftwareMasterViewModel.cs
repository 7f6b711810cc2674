/*
 * Lists the CNC software articles offered for the PPU selected in the filter model.
 * UpdatedExternally, which Update also reaches, reads the model from the update handler and asks
 * CncSoftwareFilterHelper for the matching items. It then replaces SoftwareItems with one view
 * model per item, each given a maximum of 1. ShowInfoCommand opens the article popup for the item
 * passed to it.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;
using GenericJsonLoader = Cyravex.Talnedor.Product.Sinumerik.Core.Persistence.GenericJsonLoader;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.CncSoftware.ViewModels;

internal class CncSoftwareMasterViewModel : MasterViewModelBase, IUpdatingViewModel
{
    private readonly IDialogService _dialogService;
    private readonly ISinumerikDataProvider _provider;

    private readonly ILocalizationService _localizationService;
    private readonly IUpdateHandler _updateHandler;
    private readonly IPopupService _popupService;
    public FastObservableCollection<CncSoftwareItemViewModel> SoftwareItems { get; } = [];

    public CncSoftwareMasterViewModel(ILocalizationService localizationService, IUpdateHandler updateHandler,
        IDialogService dialogService, IPopupService popupService, ISinumerikDataProvider dataProvider)
    {
        _localizationService = localizationService;
        _updateHandler = updateHandler;
        _dialogService = dialogService;
        _popupService = popupService;
        _provider = dataProvider;

        ShowInfoCommand = new DelegateCommand<CncSoftwareItemViewModel>(ShowSoftwareInfo);
    }
    
    public ArticleListMode ArticleListMode => ArticleListMode.ArticleSelection;
    
    public ICommand ShowInfoCommand { get; }

    public bool BlockUpdates { get; set; }

    public override void Update()
    {
        UpdatedExternally();
    }

    public override void UpdatedExternally()
    {
        if (BlockUpdates)
        {
            return;
        }

        // Set before the rebuild so that a nested call to UpdatedExternally during it returns at
        // once instead of rebuilding again. Both return paths below clear it.
        BlockUpdates = true;

        var model = _updateHandler.GetFilterModelOne();

        if (model.SelectedPpu is null)
        {
            BlockUpdates = false;
            return;
        }

        // Cleared only after the PPU check, so without a PPU the previous list stays in place.
        SoftwareItems.Clear();

        // The full list is built first, so the collection receives every item in a single AddRange
        // call.
        var softwareItems = CncSoftwareFilterHelper
            .GetCncSoftwareItems(GenericJsonLoader.Static, _provider, model)
            .Select(m => new CncSoftwareItemViewModel(_localizationService, _updateHandler, m, 1, _dialogService, _popupService))
            .ToList();
    
        SoftwareItems.AddRange(softwareItems);

        BlockUpdates = false;
    }

    private void ShowSoftwareInfo(CncSoftwareItemViewModel softwareItemViewModel)
    {
        InformationHelper.ShowArticlePopup(softwareItemViewModel.Mlfb, false, _dialogService, _popupService);
    }
}
