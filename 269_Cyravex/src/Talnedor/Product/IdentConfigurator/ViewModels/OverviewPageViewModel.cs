/*
 * Builds the order overview page. On each model change it takes the current device's orderable
 * articles from the solution graph and sums their quantities per article number into a preview
 * device. It exposes that preview with a flag saying whether there is anything to show, then asks
 * the core for prices. Refresh subscribes to the core's ModelChanged event and Reset unsubscribes,
 * so updates arrive only between those two calls.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;

namespace Cyravex.Talnedor.Product.IdentConfigurator.ViewModels;

public class OverviewPageViewModel : IdentPageViewModel
{
    private readonly ISolutionGraph _solutionGraph;

    private PreviewDeviceViewModel _previewDevice;

    private bool _showPreviewDevice;

    public OverviewPageViewModel(IUserSelectionConfiguratorCore core, ISolutionGraph solutionGraph)
        : base(core, core.GetPage("OverviewPage"), "RfidConfigurator", "/Tst.Product;component/IdentConfigurator/Views/Icons/")
    {
        _solutionGraph = solutionGraph;
    }

    public override string IconPath => "pack://application:,,,/Tst.Product;component/IdentConfigurator/Views/Icons/icon_shoppingcart_b32.svg";

    public PreviewDeviceViewModel PreviewDevice
    {
        get => _previewDevice;
        // Before a new preview is stored, the old one is reset. Assigning the same instance does
        // nothing and raises no notification.
        private set
        {
            if (Equals(value, _previewDevice))
            {
                return;
            }

            _previewDevice?.Reset();
            _previewDevice = value;
            RaisePropertyChanged();
        }
    }

    public bool ShowPreviewDevice
    {
        get => _showPreviewDevice;
        private set
        {
            if (value.Equals(_showPreviewDevice))
            {
                return;
            }

            _showPreviewDevice = value;
            RaisePropertyChanged();
        }
    }

    /// <summary>
    /// Articles that share a number are merged: two entries for X with quantities 2 and 3 give one
    /// preview article X with quantity 5.
    /// </summary>
    private static IEnumerable<PreviewArticle> CreatePreviewArticles(IEnumerable<Article> articles)
    {
        return
            articles.GroupBy(article => article.Mlfb)
                .Select(grouping => new PreviewArticle(grouping.Key, grouping.Select(article => article.ProposedOrderQuantity).DefaultIfEmpty().Sum()));
    }

    private void OnModelChanged()
    {
        Device currentDevice = Core.GetCurrentDevice();
        List<PreviewArticle> previewArticles = CreatePreviewArticles(currentDevice.GetArticlesAllWithOrderOnly<Article>(_solutionGraph)).ToList();
        var previewDevice = new Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects.PreviewDevice(currentDevice.DeviceTypeId, currentDevice.Name, previewArticles);

        PreviewDevice = new PreviewDeviceViewModel(previewDevice, Core);
        // The preview is shown only when it holds at least one article.
        ShowPreviewDevice = PreviewDevice.Articles.Any();

        // Prices are requested from the summed list, so each article number is asked for once.
        Core.RequestPrices(previewArticles.Select(article => article.Mlfb));
    }

    public override void Refresh()
    {
        base.Refresh();
        OnModelChanged();

        // Removing the handler before adding it keeps a single subscription, however often Refresh
        // runs; otherwise each refresh would rebuild the preview once more per change.
        Core.ModelChanged -= OnModelChanged;
        Core.ModelChanged += OnModelChanged;
    }

    public override void Reset()
    {
        // Unsubscribing first stops later model changes from building a fresh preview after the
        // reset.
        Core.ModelChanged -= OnModelChanged;
        _previewDevice?.Reset();
        base.Reset();
    }
}
