/*
 * Base for a module view model that owns a catalog area and a properties area built on a shared
 * assistant core. Refresh resolves the selected device from the business state machine and stores
 * it on the core. Only when a device is found does it reset the old areas, initialize the core and
 * replace both areas with fresh instances, raising a property change for each. Reset tears the
 * areas down and disposes the core. The services handed to the constructor are kept only to be
 * passed on to each new CatalogViewModel.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Talnedor.Product.CpuAssistant.Core;
using Cyravex.Text;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.ViewModels
{
    internal abstract class MasterViewModelBase : ModuleViewModelBase, IHideableModule
    {
        private readonly IDialogService _dialogService;
        private readonly ITextProvider<string> _textProvider;
        private readonly ICommercialService _commercialService;
        private readonly ITechnicalCompareService _technicalCompareService;

        public abstract bool IsModuleVisible(Identifiable selectedBusinessItem);

        /// <summary>
        /// Initializes a new instance of the <see cref="MasterViewModelBase"/> class.
        /// </summary>
        protected MasterViewModelBase(ICpuAssistantCore core, string moduleNameId, IDialogService dialogService, ITextProvider<string> textProvider, ICommercialService commercialService,
            ITechnicalCompareService technicalCompareService)
            : base(moduleNameId, null, null)
        {
            _dialogService = dialogService;
            _textProvider = textProvider;
            _commercialService = commercialService;
            _technicalCompareService = technicalCompareService;
            Core = core;
        }

        /// <summary>
        /// Area displaying the catalog articles.
        /// </summary>
        public CatalogViewModel CatalogArea { get; protected set; }

        protected ICpuAssistantCore Core { get; }

        /// <summary>
        /// Area displaying the properties.
        /// </summary>
        public PropertiesViewModel PropertiesArea { get; protected set; }
        private Device GetSelectedDevice()
        {
            // The current state wins when it is a DevicesSelectedState. Otherwise a stored state
            // of that type is used, but only while its device still exists in the solution graph,
            // so a removed device gives null.
            if (Core.BusinessStateMachineClient.GetCurrentState() is DevicesSelectedState devicesSelectedState)
            {
                return devicesSelectedState.Device;
            }

            var device = Core.BusinessStateMachineClient.GetState<DevicesSelectedState>();
            if (device != null && Core.SolutionGraph.ExistsIdentifiable(device.Device))
            {
                return device.Device;
            }

            return null;
        }

        /// <inheritdoc />
        public override void Refresh()
        {
            base.Refresh();

            Core.CurrentDevice = GetSelectedDevice();

            // Without a device the method returns early, and the areas from the previous refresh
            // stay in place.
            if (Core.CurrentDevice == null)
                return;

            // The old areas are reset before Core.Initialize, so they drop their
            // DeviceChangedAsync subscriptions and their items first.
            CatalogArea?.Reset();
            PropertiesArea?.Reset();

            Core.Initialize();

            // Fresh areas are created on every refresh with a device; the previous instances are
            // reset above before being replaced.
            CatalogArea = new CatalogViewModel(Core, _dialogService, _textProvider, _commercialService, _technicalCompareService);
            OnPropertyChanged(nameof(CatalogArea));

            PropertiesArea = new PropertiesViewModel(Core, ModuleNameId);
            OnPropertyChanged(nameof(PropertiesArea));
        }

        /// <inheritdoc />
        public override void Reset()
        {
            base.Reset();
            CatalogArea?.Reset();
            PropertiesArea?.Reset();
            // The core is disposed only after the areas have been reset, because their Reset calls
            // still unsubscribe from it.
            Core.Dispose();
        }
    }
}
