/*
 * Drives the software selection step for the 808D Advanced. Whenever it is updated, it reads the
 * 808DA filter model, builds a fresh SoftwareList and rebuilds SoftwareItems. Countable articles
 * come first, with limits set by the free axis space and the provider's per-article maximum;
 * single-choice articles follow with a limit of 1. Nothing is rebuilt until a PPU is selected.
 * ShowInfoCommand opens the article information popup for a row.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.Software.Structure;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Mvvm;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.Software.ViewModels;

internal class MasterViewModel : MasterViewModelBase
{
    private readonly ILocalizationService _localizationService;
    private readonly ISinumerik808DataProvider _provider;
    private readonly ISoftwareFilterLoader _softwareFilterLoader;
    private readonly IUpdateHandler _updateHandler;
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;


    public ProgramText Header { get; } = new("Sinumerik.Software.Header");
    public ProgramText SubHeader { get; } = new("Sinumerik.Software.SubHeader");
        
    /// <summary>
    /// The collection is cleared and refilled on every update, so existing row objects are replaced
    /// rather than updated.
    /// </summary>
    public ObservableCollection<SoftwareItemViewModel> SoftwareItems { get; set; } = new();

    public MasterViewModel(ILocalizationService localizationService, IUpdateHandler updateHandler, ISoftwareFilterLoader softwareFilterLoader, IDialogService dialogService, IPopupService popupService, ISinumerik808DataProvider dataProvider)
    {
        _localizationService = localizationService;
        _updateHandler = updateHandler;
        _softwareFilterLoader = softwareFilterLoader;
        _dialogService = dialogService;
        _popupService = popupService;
        _provider = dataProvider;

        ShowInfoCommand = new DelegateCommand<SoftwareItemViewModel>(ShowSoftwareInfo);
    }

    public ICommand ShowInfoCommand { get; }
    public ArticleListMode ArticleListMode => ArticleListMode.ArticleSelection;

    /// <summary>
    /// Besides the base reset, this empties the rows; they are not rebuilt until the next update.
    /// </summary>
    public override void Reset()
    {
        base.Reset();

        SoftwareItems.Clear();
    }

    /// <summary>
    /// Internal and external updates run the same rebuild.
    /// </summary>
    public override void Update()
    {
        UpdatedExternally();
    }

    public override void UpdatedExternally()
    {
        var model = _updateHandler.GetFilterModel808DA();

        // With no PPU selected, the existing rows are kept as they are, because compatibility and
        // the axis budget both depend on the PPU.
        if(model.SelectedPpu == null)
        {
            return;
        }

        // Each update constructs a new list, and with it the filters are loaded from the resource
        // again.
        var softwareList = new SoftwareList(_provider, _softwareFilterLoader, model);

        // Free space is computed once, before any rows are built, so every countable row receives
        // the same value.
        var freeSpace = softwareList.FreeSpace();

        SoftwareItems.Clear();

        SoftwareItems.AddRange(softwareList.ValuesWithCount.Select(m => new SoftwareItemViewModel(
            _localizationService,
            _updateHandler,
            m,
            freeSpace,
            _provider.MaxSoftware(model.SelectedPpu, m.Mlfb)
        )));

        // For single-choice rows, openSpace 1 and maximum 1 make Max equal min(1 + Count, 1),
        // which is 1.
        SoftwareItems.AddRange(softwareList.Values.Select(m => new SoftwareItemViewModel(
            _localizationService,
            _updateHandler,
            m,
            1,
            1
        )));
    }

    private void ShowSoftwareInfo(SoftwareItemViewModel softwareItemViewModel)
    {
        global::Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper.InformationHelper
            .ShowArticlePopup(softwareItemViewModel.Mlfb, false,
                _dialogService, _popupService);
    }
}
