/*
 * Shows a summary of the articles ordered for the current device. Each Refresh and each
 * CurrentIdentifiableUpdated event rebuilds a preview from the device's order articles in the
 * solution graph, merging entries with the same Mlfb and summing their quantities, then asks the
 * core for prices of those Mlfbs. The update handler is attached in Refresh and detached in Reset.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Configurator.ViewModels
{
    public class OverviewPageViewModel : PageViewModel
    {
        private readonly ISolutionGraph _solutionGraph;
        private PreviewDeviceViewModel _previewDevice;
        private bool _showPreviewDevice;

        public OverviewPageViewModel(Cyravex.Talnedor.Base.UserSelection.Engine.Core.IUserSelectionConfiguratorCore core, ISolutionGraph solutionGraph) : base(core, core.GetPage("Overview"), "SitopAccessoryConfigurator")
        {
            _solutionGraph = solutionGraph;
        }

        public PreviewDeviceViewModel PreviewDevice
        {
            get { return _previewDevice; }
            // Assigning the same preview does nothing. A different one first resets the outgoing
            // preview view model and then notifies bindings.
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
            get { return _showPreviewDevice; }
            private set
            {
                if (value.Equals(_showPreviewDevice)) { return; }
                _showPreviewDevice = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Example: articles A with quantity 2, A with quantity 3 and B with quantity 1 give two
        /// preview articles, A with 5 and B with 1, in first-seen order.
        /// </summary>
        private static IEnumerable<PreviewArticle> CreatePreviewArticles(IEnumerable<Business.SelectionTool.Model.Article> articles)
        {
            return articles.GroupBy(article => article.Mlfb)
                .Select(grouping => new PreviewArticle(grouping.Key, grouping.Select(article => article.ProposedOrderQuantity).DefaultIfEmpty().Sum()));
        }

        /// <summary>
        /// The device from Core.GetCurrentDevice is used without a null check, so this requires a
        /// current device to exist.
        /// </summary>
        private void OnModelChanged()
        {
            var controllerState = Core.GetCurrentDevice();

            var articles = CreatePreviewArticles(controllerState.GetArticlesAllWithOrderOnly<Business.SelectionTool.Model.Article>(_solutionGraph)).ToList();
            var previewDevice = new PreviewDevice(controllerState.DeviceTypeId, controllerState.Name, articles);

            PreviewDevice = new PreviewDeviceViewModel(previewDevice, Core);
            // The preview is hidden when the device has no order articles.
            ShowPreviewDevice = PreviewDevice.Articles.Any();
            // Prices are requested once per distinct Mlfb, because the merged list is used rather
            // than the raw articles.
            Core.RequestPrices(articles.Select(article => article.Mlfb));
        }

        public override void Refresh()
        {
            base.Refresh();
            OnModelChanged();

            // Detaching before attaching leaves exactly one handler, however often Refresh runs.
            Core.CurrentIdentifiableUpdated -= OnCurrentIdentifiableUpdated;
            Core.CurrentIdentifiableUpdated += OnCurrentIdentifiableUpdated;
        }

        /// <summary>
        /// Repeats the rebuild done by OnModelChanged whenever the core reports a new current
        /// identifiable.
        /// </summary>
        private void OnCurrentIdentifiableUpdated()
        {
            var controllerState = Core.GetCurrentDevice();
            var articles = CreatePreviewArticles(controllerState.GetArticlesAllWithOrderOnly<Business.SelectionTool.Model.Article>(_solutionGraph)).ToList();
            var previewDevice = new PreviewDevice(controllerState.DeviceTypeId, controllerState.Name, articles);
            PreviewDevice = new PreviewDeviceViewModel(previewDevice, Core);
            ShowPreviewDevice = PreviewDevice.Articles.Any();
            Core.RequestPrices(articles.Select(article => article.Mlfb));
            
            
        }

        /// <summary>
        /// Detaches the update handler and resets the preview view model, but leaves the field
        /// pointing at it.
        /// </summary>
        public override void Reset()
        {
            Core.CurrentIdentifiableUpdated -= OnCurrentIdentifiableUpdated;
            _previewDevice?.Reset();
            base.Reset();
        }

       
    }
}
