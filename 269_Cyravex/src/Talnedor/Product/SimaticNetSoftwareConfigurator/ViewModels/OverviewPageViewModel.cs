/*
 * Shows the articles of the current device, with orders, as a preview panel. Articles are grouped
 * by MLFB with their proposed quantities summed, and prices are requested for the MLFBs. Refresh
 * rebuilds the preview and subscribes to the core's CurrentIdentifiableUpdated event, which
 * triggers the same rebuild. Reset unsubscribes and resets the preview, so Refresh must run again
 * before updates resume.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Windows.Prism;

// ReSharper disable LocalizableElement

namespace Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.ViewModels
{
    public class OverviewPageViewModel : PageViewModel
    {
        private readonly ISolutionGraph _solutionGraph;
        private PreviewDeviceViewModel _previewDevice;
        private bool _showPreviewDevice;


        /// <summary>
        /// The page model comes from the core under the name "Overview"; the second path is the
        /// icon folder passed to the base class.
        /// </summary>
        public OverviewPageViewModel(IUserSelectionConfiguratorCore core, ISolutionGraph solutionGraph) : base(core, core.GetPage("Overview"), SimaticNetSoftwareConfiguratorViewModel.ApplicationModuleName,
            "/Talnedor.Product;component/SimaticNetSoftwareConfigurator/Views/Icons/")
        {
            _solutionGraph = solutionGraph;
        }

        public override string IconPath => "pack://application:,,,/Talnedor.Product;component/SimaticNetSoftwareConfigurator/Views/Icons/icon_stack1_b24.svg";

        public PreviewDeviceViewModel PreviewDevice
        {
            get => _previewDevice;
            private set
            {
                // A different instance resets the previous preview before replacing it, so old
                // preview state is released on every rebuild.
                if (Equals(value, _previewDevice)) return;

                _previewDevice?.Reset();
                _previewDevice = value;

                RaisePropertyChanged();
            }
        }

        /// <summary>
        ///     Controls whether the preview device panel (all selected Articles) should get shown or not.
        /// </summary>
        public bool ShowPreviewDevice
        {
            get => _showPreviewDevice;
            private set
            {
                if (value.Equals(_showPreviewDevice)) return;

                _showPreviewDevice = value;
                RaisePropertyChanged();
            }
        }

        private static IEnumerable<PreviewArticle> CreatePreviewArticles(IEnumerable<Article> articles)
        {
            // For articles A with quantity 2, A with quantity 3, and B with quantity 1, this
            // yields (A, 5) and (B, 1).
            return from a in articles
                   group a by a.Mlfb
                into g

                   let sumProposedOrderQuantity = g.Select(a => a.ProposedOrderQuantity).DefaultIfEmpty().Sum()

                   select new PreviewArticle(g.Key, sumProposedOrderQuantity);
        }

        private void OnCurrentIdentifiableUpdated()
        {
            var device = Core.GetCurrentDevice();

            var previewArticles = CreatePreviewArticles(device.GetArticlesAllWithOrderOnly<Article>(_solutionGraph)).ToList();

            var previewDeviceWithArticles = new PreviewDevice(device.DeviceTypeId, device.Name, previewArticles);

            PreviewDevice = new PreviewDeviceViewModel(previewDeviceWithArticles, Core);

            // The panel stays hidden when the device has no ordered articles.
            ShowPreviewDevice = PreviewDevice.Articles.Any();

            // Prices are requested once per distinct MLFB, because the articles are already
            // grouped.
            Core.RequestPrices(previewArticles.Select(article => article.Mlfb));
        }

        private void OnModelChanged()
        {
            var device = Core.GetCurrentDevice();

            var previewArticles = CreatePreviewArticles(device.GetArticlesAllWithOrderOnly<Article>(_solutionGraph)).ToList();

            var previewDeviceWithArticles = new PreviewDevice(device.DeviceTypeId, device.Name, previewArticles);

            PreviewDevice = new PreviewDeviceViewModel(previewDeviceWithArticles, Core);

            ShowPreviewDevice = PreviewDevice.Articles.Any();

            Core.RequestPrices(previewArticles.Select(article => article.Mlfb));
        }

        public override void Refresh()
        {
            base.Refresh();
            OnModelChanged();

            // Removing before adding keeps repeated Refresh calls from attaching the handler more
            // than once.
            Core.CurrentIdentifiableUpdated -= OnCurrentIdentifiableUpdated;
            Core.CurrentIdentifiableUpdated += OnCurrentIdentifiableUpdated;
        }

        public override void Reset()
        {
            // Unsubscribing first stops an incoming update from rebuilding the preview while the
            // page is being reset.
            Core.CurrentIdentifiableUpdated -= OnCurrentIdentifiableUpdated;
            _previewDevice?.Reset();
            base.Reset();
        }
    }
}
