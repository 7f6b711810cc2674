/*
 * Builds the deferred actions that write a device's user selection back into the solution graph.
 * GetActions reads option values from the model as it is enumerated and yields closures chosen by
 * DeviceTypeId. These closures update the device's outgoing connection of a given type, pass on
 * IoLink update actions, or set the no-articles warning flag. ChangeConnection keeps only the
 * first outgoing connection of each type in view. It adds, replaces or removes that connection, or
 * leaves it alone when the target already matches. The solution graph and product service come
 * from the service locator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Graph;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common
{
    internal class IdentPersistenceManagerWithActions : UserSelectionPersistenceManagerWithActions
    {
        private readonly ILocaleAppComponent _localeAppComponent;

        public IdentPersistenceManagerWithActions(Device identifiable, IUserSelectionService userSelectionService,
            ILocaleAppComponent localeAppComponent) : base(identifiable, userSelectionService)
        {
            _localeAppComponent = localeAppComponent;
        }

        private void AddConnection(string targetId, ISolutionGraph solutionGraph, string connectionType)
        {
            // Creates a connection of the given type from this device to the identifiable stored
            // under targetId in the solution graph.
            var connection = SolutionFactory.CreateConnection();
            connection.ConnectionType = connectionType;
            var targetIdentifiable = solutionGraph.GetIdentifiable<Identifiable>(targetId);
            ConnectionHelper.Add(solutionGraph, connection, (Device)Identifiable, targetIdentifiable);
        }

        private void ChangeConnection(string targetId, ISolutionGraph solutionGraph, string connectionType)
        {
            // Only the first outgoing connection of this type is considered; it is the one kept,
            // replaced or removed.
            var connection =
                ConnectionHelper.GetDirectOutgoingConnections(solutionGraph, (Device)Identifiable,
                        c => c.ConnectionType == connectionType)
                    .FirstOrDefault();
            if (null == connection)
            {
                // With no existing connection, a null target means there is nothing to do;
                // otherwise a new connection is added.
                if (null == targetId)
                {
                    return;
                }

                AddConnection(targetId, solutionGraph, connectionType);
                return;
            }

            if (targetId != null)
            {
                // The same target is already connected, so running the action again changes
                // nothing.
                if (connection.Target.Id == targetId)
                {
                    return;
                }

                // The old connection is removed before the new one is added, so the device does
                // not hold two connections of this type.
                solutionGraph.Remove(connection);
                AddConnection(targetId, solutionGraph, connectionType);
            }
            else
            {
                solutionGraph.Remove(connection);
            }
        }

        protected override IEnumerable<Action> GetActions(IGraph model,
            IEnumerable<Tuple<string, int>> mlfbs = null)
        {
            var solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
            var productService = ServiceLocator.Current.GetInstance<IProductService>();
            var device = (Device)Identifiable;
            // RFID systems match both this check and the transponder check below, so they get both
            // a communication and a transponder action.
            if (device.DeviceTypeId == "RfidSystems" || device.DeviceTypeId == "CodeReadingSystems")
            {
                var option =
                    CommonStructureHelper.GetIdentCommunicationDeviceOption(
                        model);
                // The value is captured when the enumerator reaches this point, not when the
                // action runs; a null value makes ChangeConnection drop any existing communication
                // connection.
                var communicationTargetId = option.GetValueOrDefault(null);
                yield return () => ChangeConnection(communicationTargetId, solutionGraph,
                    "IdentCommunication");
            }

            if (device.DeviceTypeId == "RfidSystems" || device.DeviceTypeId == "HandheldSystems")
            {
                var option =
                    RfidStructureHelper
                        .GetIdentTransponderDeviceOption(model);
                var transponderTargetId = option.GetValueOrDefault(null);
                yield return () => ChangeConnection(transponderTargetId, solutionGraph,
                    "IdentTransponder");
                // IoLink actions come after the transponder action and are passed through one at a
                // time.
                foreach (var action in ActionsHelper.UpdateIoLinkAction(model, solutionGraph, device,
                             productService, _localeAppComponent))
                {
                    yield return action;
                }
            }

            if (device.DeviceTypeId == "IdentCommunication")
            {
                var needsArticle = IdentCommunicationNeedsArticle(model);
                // The flag is written as invariant-culture text, so it is "True" or "False" in
                // every locale.
                yield return () => device.SetProperty("ShowNoArticlesWarning", needsArticle.ToString(
                    System.Globalization.CultureInfo.InvariantCulture), true);
            }
        }

        private static bool IdentCommunicationNeedsArticle(IGraph model)
        {
            var connectionType =
                CommonStructureHelper.GetConnectionTypeOption(model);
            // Every connection type except Other and a foreign IO-Link master needs an article, so
            // only those two return false.
            if (connectionType.ValueIsEqualTo("RfidConfigurator.CommunicationPage.ConnectionType.Other"))
            {
                return false;
            }

            if (connectionType.ValueIsEqualTo("RfidConfigurator.CommunicationPage.ConnectionType.ForeignIoLinkMaster"))
            {
                return false;
            }

            return true;
        }
    }
}
