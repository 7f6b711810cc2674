/*
 * Builds the backplane-bus port view models shown on a device image and pairs those ports into
 * connection view models. GetActionFields creates one port view model per port entry for the slot
 * in meta info. GetActionConnections pairs the ports already present in meta info in three passes:
 * neighbouring slots first, then the interface module's graph connections, then the BA-Send port
 * to the slot-zero port. All three passes share one mutable port list and remove each port they
 * pair, so a port ends up in at most one connection. Both public builders return an empty list
 * when required meta info is missing.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.ActionFields.Connections;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.ActionFields.Fields;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image
{
    public static class ActionFieldsFactory
    {
        /// <summary>
        /// Returns connections only when ActionFields already hold backplane-bus port view models,
        /// so GetActionFields must have run to fill them first.
        /// </summary>
        public static IEnumerable<IActionConnectionPresenter> GetActionConnections(ActionFieldMetaInfo metaInfo)
        {
            // Slot is not required here, but a null or empty ActionFields collection ends the call
            // with an empty list.
            if (!PreCheckMetaInfos(metaInfo, false, true))
            {
                return new List<IActionConnectionPresenter>();
            }

            var connectionViewModels = new List<IActionConnectionPresenter>();
            // True as soon as any BackplaneBusPortViewModel is present; without one the empty list
            // below is returned.
            if (IsEt200AlContextForActionConnections(metaInfo))
            {
                return GetConnectionsEt200AlBackplaneBus(metaInfo);
            }

            return connectionViewModels;
        }

        /// <summary>
        /// Unlike GetActionConnections, this requires a Slot, because the context check reads the
        /// module or rack at that slot.
        /// </summary>
        public static IEnumerable<IActionFieldPresenter> GetActionFields(ActionFieldMetaInfo metaInfo)
        {
            if (!PreCheckMetaInfos(metaInfo, true, false))
            {
                return new List<IActionFieldPresenter>();
            }

            var fieldViewModels = new List<IActionFieldPresenter>();
            if (IsEt200AlContextForActionFields(metaInfo))
            {
                // Adds one port view model per port entry of that type, passing its zero-based
                // index, so three entries give indices 0, 1 and 2.
                for (var i = 0; i < ActionFieldViewModel.GetActionFieldViewModelsOfType(metaInfo, ActionFieldsTypes.BackplaneBusPort).Count(); i++)
                {
                    fieldViewModels.Add(new BackplaneBusPortViewModel(metaInfo, i));
                }
            }

            return fieldViewModels;
        }

        /// <summary>
        /// Solution graph, product service and device are always required; the two flags add the
        /// Slot check and the non-empty ActionFields check for one caller each.
        /// </summary>
        private static bool PreCheckMetaInfos(ActionFieldMetaInfo metaInfo, bool withSlotCheck, bool withActionFieldsCheck)
        {
            if (metaInfo == null)
            {
                return false;
            }

            if (metaInfo.SolutionGraph == null)
            {
                return false;
            }

            if (metaInfo.ProductService == null)
            {
                return false;
            }

            if (null == metaInfo.Device)
            {
                return false;
            }

            if (withSlotCheck && null == metaInfo.Slot)
            {
                return false;
            }

            if (withActionFieldsCheck)
            {
                if (metaInfo.ActionFields == null || !metaInfo.ActionFields.Any())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Only ActionConnectionViewModel instances are resized; other presenters in the sequence
        /// are skipped.
        /// </summary>
        public static void ResizeActionConnection(IEnumerable<IActionConnectionPresenter> connections)
        {
            foreach (var connection in connections.OfType<ActionConnectionViewModel>())
            {
                connection.Resize();
            }
        }

        /// <summary>
        /// Links the first port 0 of a BA-Send article to the port 0 found at slot position 0, from
        /// the ports left over by the earlier passes.
        /// </summary>
        private static IEnumerable<BackplaneBusConnectionViewModel> GetBaSendEt200AlBackplaneBusConnection(ActionFieldMetaInfo metaInfo, IEnumerable<BackplaneBusPortViewModel> busPorts)
        {
            // A sequence that is not an IList becomes empty, so nothing is paired or removed; the
            // caller passes its List, so the removals below reach the caller's list.
            var portItems = busPorts as IList<BackplaneBusPortViewModel> ?? [];

            if (metaInfo == null || !portItems.Any())
            {
                return new List<BackplaneBusConnectionViewModel>();
            }

            var connections = new List<BackplaneBusConnectionViewModel>();

            BackplaneBusPortViewModel baSendPort = null;
            BackplaneBusPortViewModel lastRackPort = null;

            // Ports are read in list order, and reaching a slot-zero port 0 ends the scan, so a
            // BA-Send port listed after it is never found and no connection is made.
            foreach (var portItem in portItems)
            {
                if (baSendPort == null && null != portItem.BusPortArticle && metaInfo.ProductService.IsMemberOfArticleGroup(portItem.BusPortArticle.Mlfb, "BA-Send") && portItem.PortNumber == 0)
                {
                    baSendPort = portItem;
                }
                else if (portItem.MetaInfo.Slot.SlotPositionInRack == 0 && portItem.PortNumber == 0)
                {
                    lastRackPort = portItem;
                    break;
                }
            }

            if (baSendPort == null || lastRackPort == null)
            {
                return new List<BackplaneBusConnectionViewModel>();
            }

            connections.Add(new BackplaneBusConnectionViewModel(metaInfo, baSendPort, lastRackPort, false, true));
            // Removing both ports means no later pass can reuse them.
            portItems.Remove(baSendPort);
            portItems.Remove(lastRackPort);

            return connections;
        }

        /// <summary>
        /// Runs the three pairing passes in a fixed order, and each pass only sees ports that
        /// earlier passes left unpaired.
        /// </summary>
        private static IEnumerable<IActionConnectionPresenter> GetConnectionsEt200AlBackplaneBus(ActionFieldMetaInfo metaInfo)
        {
            if (metaInfo == null)
            {
                return new List<IActionConnectionPresenter>();
            }

            var connections = new List<BackplaneBusConnectionViewModel>();

            // ToList gives a mutable list that every pass shrinks as it pairs ports.
            var portItems = metaInfo.ActionFields.OfType<BackplaneBusPortViewModel>().ToList();

            if (!portItems.Any())
            {
                return connections;
            }

            Business.SelectionTool.Model.Slot imSlot = null;

            // Each slot is compared with its predecessor slot, so pairs run between neighbouring
            // modules in rack order.
            foreach (var rack in metaInfo.Device.GetArticlesUnplugged<Business.SelectionTool.Model.Rack>(metaInfo.SolutionGraph))
            {
                foreach (var slot in rack.GetSlots(metaInfo.SolutionGraph))
                {
                    var preSlot = slot.GetPredecessorSlot(metaInfo.SolutionGraph, true);
                    if (null == preSlot)
                    {
                        continue;
                    }

                    var module = preSlot.PluggedModule(metaInfo.SolutionGraph);
                    if (null == module)
                    {
                        continue;
                    }

                    // An interface module's slot is not paired by neighbour; it is kept for the
                    // graph-based pass, and a later one found in the walk replaces an earlier one.
                    if (metaInfo.ProductService.GetArticleGroupNames(module.Mlfb).Contains("Interfacemodule"))
                    {
                        imSlot = preSlot;
                        continue;
                    }

                    if (!slot.HasModule(metaInfo.SolutionGraph))
                    {
                        continue;
                    }

                    // Port 1 of the predecessor joins port 0 of the current slot; for predecessor
                    // slot 2 and slot 3, slot 2's port 1 connects to slot 3's port 0.
                    var preciousPort = portItems.FirstOrDefault(item => item.PortNumber == 1 && item.MetaInfo.Slot == preSlot);
                    var currentPort = portItems.FirstOrDefault(item => item.PortNumber == 0 && item.MetaInfo.Slot == slot);

                    if (preciousPort == null || currentPort == null)
                    {
                        continue;
                    }

                    connections.Add(new BackplaneBusConnectionViewModel(metaInfo, preciousPort, currentPort));
                    portItems.Remove(preciousPort);
                    portItems.Remove(currentPort);
                }
            }

            // Runs after the neighbour pass, so only ports not yet paired can match an
            // interface-module connection.
            var imConnections = GetImEt200AlBackplaneBusConnection(metaInfo, portItems, imSlot).ToList();
            if (imConnections.Any())
            {
                connections.AddRange(imConnections);
            }

            var baConnections = GetBaSendEt200AlBackplaneBusConnection(metaInfo, portItems).ToList();
            if (baConnections.Any())
            {
                connections.AddRange(baConnections);
            }

            return connections;
        }

        /// <summary>
        /// Turns each graph connection leaving the interface module into a port connection when
        /// both ends match remaining ports.
        /// </summary>
        private static IEnumerable<BackplaneBusConnectionViewModel> GetImEt200AlBackplaneBusConnection(ActionFieldMetaInfo metaInfo, IEnumerable<BackplaneBusPortViewModel> busPorts, Business.SelectionTool.Model.Slot imSlot)
        {
            var portItems = busPorts as IList<BackplaneBusPortViewModel> ?? [];

            if (null == imSlot || metaInfo == null || !portItems.Any())
            {
                return new List<BackplaneBusConnectionViewModel>();
            }

            var imModule = imSlot.PluggedModule(metaInfo.SolutionGraph);
            var connectionLines = metaInfo.SolutionGraph.GetConnections(imModule).ToList();
            var connections = new List<BackplaneBusConnectionViewModel>();

            foreach (var connection in connectionLines)
            {
                // Ports match by number written in invariant culture, so port 1 matches a
                // SubSourceId of "1"; the source must sit in imSlot and the target on the
                // connection's target article.
                var sourcePortItem = portItems.FirstOrDefault(item => item.PortNumber.ToString(System.Globalization.CultureInfo.InvariantCulture) == connection.GetStringProperty("SubSourceId") && item.MetaInfo.Slot == imSlot);
                var targetPortItem = portItems.FirstOrDefault(item => item.PortNumber.ToString(System.Globalization.CultureInfo.InvariantCulture) == connection.GetStringProperty("SubTargetId") && item.BusPortArticle == (Business.SelectionTool.Model.Article)connection.Target);
                if (sourcePortItem != null && targetPortItem != null)
                {
                    var rackSource = sourcePortItem.MetaInfo.Slot.GetRack(metaInfo.SolutionGraph);
                    var rackTarget = targetPortItem.MetaInfo.Slot.GetRack(metaInfo.SolutionGraph);
                    // The flag is true when the two ports sit in different racks.
                    connections.Add(new BackplaneBusConnectionViewModel(metaInfo, sourcePortItem, targetPortItem, rackSource != rackTarget));
                    // Removing matched ports keeps a later graph connection from claiming the same
                    // port.
                    portItems.Remove(sourcePortItem);
                    portItems.Remove(targetPortItem);
                }
            }

            return connections;
        }

        private static bool IsEt200AlContextForActionConnections(ActionFieldMetaInfo metaInfo)
        {
            if (!metaInfo.ActionFields.OfType<BackplaneBusPortViewModel>().Any())
            {
                return false;
            }

            return true;
        }

        private static bool IsEt200AlContextForActionFields(ActionFieldMetaInfo metaInfo)
        {
            // Falls back to the slot's rack when no module is plugged, so an empty slot is judged
            // by its rack.
            var plugedModule = (Business.SelectionTool.Model.Article)metaInfo.Slot.PluggedModule(metaInfo.SolutionGraph) ?? metaInfo.Slot.GetRack(metaInfo.SolutionGraph);
            if (null == plugedModule)
            {
                return false;
            }

            // The article passes if it lists the "ET200_AL" device type or belongs to the BA-Send
            // group; either way ActionFieldsType must also be BackplaneBusPort.
            var deviceType = metaInfo.ProductService.GetDeviceTypeIdsForArticle(plugedModule.Mlfb).FirstOrDefault(item => item == "ET200_AL");
            if (deviceType == null && !metaInfo.ProductService.IsMemberOfArticleGroup(plugedModule.Mlfb, "BA-Send"))
            {
                return false;
            }

            return metaInfo.ActionFieldsType == ActionFieldsTypes.BackplaneBusPort;
        }
    }
}
