/*
 * Builds the per-device configurator pieces from a ServiceWrapper. CreateFactory picks the
 * configurator factory that matches the device's type key, and CreateCore wraps a given factory in
 * a UserSelectionConfiguratorCore bound to the device. Unlike the device factories, the core built
 * here reads user selections through a LocalGraphUserSelectionService over the wrapper's global
 * solution graph.
 */
using Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator;
using Cyravex.Talnedor.Product.IdentConfigurator.Common;
using Cyravex.Talnedor.Product.IdentConfigurator.IdentCommunication;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator;

namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentFactory
{
    internal static class IdentFactoryHelper
    {
        /// <summary>
        /// Returns null when serviceWrapper is null instead of building a core. The last
        /// constructor argument is true here, whereas both device factories pass false.
        /// </summary>
        public static UserSelectionConfiguratorCore CreateCore(Device device, ServiceWrapper serviceWrapper, IUserSelectionConfiguratorFactory userSelectionConfiguratorFactory)
        {
            if (null == serviceWrapper)
            {
                return null;
            }
            CommonModelInitializer modelInitializer = new CommonModelInitializer(serviceWrapper.ProductService);
            LocalGraphUserSelectionService userSelectionService = new LocalGraphUserSelectionService(serviceWrapper.GlobalSolutionGraph, serviceWrapper.ProductService, device);
            var configurator = new UserSelectionConfiguratorCore(new IdentPersistenceManagerWithActions(device, userSelectionService, serviceWrapper.LocaleAppComponent), serviceWrapper.ChangeTrackingService, userSelectionConfiguratorFactory, modelInitializer, serviceWrapper.TextAppComponent, serviceWrapper.CommercialService, serviceWrapper.WaitingPopUpService, serviceWrapper.LocaleAppComponent,  serviceWrapper.DialogService, userSelectionService, true);
            return configurator;
        }

        /// <summary>
        /// Three type keys map to RfidConfiguratorFactory and one maps to
        /// IdentCommunicationFactory; every other key, including "CodeReadingSystems", falls to the
        /// default branch.
        /// </summary>
        public static IUserSelectionConfiguratorFactory CreateFactory(Device device, ServiceWrapper serviceWrapper)
        {
            IUserSelectionConfiguratorFactory userSelectionConfiguratorFactory;
            switch (device.DeviceTypeId)
            {
                case "IdentCommunication":
                    userSelectionConfiguratorFactory = new IdentCommunicationFactory(serviceWrapper, serviceWrapper.GlobalSolutionGraph, device);
                    break;
                case "RfidSystems":
                case "IdentTransponder":
                case "HandheldSystems":
                    userSelectionConfiguratorFactory = new RfidConfiguratorFactory(serviceWrapper, serviceWrapper.GlobalSolutionGraph, device);
                    break;
                // A null DeviceTypeId also reaches this branch, since a switch on a null string
                // matches no case label.
                default:
                    userSelectionConfiguratorFactory = new CodeReaderConfiguratorFactory(serviceWrapper, serviceWrapper.GlobalSolutionGraph, device);
                    break;
            }
            return userSelectionConfiguratorFactory;
        }
    }
}
