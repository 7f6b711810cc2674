/*
 * Moves the application to an app module for a device. Each routine selects the device in the
 * business state machine, then sends the application state machine a module-selected message. The
 * message uses the portal variant when the current state is ModuleInPortalSelectedState; every
 * other state gets the project variant, except in GoToOrderList. Module ids are fixed names or
 * come from the product application service for the device and solution graph.
 */
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Messages;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.DeviceTypes;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.DesignPatterns;
using Cyravex.Messaging;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Helpers
{
    public static class GoToAppModuleHelper
    {
        public static void GoToConfigurator(
            object sender,
            Device device,
            ISolutionGraph solutionGraph,
            IProductApplicationService productApplicationService,
            IStateMachineClientBusiness stateMachineClientBusiness,
            IStateMachineClientApplication stateMachineClientApplication)
        {
            const string configuratorApp = "Configurator";
            // If no configurator module exists for this device, only the device selection happens,
            // with no state transition.
            var configuratorModule = productApplicationService.GetModule(configuratorApp, device, solutionGraph);
            if (configuratorModule != null)
            {
                stateMachineClientBusiness.SelectDevice(device);

                // The current state is read after SelectDevice, so any state change caused by the
                // selection decides which variant is sent.
                if (stateMachineClientApplication.GetCurrentState() is ModuleInPortalSelectedState)
                {
                    stateMachineClientApplication.Process(new PortalModuleSelectedTechMessage(sender, configuratorModule));
                }
                else
                {
                    stateMachineClientApplication.Process(new ProjectModuleSelectedTechMessage(sender, configuratorModule));
                }
            }
            else
            {
                stateMachineClientBusiness.SelectDevice(device);
            }
        }

        public static void GoToDeviceProperties(
            object sender,
            Device device,
            ISolutionGraph solutionGraph,
            IProductApplicationService productApplicationService,
            IStateMachineClientBusiness stateMachineClientBusiness,
            IStateMachineClientApplication stateMachineClientApplication)
        {
            // Dalrilin is checked first, then Sitop by product type, then power supplies, and any
            // other device gets project device properties.
            var currentApp = "ProjectDeviceProperties";
            // Membership here is tested on the device type id, while the Sitop and power supply
            // checks use the product type.
            var isDalrilinDevice = Dalrilin.All.Contains(device.DeviceTypeId);
            if (isDalrilinDevice)
            {
                currentApp = "DalrilinConfigurator";
            }
            else if ("SitopSystem" == device.ProductType)
            {
                currentApp = "DcUsvConfigurator";
            }
            else if (PowerSupplies.All.Contains(device.ProductType))
            {
                currentApp = "PsuConfigurator";
            }

            // The preferred module is replaced by the first available one when the device offers
            // modules but not that one; for example, a SitopSystem device offering only A and B
            // opens A. When the service lists no modules, the preferred id is kept.
            var availableModuleIds = productApplicationService.GetModules(device, solutionGraph).Select(m => m.ModuleId).ToList();
            if (availableModuleIds.Any() && !availableModuleIds.Contains(currentApp))
            {
                currentApp = availableModuleIds.First();
            }

            stateMachineClientBusiness.SelectDevice(device);
            if (stateMachineClientApplication.GetCurrentState() is ModuleInPortalSelectedState)
            {
                stateMachineClientApplication.Process(new PortalModuleSelectedTechMessage(sender, currentApp));
            }
            else
            {
                stateMachineClientApplication.Process(new ProjectModuleSelectedTechMessage(sender, currentApp));
            }

            // Dalrilin devices also get a message that selects the main module, and it is sent after
            // the state transition.
            if (isDalrilinDevice)
            {
                ServiceLocator.Current.GetInstance<IMessenger>()
                    .Publish(new SelectMainModuleMessage(currentApp));
            }
        }

        /// <summary>
        /// Always targets ArticleSelector, with no check of which modules the device offers.
        /// </summary>
        public static void GoToArticleSelector(
            BaseCommand sender,
            Device device,
            IStateMachineClientBusiness stateMachineClientBusiness,
            IStateMachineClientApplication stateMachineClientApplication)
        {
            stateMachineClientBusiness.SelectDevice(device);
            if (stateMachineClientApplication.GetCurrentState() is ModuleInPortalSelectedState)
            {
                stateMachineClientApplication.Process(new PortalModuleSelectedTechMessage(sender, "ArticleSelector"));
            }
            else
            {
                stateMachineClientApplication.Process(new ProjectModuleSelectedTechMessage(sender, "ArticleSelector"));
            }
        }

        public static void GoToOrderList(
            ISolutionGraph solutionGraph,
            IProductApplicationService productApplicationService,
            IStateMachineClientBusiness stateMachineClientBusiness,
            IStateMachineClientApplication stateMachineClientApplication,
            object sender)
        {
            // The as-cast yields null for states that are not an ApplicationModuleSelectedState,
            // and then neither branch matches.
            var currentAppModuleState = stateMachineClientApplication.GetCurrentState() as ApplicationModuleSelectedState;

            // Unlike the other routines, only portal or project module states send a message, and
            // no device is selected here; any other state leaves the application where it is.
            if (currentAppModuleState is ModuleInPortalSelectedState)
            {
                stateMachineClientApplication.Process(new PortalModuleSelectedTechMessage(sender, "OrderList"));
            }
            else if (currentAppModuleState is ModuleInProjectSelectedState)
            {
                stateMachineClientApplication.Process(new ProjectModuleSelectedTechMessage(sender, "OrderList"));
            }
        }
    }
}
