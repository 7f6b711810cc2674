/*
 * Backs the control unit sidebar. It combines article information and a datasheet link with three
 * child view models for suitability, frequency limitations, and inputs and outputs. The
 * controllers and the inputs and outputs view model are passed in, so this class only runs their
 * start and stop calls. Initialize subscribes to the articles controller and starts everything;
 * Deinitialize undoes this in the same order.
 */
using System;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.CE.UI.Backend.ControlUnitControllers;
using Microsoft.Practices.Prism.Mvvm;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Common.UI.Frontend;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlUnit
{
    public sealed class CuSidebarViewModel : BindableBase, IViewModel
    {
        /// <summary>
        /// Supplies ArticlesInfo and raises ArticlesChanged. This class subscribes to it and starts
        /// and stops it, but never creates it.
        /// </summary>
        private readonly ArticlesController _controller;
        private ProductArticlesInformation _productArticlesInfo;
        private IDownloadableDatasheet _downloadableDatasheetLink;

        public SuitabilityViewModel SuitabilityViewModel { get; }
        public FrequencyLimitationsViewModel FrequencyLimitationsViewModel { get; }
        public InAndOutputsViewModel InAndOutputsViewModel { get; private set; }

        public CuSidebarViewModel(ArticlesController articlesController,
            ControlUnitSuitabilityController suitabilityViewModelController,
            FrequencyLimitationsController frequencyLimitationsViewModelController,
            InAndOutputsViewModel inAndOutputsViewModel,
            IDownloadableDatasheet downloadableDatasheetLink)
        {
            _controller = articlesController;
            SuitabilityViewModel = new SuitabilityViewModel(suitabilityViewModelController);
            FrequencyLimitationsViewModel = new FrequencyLimitationsViewModel(frequencyLimitationsViewModelController);
            InAndOutputsViewModel = inAndOutputsViewModel;
            DownloadableDatasheetLink = downloadableDatasheetLink;
        }

        /// <summary>
        /// Re-reads the controller's current ArticlesInfo. Prism's SetProperty raises
        /// PropertyChanged only when the new value differs from the stored one.
        /// </summary>
        private void OnArticlesHaveChanged(object sender, EventArgs e)
        {
            ProductArticlesInfo = _controller.ArticlesInfo;
        }

        public ProductArticlesInformation ProductArticlesInfo
        {
            get { return _productArticlesInfo; }
            set { SetProperty(ref _productArticlesInfo, value); }
        }

        public IDownloadableDatasheet DownloadableDatasheetLink
        {
            get { return _downloadableDatasheetLink; }
            set { SetProperty(ref _downloadableDatasheetLink, value); }
        }

        /// <summary>
        /// The handler is attached before the controller is initialized and refreshed, so a change
        /// event raised by those calls already updates ProductArticlesInfo. The explicit assignment
        /// afterwards still sets the value if no event fires.
        /// </summary>
        public void Initialize()
        {
            _controller.ArticlesChanged += OnArticlesHaveChanged;
            _controller.Initialize();
            _controller.UpdateCompleteProductArticlesInformations();
            ProductArticlesInfo = _controller.ArticlesInfo;

            SuitabilityViewModel.Initialize();
            FrequencyLimitationsViewModel.Initialize();
            InAndOutputsViewModel.Initialize();
        }

        /// <summary>
        /// Detaches the handler first so the controller's own shutdown cannot push a value into
        /// this view model. It then stops the controller and the children in the order they were
        /// started.
        /// </summary>
        public void Deinitialize()
        {
            _controller.ArticlesChanged -= OnArticlesHaveChanged;
            _controller.Deinitialize();

            SuitabilityViewModel.Deinitialize();
            FrequencyLimitationsViewModel.Deinitialize();
            InAndOutputsViewModel.Deinitialize();
        }
    }
}
