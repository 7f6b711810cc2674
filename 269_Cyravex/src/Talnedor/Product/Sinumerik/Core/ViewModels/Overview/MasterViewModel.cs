/*
 * Builds the result overview. On each update it asks an ArticleListUpdater for one node tree per
 * result category for the stored device, converts each tree into ResultItemViewModel objects
 * through the factory, and keeps only categories with children. It then prices every article as
 * unit price times count. Refresh sets the device and the price mode and subscribes to mall
 * connection changes, which re-evaluate the price mode and query prices again. Reset drops the
 * results and unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Ui.Controls;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Overview;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.Overview;

internal class MasterViewModel : MasterViewModelBase
{
    /// <summary>
    /// These are the text ids of the result categories, and each is the first argument of one
    /// GetNode call in UpdatedExternally.
    /// </summary>
    private const string ResultPpuTextId         = "Sinumerik.Result.PPU";
    private const string ResultIpcTextId         = "Sinumerik.Result.Ipc";
    private const string ResultCncsoftwareTextId = "Sinumerik.Result.CncSoftware";
    private const string ResultSoftwareTextId    = "Sinumerik.Result.Software";
    private const string ResultPanelsTextId      = "Sinumerik.Result.Panels";
    private const string ResultPeripheryTextId   = "Sinumerik.Result.Periphery";

    private const string ResultControlpanelsTextId = "Sinumerik.Result.ControlPanels";
    private const string ResultDocumentationTextId = "Sinumerik.Result.Documentation";

    // TextId for the additional text for dummypanel.
    private const string PanelsDummypanelTextId = "Sinumerik.Panels.DummyPanel";


    private readonly IStateMachineClientBusiness    _businessStateMachineClient;
    private readonly ICommercialService             _commercialService;
    private readonly ILocalizationService           _localization;
    private readonly IPriceService                  _priceService;
    private readonly IAppSettings                   _appSettings;
    private          PriceMode?                     _priceMode;
    private          Device                         _device;
    private readonly ArticleListUpdater             _articleListUpdater;
    private          IViewModelFactory              _factory;

    public MasterViewModel(ISolutionGraph solutionGraph, IPriceService priceService, ILocalizationService localization,
                           IStateMachineClientBusiness businessStateMachineClient,
                           IViewModelFactory factory, IAppSettings appSettings, ICommercialService commercialService)
    {
        _factory                    = factory;
        _priceService               = priceService;
        _localization               = localization;
        _businessStateMachineClient = businessStateMachineClient;
        _appSettings                = appSettings;
        _commercialService          = commercialService;

        _articleListUpdater = new ArticleListUpdater(solutionGraph);
    }

    public ProgramText Header => _localization.GetProgramText("Sinumerik.Result.Header");

    /// <summary>
    /// This is null whenever the price service reports that prices cannot be read, and otherwise
    /// holds the mode from the app settings.
    /// </summary>
    public PriceMode? PriceMode
    {
        get => _priceMode;
        private set
        {
            if(_priceMode == value)
                return;
            _priceMode = value;
            OnPropertyChanged(nameof(PriceMode));
        }
    }

    /// <summary>
    /// This is null before the first update and after Reset. Each update replaces the whole
    /// collection, so PropertyChanged is raised by hand there.
    /// </summary>
    public ObservableCollection<ResultItemViewModel> ResultItems { get; private set; }

    public bool CanReadPrices => _priceService.CanReadPrices();


    /// <summary>
    /// Queries prices for all mlfbs in the result items.
    /// <para/>Sets the prices to the result items.
    /// </summary>
    private async Task QueryPricesAsync()
    {
        // The whole tree is flattened, folders included, so nested articles are priced as well.
        // Folder and custom rows have an empty Mlfb and are filtered out below.
        var priceItemList = ResultItems.DepthFlatten(x => x.Children).ToList();
        var mlfbs = priceItemList.Select(x => x.Mlfb)
                                 .Distinct()
                                 .Where(m => !string.IsNullOrEmpty(m))
                                 .ToList();

        // The loop below pairs results by index, so it relies on the service returning one entry
        // per Mlfb in the same order as the mlfbs list.
        var priceInformation = (await _priceService.GetPriceInformation(mlfbs)).ToList();

        for (int i = 0; i < mlfbs.Count; i++)
        {
            var mlfb = mlfbs[i];
            var price = priceInformation[i];
            foreach (var it in priceItemList.Where(it => it.Mlfb == mlfb))
            {
                // A count that does not parse as an integer is priced as zero items rather than
                // throwing; without a received price the row shows none.
                var count = int.TryParse(it.Count, out var parsedCount) ? parsedCount : 0;
                // For example, unit price 12.5, Count "3" and currency EUR give "37.50 EUR",
                // formatted in the current culture. Trim removes the trailing space when Currency
                // is empty. This total replaces the unit price that each row may have set on its
                // own.
                it.Price = price.PriceDateReceived ? $"{price.Price * count:F2} {price.Currency}".Trim() : string.Empty;
            }
        }
    }

    public override void Refresh()
    {
        base.Refresh();

        if(_priceService.CanReadPrices())
        {
            PriceMode = _appSettings.PriceMode;
        }
        else
        {
            PriceMode = null;
       }

        // Every GetNode call in UpdatedExternally uses the device captured here by the last
        // Refresh.
        var device = _businessStateMachineClient.GetSelectedDevice();
        _device = device;

        // Removing the handler before adding it keeps exactly one subscription, however often
        // Refresh runs.
        _commercialService.MallConnectionChanged -= CommercialServiceOnMallConnectionChangedAsync;
        _commercialService.MallConnectionChanged += CommercialServiceOnMallConnectionChangedAsync;
    }


    /// <summary>
    /// As an async void event handler nothing awaits it, so every exception is caught and logged
    /// here.
    /// </summary>
    private async void CommercialServiceOnMallConnectionChangedAsync()
    {
        try
        {
            OnPropertyChanged(nameof(CanReadPrices));

            if(_priceService.CanReadPrices())
            {
                PriceMode = _appSettings.PriceMode;
            }
            else
            {
                PriceMode = null;
            }

            await QueryPricesAsync();
        }
        catch(Exception ex)
        {
            GLog.Error(ex);
        }
    }

    public override void Reset()
    {
        base.Reset();
        ResultItems = null;

        // Detaches the handler added in Refresh, so a reset view model stops re-querying prices on
        // connection changes.
        _commercialService.MallConnectionChanged -= CommercialServiceOnMallConnectionChangedAsync;
    }

    public override void Update()
    {
        UpdatedExternally();
    }

    /// <summary>
    /// As an async void override, callers cannot await the update. Any exception, from tree
    /// building or from pricing, is logged as a warning.
    /// </summary>
    public override async void UpdatedExternally()
    {
        try
        {
            // This fallback image is used only for the panels category, where it goes together
            // with the dummy panel text id.
            var defaultImage = new BitmapIconResource {BitmapIconSource = new ArticleImage("OtherDevice").Source,};

            // The order of this list is the display order of the categories.
            var data = new List<ResultItemViewModel>
            {
                ToViewModel(_articleListUpdater.GetNode(ResultPpuTextId, "Ppu", _device, null, null)),
                ToViewModel(_articleListUpdater.GetNode(ResultIpcTextId, "Ipc", _device, null, null)),
                ToViewModel(_articleListUpdater.GetNode(ResultCncsoftwareTextId, "CncSoftware", _device, null, null)),
                ToViewModel(_articleListUpdater.GetNode(ResultSoftwareTextId, "Software", _device, null, null)),
                ToViewModel(_articleListUpdater.GetNode(ResultPanelsTextId, "Panels", _device, PanelsDummypanelTextId,
                                                        defaultImage)),
                ToViewModel(_articleListUpdater.GetNode(ResultPeripheryTextId, "Periphery", _device, null, null)),
                ToViewModel(_articleListUpdater.GetNode(ResultControlpanelsTextId, "ControlPanels", _device, null,
                                                        null)),
                ToViewModel(_articleListUpdater.GetNode(ResultDocumentationTextId, "Documentation", _device, null, null))
            };
            // Nur hinzufügen wenn enthalten
            ResultItems =
                new ObservableCollection<ResultItemViewModel>(data.Where(x => x.Children.Any()).Select(x => x));
            // The collection is a new instance, so bindings need this notification to pick it up.
            OnPropertyChanged(nameof(ResultItems));
            await QueryPricesAsync();
        }
        catch(Exception ex)
        {
            GLog.Warning(ex);
        }
    }

    /// <summary>
    /// Converts one node recursively. Folder and Article nodes have their children converted as
    /// well, Custom nodes become leaves, and Device nodes yield null.
    /// </summary>
    private ResultItemViewModel ToViewModel(ArticleListNode node)
    {
        ResultItemViewModel vmItem = null;

        switch(node.ResultType)
        {
            case ResultItemType.Folder:
                vmItem = _factory.Folder(node.Name);
                // Kinder cachen

                vmItem.Children =
                    new ObservableCollection<ResultItemViewModel>(node.Children.Select(ToViewModel).Select(x => x));

                break;
            case ResultItemType.Article:
                vmItem = _factory.Article(node.Mlfb, node.Count);
                // Kinder cachen
                vmItem.Children =
                    new ObservableCollection<ResultItemViewModel>(node.Children.Select(ToViewModel).Select(x => x));
                break;
            case ResultItemType.Custom:
                vmItem = _factory.Custom(node.Name, node.Icon, node.Count);
                break;
            case ResultItemType.Device:
                break;
            default:
                // When this is thrown during an update, UpdatedExternally logs it, and ResultItems
                // keeps its previous value because the assignment is never reached.
                throw new ArgumentOutOfRangeException();
        }

        return vmItem;
    }
}
