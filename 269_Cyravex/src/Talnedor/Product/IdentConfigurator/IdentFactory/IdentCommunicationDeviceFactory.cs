/*
 * Creates and fills devices of type "IdentCommunication", adding communication modules through the
 * IdentCommunication configurator model. AddArticle first filters the order number with
 * IsCommunicationModule. It then builds services, an IdentCommunicationFactory and a
 * UserSelectionConfiguratorCore around the current Device, sets the connection type and module
 * order number in the core's Model, resets the core, and returns the base class's created article.
 * CanAddArticle applies the same filter on its own, without building a configurator. Placing
 * articles in rack slots is not supported.
 */
using System;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.IdentConfigurator.Common;
using Cyravex.Talnedor.Product.IdentConfigurator.IdentCommunication;
using Cyravex.ComponentModel;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentFactory
{
    internal class IdentCommunicationDeviceFactory : DeviceFactory
    {
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly ICommercialService _commercialService;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly ITextAppComponent _textAppComponent;
        private readonly IInfoWaitingPopUpService _waitingPopUpService;
        private readonly IXmlResourceService _xmlResourceService;

        public IdentCommunicationDeviceFactory(IProductService productService, ILocaleAppComponent localeAppComponent, ITextAppComponent textAppComponent, IPopupService popupService, ISolutionGraph solutionGraph, IChangeTrackingService changeTrackingService, ICommercialService commercialService, IInfoWaitingPopUpService waitingPopUpService, IDialogService dialogService, IAccessoryTypeService accessoryTypeService, IXmlResourceService xmlResourceService, bool modifyExistingDevice) : base(localeAppComponent, accessoryTypeService, productService, solutionGraph, modifyExistingDevice)
        {
            _textAppComponent = textAppComponent;
            _popupService = popupService;
            _changeTrackingService = changeTrackingService;
            _commercialService = commercialService;
            _waitingPopUpService = waitingPopUpService;
            _dialogService = dialogService;
            _xmlResourceService = xmlResourceService;
        }

        protected override string DeviceType
        {
            get { return "IdentCommunication"; }
        }

        /// <summary>
        /// Returns null without touching any model for an order number that IsCommunicationModule
        /// rejects, so callers must check the result.
        /// </summary>
        public override Article AddArticle(string mlfb)
        {
            if (IsCommunicationModule(mlfb) == false)
            {
                return null;
            }

            FactoryUserSelectionService userSelectionService = new FactoryUserSelectionService(ProductService, SolutionGraph, Device);
            ServiceWrapper serviceWrapper = new ServiceWrapper(ProductService, LocaleAppComponent, _textAppComponent, _popupService, SolutionGraph, Device, _changeTrackingService, _commercialService, _waitingPopUpService, _dialogService, userSelectionService, AccessoryTypeService, _xmlResourceService);

            CommonModelInitializer modelInitializer = new CommonModelInitializer(ProductService);
            IdentCommunicationFactory userSelectionConfiguratorFactory = new IdentCommunicationFactory(serviceWrapper, SolutionGraph, Device);
            UserSelectionConfiguratorCore userSelectionConfigurator = new UserSelectionConfiguratorCore(new IdentPersistenceManagerWithActions(Device, userSelectionService, LocaleAppComponent), _changeTrackingService, userSelectionConfiguratorFactory, modelInitializer, _textAppComponent, _commercialService, _waitingPopUpService, LocaleAppComponent, _dialogService, userSelectionService, false);
            // Reset in finally runs even if writing an option throws; the exception then
            // propagates and no article is returned.
            try
            {
                SetCommunicationModuleAsm456(userSelectionConfigurator.Model, mlfb);
            }
            finally
            {
                userSelectionConfigurator.Reset();
            }
            return GetCreatedArticle(mlfb);
        }

        /// <summary>
        /// Rack slots are not supported for this device type, so every call throws
        /// NotImplementedException.
        /// </summary>
        public override Article AddArticle(Rack rack, string slotName, string mlfb)
        {
            throw new NotImplementedException("DviceType " + DeviceType + " does not support racks.");
        }

        /// <summary>
        /// Same device creation as in the code reader factory; only the type key differs.
        /// </summary>
        public override Device CreateDeviceInternal(Project project, string name)
        {
            Device device = SolutionFactory.CreateDevice(name, DeviceType);
            ProjectHelper.AddDevice(SolutionGraph, project, device);
            return device;
        }

        /// <summary>
        /// Unlike the code reader factory, this ignores what the current Device already holds, so
        /// the check passes again for every further module with an accepted order number.
        /// </summary>
        public override bool CanAddArticle(string articleMlfb)
        {
            return IsCommunicationModule(articleMlfb);
        }

        /// <summary>
        /// Both conditions must hold: the number belongs to the CommunicationModuleAsm456 group,
        /// and ProductService reports its article type as "A".
        /// </summary>
        private bool IsCommunicationModule(string mlfb)
        {
            return ProductService.IsMemberOfArticleGroup(mlfb, "CommunicationModuleAsm456") && ProductService.GetArticleType(mlfb) == "A";
        }

        /// <summary>
        /// The connection type is written before the module order number. If the connection type
        /// option is missing, nothing is set. If only the module option is missing, the connection
        /// type stays changed.
        /// </summary>
        private static void SetCommunicationModuleAsm456(Cyravex.Graph.IGraph model, string mlfb)
        {
            var connectionTypeOption = CommonStructureHelper.GetConnectionTypeOption(model);
            if (connectionTypeOption == null)
            {
                return;
            }
            connectionTypeOption.Value = "RfidConfigurator.CommunicationPage.ConnectionType.NonIoLinkModule";

            var communicationModuleMlfbOption = CommonStructureHelper.GetCommunicationModuleMlfbOption(model);
            if (communicationModuleMlfbOption == null)
            {
                return;
            }
            communicationModuleMlfbOption.Value = mlfb;
        }
    }
}
