/*
 * Shows a preview of the current device listing its ordered articles, grouped by order number with
 * summed quantities, and requests prices for those numbers. Refresh rebuilds the preview once and
 * subscribes OnModelChanged to the core's ModelChanged event, so every later model change rebuilds
 * it again. Reset unsubscribes and resets the current preview, so after Reset the page stops
 * following the model until the next Refresh.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using ArticleVO = Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects.PreviewArticle;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.ViewModel
{
    public class OverviewPageViewModel : IwlanPageViewModelBase
    {
        private readonly ISolutionGraph _solutionGraph;
        private PreviewDeviceViewModel _previewDevice;
        private bool _showPreviewDevice;

        /// <summary>
        /// The page composition is looked up under the name "OverviewPage"; no configurator icon
        /// path is given.
        /// </summary>
        public OverviewPageViewModel(IUserSelectionConfiguratorCore core, ISolutionGraph solutionGraph)
            : base(core, core.GetPage("OverviewPage"), IwlanConfiguratorMainViewModel.ApplicationModuleName, null)
        {
            _solutionGraph = solutionGraph;
        }

        public override string Description => null;

        /// <summary>
        /// The preview device for the selected document type.
        /// </summary>
        public PreviewDeviceViewModel PreviewDevice
        {
            get => _previewDevice;
            // Equal values are ignored; otherwise the replaced preview is reset before the new one
            // is stored and the change is raised.
            private set
            {
                if (Equals(value, _previewDevice))
                {
                    return;
                }
                _previewDevice?.Reset();
                _previewDevice = value;
                RaisePropertyChanged(nameof(PreviewDevice));
            }
        }

        /// <summary>
        /// Flag indicating if the preview device should be displayed because at least one article is listed in the 
        /// preview device.
        /// </summary>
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
                RaisePropertyChanged(nameof(ShowPreviewDevice));
            }
        }

        public bool ShowPrices => Core.CanGetPrices;

        /// <summary>
        /// Groups articles by Mlfb and sums ProposedOrderQuantity per group; for example articles A
        /// (2), A (1) and B (4) yield A with 3 and B with 4. ToList materializes the result so
        /// later enumerations do not regroup.
        /// </summary>
        private static IEnumerable<ArticleVO> CreatePreviewArticles(IEnumerable<Article> articles)
        {
            var enumerable = articles.GroupBy(article => article.Mlfb).Select(
                grouping =>
                    new ArticleVO(grouping.Key,
                        grouping.Select(article => article.ProposedOrderQuantity).DefaultIfEmpty().Sum())).ToList()
                ;


            return enumerable;
        }

        /// <summary>
        /// Rebuilds the whole preview from the core's current device on every call.
        /// ShowPreviewDevice turns false when the device has no ordered articles, and prices are
        /// requested once per grouped Mlfb.
        /// </summary>
        private void OnModelChanged()
        {
            Device selectedDevice = Core.GetCurrentDevice();
            var previewArticles = CreatePreviewArticles(selectedDevice.GetArticlesAllWithOrderOnly<Article>(_solutionGraph)).ToList();
            PreviewDevice previewDevice = new PreviewDevice(selectedDevice.DeviceTypeId, selectedDevice.Name, previewArticles);
            PreviewDevice = new PreviewDeviceViewModel(previewDevice, Core);

            ShowPreviewDevice = PreviewDevice.Articles.Any();

            Core.RequestPrices(previewArticles.Select(article => article.Mlfb));
        }

        public override void Refresh()
        {
            base.Refresh();
            OnModelChanged();
            // Removing before adding keeps a single subscription when Refresh runs repeatedly, so
            // one model change causes one rebuild.
            Core.ModelChanged -= OnModelChanged;
            Core.ModelChanged += OnModelChanged;
        }

        public override void Reset()
        {
            // Unsubscribing first prevents a model change from rebuilding the preview of a page
            // that is being reset.
            Core.ModelChanged -= OnModelChanged;
            _previewDevice?.Reset();
            base.Reset();
        }
    }
}
