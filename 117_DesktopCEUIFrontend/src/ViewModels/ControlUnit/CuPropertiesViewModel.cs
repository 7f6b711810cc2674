/*
 * Shows the properties of the selected control unit: its product family, its article information,
 * a downloadable datasheet link, equipment details and a summary state. Two controllers built in
 * the constructor supply the family and the articles. Initialize starts them and the equipment
 * view model, copies their current values into bindable properties, and only then subscribes to
 * their change events. Deinitialize removes those subscriptions before it stops the controllers.
 * The page is registered with the navigator under the ControlUnitProperties module.
 */
using System;
using Desktop.CE.UI.Backend.ControlUnitControllers;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using ProgramModuleFactories = Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Desktop.Common.UI.Backend.Controller;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlUnit
{
    public class CuPropertiesViewModel : NavigatableViewModelBase
    {
        private readonly CuPropertiesController _propertiesControler;
        private readonly ArticlesController _articlesController;
        private ProductArticlesInformation _productArticlesInfo;
        private string _productFamily;
        private IDownloadableDatasheet _downloadableDatasheetLink;
        private SumStateViewModel _sumStateViewModel;

        public CuPropertiesViewModel(IControlUnitAdapter controlUnit,
            IChangeObserver changeObserver,
            ISizerNavigator sizerNavigator,
            IDownloadableDatasheet downloadableDatasheetLink,
            ISizerDesktopGlobalization globalization,
            IDBAdapterForControlElectronics dBAdapterForControlElectronics)
            : base(controlUnit, sizerNavigator, ProgramModuleFactories.SizerModule.ControlUnitProperties)
        {
            // Both controllers are built over the same control unit adapter and change observer.
            _articlesController = new ArticlesController(changeObserver, controlUnit);
            _propertiesControler = new CuPropertiesController(controlUnit, dBAdapterForControlElectronics, changeObserver);
            DownloadableDatasheetLink = downloadableDatasheetLink;
            EquipmentInfoViewModel = new EquipmentInfoViewModel(controlUnit, changeObserver);

            // hasConfig is passed as the constant true and is not read from the database. No
            // repair command is supplied.
            SumStateViewModel = new SumStateViewModel(globalization, controlUnit, hasConfig: true);
        }

        /// <summary>
        /// Handlers are detached before the controllers are deinitialized, so no event raised while
        /// they shut down can update ProductFamily or ProductArticlesInfo.
        /// </summary>
        public override void Deinitialize()
        {
            _propertiesControler.ProductFamilyChanged -= OnProductFamilyHaveChanged;
            _articlesController.ArticlesChanged -= OnArticlesHaveChanged;

            _propertiesControler.Deinitialize();
            _articlesController.Deinitialize();

            EquipmentInfoViewModel.Deinitialize();
        }

        public override void Initialize()
        {
            _propertiesControler.Initialize();
            _articlesController.Initialize();
            EquipmentInfoViewModel.Initialize();

            // The articles controller rebuilds its complete article information before
            // ArticlesInfo is read, so the first value copied reflects that rebuild.
            _articlesController.UpdateCompleteProductArticlesInformations();
            ProductArticlesInfo = _articlesController.ArticlesInfo;
            ProductFamily = _propertiesControler.ProductFamily;

            // Subscriptions are made after the first copy. From then on, each change event
            // re-reads the controller's current value instead of taking it from the event
            // arguments.
            _propertiesControler.ProductFamilyChanged += OnProductFamilyHaveChanged;
            _articlesController.ArticlesChanged += OnArticlesHaveChanged;
        }

        private void OnProductFamilyHaveChanged(object sender, EventArgs e)
        {
            ProductFamily = _propertiesControler.ProductFamily;
        }

        private void OnArticlesHaveChanged(object sender, EventArgs e)
        {
            ProductArticlesInfo = _articlesController.ArticlesInfo;
        }

        public ProductArticlesInformation ProductArticlesInfo
        {
            get { return _productArticlesInfo; }
            set { SetProperty(ref _productArticlesInfo, value); }
        }

        public string ProductFamily
        {
            get { return _productFamily; }
            set { SetProperty(ref _productFamily, value); }
        }

        public IDownloadableDatasheet DownloadableDatasheetLink
        {
            get { return _downloadableDatasheetLink; }
            set { SetProperty(ref _downloadableDatasheetLink, value); }
        }

        /// <summary>
        /// Get-only: it is created once in the constructor and is initialized and deinitialized
        /// together with the controllers.
        /// </summary>
        public EquipmentInfoViewModel EquipmentInfoViewModel { get; }

        public SumStateViewModel SumStateViewModel
        {
            get => _sumStateViewModel;
            set => SetProperty(ref _sumStateViewModel, value);
        }
    }
}
