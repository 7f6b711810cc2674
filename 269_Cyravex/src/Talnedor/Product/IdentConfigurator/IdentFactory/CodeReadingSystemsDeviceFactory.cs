/*
 * Creates and fills devices of type "CodeReadingSystems" by driving the code reader configurator
 * model rather than editing the device directly. For each added article the factory builds a fresh
 * set of services, a CodeReaderConfiguratorFactory and a UserSelectionConfiguratorCore around the
 * current Device. It then writes default option values into the core's Model graph, choosing them
 * by the article group the order number belongs to, resets the core, and asks the base class for
 * the created article. CanAddArticle builds the same objects to read whether a stationary reader
 * order number is already set. Placing articles in rack slots is not supported.
 */
using System;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator;
using Cyravex.Talnedor.Product.IdentConfigurator.Common;
using Cyravex.ComponentModel;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentFactory
{
    internal class CodeReadingSystemsDeviceFactory : DeviceFactory
    {
        /// <summary>
        /// Default written into the DMC code point size option when a reader from one of the three
        /// stationary groups is added; see SetReaderWithDefaultOptions.
        /// </summary>
        private const double SmallestDistanceForDmc = 1.0;
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly ICommercialService _commercialService;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly ITextAppComponent _textAppComponent;
        private readonly IInfoWaitingPopUpService _waitingPopUpService;
        private readonly IXmlResourceService _xmlResourceService;

        public CodeReadingSystemsDeviceFactory(IProductService productService, ILocaleAppComponent localeAppComponent, ITextAppComponent textAppComponent, IPopupService popupService, ISolutionGraph solutionGraph, IChangeTrackingService changeTrackingService, ICommercialService commercialService, IInfoWaitingPopUpService waitingPopUpService, IDialogService dialogService, IAccessoryTypeService accessoryTypeService, IXmlResourceService xmlResourceService, bool modifyExistingDevice) : base(localeAppComponent, accessoryTypeService, productService, solutionGraph, modifyExistingDevice)
        {
            _textAppComponent = textAppComponent;
            _popupService = popupService;
            _changeTrackingService = changeTrackingService;
            _commercialService = commercialService;
            _waitingPopUpService = waitingPopUpService;
            _dialogService = dialogService;
            _xmlResourceService = xmlResourceService;
        }

        /// <summary>
        /// Device type key passed to SolutionFactory.CreateDevice; it matches the single entry that
        /// CodeReadingSystemsDeviceFactoryPlugin.SupportedDeviceTypes yields.
        /// </summary>
        protected override string DeviceType
        {
            get { return "CodeReadingSystems"; }
        }

        /// <summary>
        /// Adds a reader by order number: the configurator built here works on the current Device,
        /// and the defaults written into its model feed what GetCreatedArticle returns afterwards.
        /// An order number in none of the four reader groups sets no options, but GetCreatedArticle
        /// is still called for it.
        /// </summary>
        public override Article AddArticle(string mlfb)
        {
            FactoryUserSelectionService userSelectionService = new FactoryUserSelectionService(ProductService, SolutionGraph, Device);
            ServiceWrapper serviceWrapper = new ServiceWrapper(ProductService, LocaleAppComponent, _textAppComponent, _popupService, SolutionGraph, Device, _changeTrackingService, _commercialService, _waitingPopUpService, _dialogService, userSelectionService, AccessoryTypeService, _xmlResourceService);
            CommonModelInitializer modelInitializer = new CommonModelInitializer(ProductService);
            CodeReaderConfiguratorFactory userSelectionConfiguratorFactory = new CodeReaderConfiguratorFactory(serviceWrapper, SolutionGraph, Device);
            // Built with a FactoryUserSelectionService and false as the last argument, unlike
            // IdentFactoryHelper.CreateCore, which passes a LocalGraphUserSelectionService and
            // true.
            UserSelectionConfiguratorCore userSelectionConfigurator = new UserSelectionConfiguratorCore(new IdentPersistenceManagerWithActions(Device, userSelectionService, LocaleAppComponent), _changeTrackingService, userSelectionConfiguratorFactory, modelInitializer, _textAppComponent, _commercialService, _waitingPopUpService, LocaleAppComponent, _dialogService, userSelectionService, false);
            // Reset sits in finally, so the configurator is reset even when writing an option
            // throws; the exception then propagates and GetCreatedArticle is skipped.
            try
            {
                SetReaderWithDefaultOptions(userSelectionConfigurator.Model, mlfb);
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
        /// Creates the device with this factory's type key and registers it in the project through
        /// the solution graph.
        /// </summary>
        public override Device CreateDeviceInternal(Project project, string name)
        {
            Device device = SolutionFactory.CreateDevice(name, DeviceType);
            ProjectHelper.AddDevice(SolutionGraph, project, device);
            return device;
        }

        /// <summary>
        /// The four group checks ask ProductService whether the order number belongs to a named
        /// article group. If a number were in a stationary group and in MobileCodeReader,
        /// SetReaderWithDefaultOptions would treat it as stationary.
        /// </summary>
        private bool IsMv420ReaderDevice(string mlfb)
        {
            return ProductService.IsMemberOfArticleGroup(mlfb, "ReaderMv420");
        }

        private bool IsMv440ReaderDevice(string mlfb)
        {
            return ProductService.IsMemberOfArticleGroup(mlfb, "ReaderMv440");
        }

        private bool IsMv500ReaderDevice(string mlfb)
        {
            return ProductService.IsMemberOfArticleGroup(mlfb, "ReaderMv500");
        }

        private bool IsMobileCodeReader(string mlfb)
        {
            return ProductService.IsMemberOfArticleGroup(mlfb, "MobileCodeReader");
        }

        /// <summary>
        /// Returns false once the current device already has a stationary reader order number set.
        /// Otherwise it accepts any order number in one of the four reader groups. With no Device
        /// yet, only the group check runs. Because the stationary check comes first, a mobile
        /// reader is refused too on a device that already holds a stationary one.
        /// </summary>
        public override bool CanAddArticle(string articleMlfb)
        {
            if (Device != null)
            {
                FactoryUserSelectionService userSelectionService = new FactoryUserSelectionService(ProductService, SolutionGraph, Device);
                ServiceWrapper serviceWrapper = new ServiceWrapper(ProductService, LocaleAppComponent, _textAppComponent, _popupService, SolutionGraph, Device, _changeTrackingService, _commercialService, _waitingPopUpService, _dialogService, userSelectionService, AccessoryTypeService, _xmlResourceService);
                CodeReaderConfiguratorFactory userSelectionConfiguratorFactory = new CodeReaderConfiguratorFactory(serviceWrapper, SolutionGraph, Device);
                CommonModelInitializer modelInitializer = new CommonModelInitializer(ProductService);
                UserSelectionConfiguratorCore core = new UserSelectionConfiguratorCore(new IdentPersistenceManagerWithActions(Device, userSelectionService, LocaleAppComponent), _changeTrackingService, userSelectionConfiguratorFactory, modelInitializer, _textAppComponent, _commercialService, _waitingPopUpService, LocaleAppComponent, _dialogService, userSelectionService, false);
                // Only the stationary reader option is examined, so a mobile reader order number
                // already set does not block another article.
                UserSelectionConfiguratorOptionalValueBase stationaryReaderMlfb = CodeReaderStructureHelper.GetStationaryReaderMlfbOption(core.Model);
                if (stationaryReaderMlfb.HasValue)
                {
                    return false;
                }
            }
            return IsMv420ReaderDevice(articleMlfb) || IsMv440ReaderDevice(articleMlfb) || IsMv500ReaderDevice(articleMlfb) || IsMobileCodeReader(articleMlfb);
        }

        /// <summary>
        /// Writes defaults in a fixed order, and each step ends the method if its option is missing
        /// from the model, leaving the earlier values written. Example: an order number in
        /// ReaderMv440 sets StationaryOrMobile to the Stationary key, IdentifyDmc to true, the DMC
        /// code point size to 1.0 and the stationary reader order number to that number. One in
        /// MobileCodeReader only sets the Mobile key and the mobile reader order number.
        /// </summary>
        private void SetReaderWithDefaultOptions(Cyravex.Graph.IGraph model, string mlfb)
        {
            bool isMv420 = IsMv420ReaderDevice(mlfb);
            bool isMv440 = IsMv440ReaderDevice(mlfb);
            bool isMv500 = IsMv500ReaderDevice(mlfb);
            // Order numbers outside all four groups leave the model untouched.
            if (!IsMobileCodeReader(mlfb) && !isMv420 && !isMv440 && !isMv500)
            {
                return;
            }
            var stationaryOrMobileOption = CodeReaderStructureHelper.GetStationaryOrMobileOption(model);
            if (stationaryOrMobileOption == null)
            {
                return;
            }
            // The stationary groups are tested first, so an order number that is also in
            // MobileCodeReader is still configured as stationary.
            if (isMv420 || isMv440 || isMv500)
            {
                stationaryOrMobileOption.Value = "CodeReaderConfigurator.System.StationaryOrMobile.Stationary";
                var identifyDmcOption = CodeReaderStructureHelper.GetIdentifyDmcOption(model);
                // If this option is missing, StationaryOrMobile has already been set to Stationary
                // and stays that way.
                if (identifyDmcOption == null)
                {
                    return;
                }
                identifyDmcOption.Value = true;
                var codePointSizeDmcOption = CodeReaderStructureHelper.GetCodePointSizeDmcOption(model);
                if (codePointSizeDmcOption == null)
                {
                    return;
                }
                // If the stationary reader option is missing, the DMC settings above stay written
                // but no reader order number is recorded.
                codePointSizeDmcOption.Value = SmallestDistanceForDmc;
                var stationaryReaderMlfbOption = CodeReaderStructureHelper.GetStationaryReaderMlfbOption(model);
                if (stationaryReaderMlfbOption == null)
                {
                    return;
                }
                stationaryReaderMlfbOption.Value = mlfb;
            }
            else
            {
                // Mobile readers get none of the DMC defaults; only the mode and the mobile reader
                // order number are written.
                stationaryOrMobileOption.Value = "CodeReaderConfigurator.System.StationaryOrMobile.Mobile";
                var mobileReaderMlfbOption = CodeReaderStructureHelper.GetMobileReaderMlfbOption(model);
                if (mobileReaderMlfbOption == null)
                {
                    return;
                }
                mobileReaderMlfbOption.Value = mlfb;
            }
        }
    }
}
