/*
 * Acts as the top-level view model of the import configurator. Each Refresh runs the base refresh
 * and builds a new configurator core around a device created for the user selection and a
 * user-selection service over the local solution graph. It then hands that core to the base
 * Refresh overload and sets Loaded. GetPages supplies five pages in the fixed order conflict, MLFB
 * conversion, accessory, unknown devices and result. Three of those pages also receive the
 * ServiceWrapper to reach shared services and state.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Base.Extensions;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Program.TiaPortalOpenness.Core;
using Cyravex.Text;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.ImportConfigurator.ViewModels
{
    public class ImportConfiguratorMainViewModel : UserSelectionConfiguratorMainViewModel
    {
        #region Constructors

        /// <summary>
        /// The base class receives the popup service read from the wrapper, so serviceWrapper must
        /// not be null here.
        /// </summary>
        public ImportConfiguratorMainViewModel(string moduleNameId, IUserSelectionService userSelectionService, ServiceWrapper serviceWrapper) :base(moduleNameId, userSelectionService, serviceWrapper.PopupService)
        {
            ServiceWrapper = serviceWrapper;
            ShowDescription = true;
        }
        public readonly ServiceWrapper ServiceWrapper;
        #endregion Constructors

        #region Properties

        public IUserSelectionConfiguratorCore Core { get; private set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Replaces Core on each call. The one ImportConfiguratorFactory fills both factory
        /// arguments, and the user-selection service built here on the local graph is separate from
        /// the one given to the constructor.
        /// </summary>
        private void CreateCore()
        {
            var factory = new ImportConfiguratorFactory(ServiceWrapper);

            var device = SolutionFactory.CreateDevice("userSelectionDevice", "OtherDevice");

            var userSelectionService = new LocalGraphUserSelectionService(ServiceWrapper.LocalSolutionGraph, ServiceWrapper.ProductService, device);

            var persistenceManager = Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager.UserSelectionPersistenceManager.CreateManagerWithPersistence(device, userSelectionService);

            Core = new UserSelectionConfiguratorCore(persistenceManager,
                ServiceWrapper.ChangeTrackingService,
                factory,
                factory,
                ServiceWrapper.TextAppComponent,
                ServiceWrapper.CommercialService,
                ServiceWrapper.InfoWaitingPopUpService,
                ServiceWrapper.LocaleAppComponent,
                ServiceWrapper.DialogService,
                userSelectionService,
                false);
        }

        /// <summary>
        /// An iterator: each page is constructed only when the caller enumerates to it, and each is
        /// bound to the core page with the matching name.
        /// </summary>
        protected override IEnumerable<PageViewModel> GetPages(IUserSelectionConfiguratorCore core)
        {
            yield return new ConflictPageViewModel(core, core.GetPage("ConflictPage"));
            yield return new MlfbConvertPageViewModel(core, core.GetPage("MlfbConvertPage"), ServiceWrapper);
            yield return new AccessoryPageViewModel(core, core.GetPage("AccessoryPage"));
            yield return new UnknownDevicesPageViewModel(
                core,
                core.GetPage("UnknownDevicesPage"),
                ServiceWrapper);
            yield return new ResultPageViewModel(core, core.GetPage("ResultPage"), ServiceWrapper);

        }

        public override void Refresh()
        {
            base.Refresh();

            // Core must exist before Refresh(Core) is called, and Loaded is set only after both
            // calls return.
            CreateCore();
            Refresh(Core);

            Loaded = true;
        }

        #endregion Methods
    }
}
