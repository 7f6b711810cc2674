/*
 * Keeps the automatically created 24 V DC network interfaces on an article in step with what the
 * 24 V calculation service requires. The service is fetched from the service locator on each call.
 * An interface counts as automatic only if its network type is "Dc24Volt" or "Dc24VoltRedundancy",
 * its "Dc24VoltInterfaceType" property equals the requested type, and "CreatedByAutoRule" is set.
 * Interfaces that fail this test are never created or removed here. Each method reports whether it
 * changed the graph. The helper also finds the device whose interface powers a given network.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.SelectionTool.Business.Calculation.IndustrialCommunication;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt
{
    public static class Dc24VoltNetworkInterfaceHelper
    {
        /// <summary>
        /// Brings the automatic interfaces of one type up or down to the count the service
        /// requires, and returns true only if it added or removed any.
        /// </summary>
        private static bool CreateOrRemoveNetworkInterface(IProductService productService, ISolutionGraph solutionGraph,
            Article article, string interfaceType)
        {
            IDc24VoltCalculationService service = GetDc24VoltCalculationService(productService);
            List<NetworkInterface> automaticInterfaces =
                GetAutomaticNetworkInterfacesOfType(interfaceType, article, solutionGraph).ToList();

            int numberOfRequiredInterfaces = service.NumberOfNetworkInterfacesNeededForArticle(solutionGraph,
                article, interfaceType);

            // Surplus interfaces are removed starting from the highest PositionInArticle. For
            // example, with 3 present and 2 required, only the one in the highest position goes.
            if (automaticInterfaces.Count > numberOfRequiredInterfaces)
            {
                IEnumerable<NetworkInterface> networkInterfacesWhichShouldBeRemoved = automaticInterfaces
                    .OrderByDescending(x => x.PositionInArticle)
                    .Take(automaticInterfaces.Count - numberOfRequiredInterfaces);
                service.RemoveNetworkInterfaces(solutionGraph, networkInterfacesWhichShouldBeRemoved);
                return true;
            }

            if (automaticInterfaces.Count < numberOfRequiredInterfaces)
            {
                // Creates only the missing ones, e.g. 1 present and 3 required creates 2.
                for (int i = automaticInterfaces.Count; i < numberOfRequiredInterfaces; i++)
                {
                    service.CreateAndGetNetworkInterface(solutionGraph, article, interfaceType);
                }

                return true;
            }

            // The counts match, so the graph is left untouched.
            return false;
        }

        private static IEnumerable<NetworkInterface> GetAutomaticNetworkInterfacesOfType(string interfaceType,
            Article article, ISolutionGraph solutionGraph)
        {
            return article.GetNetworkInterfacesDirect(solutionGraph)
                .Where(ni => IsAutomaticInterface(ni, interfaceType))
                .ToList();
        }

        private static IDc24VoltCalculationService GetDc24VoltCalculationService(IProductService productService)
        {
            return ServiceLocator.Current.GetInstance<CalculationServiceLocator>()
                .GetDc24VoltCalculationService(productService);
        }

        /// <summary>
        /// Reconciles the three automatic interface types in the order redundancy, 1L, then power
        /// supply, and returns true if any step changed something.
        /// </summary>
        public static bool CreateOrRemoveNetworkInterfacesForPowerSupply(IProductService productService,
            ISolutionGraph solutionGraph, Article article)
        {
            // First: add or remove RedundancyInterfaces
            bool changed = CreateOrRemoveNetworkInterface(productService, solutionGraph, article,
                "Dc24VoltRedundancy");

            // The call sits before "|| changed" so it always runs. With the operands swapped,
            // short-circuiting would skip this reconciliation once an earlier step had made a
            // change.
            changed = CreateOrRemoveNetworkInterface(productService, solutionGraph, article,
                          "Dc24Volt1L") || changed;

            // Then: add or remove power supply interfaces
            return CreateOrRemoveNetworkInterface(productService, solutionGraph, article, "Dc24VoltPowerSupply") || changed;
        }

        /// <summary>
        /// Keeps at most one automatic interface of the given type: one is present when
        /// shouldCreate is true and none when it is false.
        /// </summary>
        public static bool CreateOrRemoveNetworkInterfacesForPowerSupply(IProductService productService,
            ISolutionGraph solutionGraph,
            Article article, string interfaceType, bool shouldCreate)
        {
            IEnumerable<NetworkInterface> networkInterfaces = article.GetNetworkInterfacesDirect(solutionGraph);
            List<NetworkInterface> automaticInterfaces = networkInterfaces
                .Where(ni => IsAutomaticInterface(ni, interfaceType))
                .ToList();
            
            IDc24VoltCalculationService service = ServiceLocator.Current.GetInstance<CalculationServiceLocator>().GetDc24VoltCalculationService(productService);
            bool changed = false;

            // Extra duplicates are cleared first, leaving only the first interface in list order.
            if (automaticInterfaces.Count > 1)
            {
                service.RemoveNetworkInterfaces(solutionGraph,
                    automaticInterfaces.Where(aInterface => aInterface != automaticInterfaces.First()));
                changed = true;
            }

            if (automaticInterfaces.Any())
            {
                if (!shouldCreate)
                {
                    // When no interface is wanted, the list gathered at the start is passed to
                    // removal in full.
                    service.RemoveNetworkInterfaces(solutionGraph, automaticInterfaces);
                    changed = true;
                }
            }
            else
            {
                if (shouldCreate)
                {
                    // Only a single interface is ever created here, whatever count the service
                    // would report.
                    service.CreateAndGetNetworkInterface(solutionGraph, article, interfaceType);
                    changed = true;
                }
            }

            return changed;
        }

        private static bool IsAutomaticInterface(NetworkInterface networkInterface, string interfaceType)
        {
            // Only interfaces on the two 24 V network types qualify.
            if (networkInterface.NetworkType != "Dc24Volt" &&
                networkInterface.NetworkType != "Dc24VoltRedundancy")
            {
                return false;
            }

            // The "as string" cast turns a non-string property into null, so it never matches a
            // non-null interface type.
            if (networkInterface.GetProperty("Dc24VoltInterfaceType") as string != interfaceType)
            {
                return false;
            }

            // Interfaces added by hand lack this flag, so the reconciliation never deletes them.
            return networkInterface.GetBooleanProperty("CreatedByAutoRule");
        }

        public static bool IsPowerSupplyingInterface(IProductService productService, ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            IDc24VoltCalculationService service = GetDc24VoltCalculationService(productService);
            // Whether an interface supplies power is left entirely to the calculation service.
            return service.IsPowerSupplyingInterface(solutionGraph, networkInterface);
        }

        public static Device? GetSupplyingPowerSupplyDevice(IProductService productService, ISolutionGraph solutionGraph, Network network)
        {
            // If several interfaces qualify, the first in the order returned by NetworkHelper
            // wins.
            NetworkInterface? supplyingPowerSupplyInterface = NetworkHelper.GetNetworkInterfaces(solutionGraph, network)
                .FirstOrDefault(i => IsPowerSupplyingInterface(productService, solutionGraph, i));

            if (supplyingPowerSupplyInterface == null)
            {
                // A null result means no interface on the network supplies power.
                return null;
            }

            return NetworkHelper.GetDeviceForNetworkInterface(solutionGraph, supplyingPowerSupplyInterface);
        }
    }
}
