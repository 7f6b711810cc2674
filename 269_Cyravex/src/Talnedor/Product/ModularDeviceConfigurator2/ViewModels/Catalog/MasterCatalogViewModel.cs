using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Catalog;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.ModularDeviceConfigurator2.ViewModels.Catalog
{
    /// <summary>
    /// View model that represents the main hardware catalog of the Modular Device Configurator.
    /// </summary>
    public class MasterCatalogViewModel : MdcBaseViewModel
    {
        private readonly ConfiguratorCore _core;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly IDeviceFactoryService _deviceFactoryService;
        private readonly IRuleEngineService _ruleEngineService;
        private readonly ITextProvider<string> _textProvider;
        private readonly ICommercialService _commercialService;
        private readonly ITechnicalCompareService _technicalCompareService;
        private BottonCommandAreaViewModel _bottonActionArea;
        private InformationViewModel _informationArea;
        private HardwareCatalogViewModel _hardwareCatalogArea;
        private TopCommandAreaViewModel _topActionArea;

        /// <summary>
        /// Initializes a new instance of the <see cref="MasterCatalogViewModel"/> class.
        /// </summary>
        /// <param name="core">The core.</param>
        public MasterCatalogViewModel(ConfiguratorCore core,
            IDialogService dialogService,
            IPopupService popupService,
            IDeviceFactoryService deviceFactoryService,
            IRuleEngineService ruleEngineService,
            ITextProvider<string> textProvider,
            ICommercialService commercialService,
            ITechnicalCompareService technicalCompareService)
        {
            _core = core;
            _dialogService = dialogService;
            _popupService = popupService;
            _deviceFactoryService = deviceFactoryService;
            _ruleEngineService = ruleEngineService;
            _textProvider = textProvider;
            _commercialService = commercialService;
            _technicalCompareService = technicalCompareService;
            // The areas are built here, after every dependency field is assigned, because the
            // hardware catalog area receives all of them.
            DefineCatalogAreas();
        }

        /// <summary>
        /// Gets or sets the botton action area.
        /// </summary>
        /// <value>The botton action area.</value>
        public BottonCommandAreaViewModel BottonActionArea
        {
            get => _bottonActionArea;
            // Any value is accepted, including null, and PropertyChanged is raised even when the
            // same instance is set again.
            set
            {
                _bottonActionArea = value;
                RaisePropertyChanged(nameof(BottonActionArea));
            }
        }

        /// <summary>
        /// Gets or sets the information area.
        /// </summary>
        /// <value>The information area.</value>
        public InformationViewModel InformationArea
        {
            get => _informationArea;
            set
            {
                _informationArea = value;
                RaisePropertyChanged(nameof(InformationArea));
            }
        }

        /// <summary>
        /// Gets or sets the hardware catalog area.
        /// </summary>
        /// <value>The hardware catalog area.</value>
        public HardwareCatalogViewModel HardwareCatalogArea
        {
            get => _hardwareCatalogArea;
            set
            {
                _hardwareCatalogArea = value;
                RaisePropertyChanged(nameof(HardwareCatalogArea));
            }
        }

        /// <summary>
        /// Gets or sets the top action area.
        /// </summary>
        /// <value>The top action area.</value>
        public TopCommandAreaViewModel TopActionArea
        {
            get => _topActionArea;
            set
            {
                _topActionArea = value;
                RaisePropertyChanged(nameof(TopActionArea));
            }
        }

        /// <summary>
        /// Defines the catalog areas.
        /// </summary>
        private void DefineCatalogAreas()
        {
            // Each setter raises PropertyChanged, so the view sees every area once it is created.
            TopActionArea = new TopCommandAreaViewModel(_core);
            BottonActionArea = new BottonCommandAreaViewModel(_core);
            InformationArea = new InformationViewModel(_core);
            HardwareCatalogArea = new HardwareCatalogViewModel(_core, _dialogService, _popupService, _deviceFactoryService, _ruleEngineService, _textProvider, _commercialService, _technicalCompareService);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public override void Dispose()
        {
            // The base is disposed before the child areas, so the areas are still in place while
            // the base runs its own cleanup.
            base.Dispose();

            DisposeAreas();
        }

        /// <summary>
        /// Each area is disposed and then set to null; the null-conditional calls make a second
        /// Dispose do nothing, and the setters tell the view that the areas are gone.
        /// </summary>
        private void DisposeAreas()
        {
            // The hardware catalog area holds the most services, and it is released first.
            HardwareCatalogArea?.Dispose();
            HardwareCatalogArea = null;

            InformationArea?.Dispose();
            InformationArea = null;

            TopActionArea?.Dispose();
            TopActionArea = null;

            BottonActionArea?.Dispose();
            BottonActionArea = null;
        }
    }
}
