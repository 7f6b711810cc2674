/*
 * Resolves pairs of order number and visibility flag for an ident device, taken either from model
 * options or from the solution graph around the current device. TryGetConnection finds the one
 * connection of a given type, in either direction. GetUserSelectionFromTarget then reads the
 * persisted user selections of the device at the far end, and the option getters pick a key from
 * them by suffix. Whenever a step finds nothing, the result is an empty string with false.
 * IdentSystemType is fixed once in the constructor from the current device's type id, and
 * GetOptionValueAndVisibility uses it to decide between an unset model option and the connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Business.SelectionTool.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
    internal abstract class CommonSystemTriggeredAction : IdentTriggeredActionBase
    {
        protected CommonSystemTriggeredAction(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice)
            : base(serviceWrapper, modelInitializer)
        {
            SolutionGraph = solutionGraph;
            CurrentDevice = currentDevice;
            // GetIdentTypeSystem reads CurrentDevice, so the device must be assigned before this
            // call.
            this.IdentSystemType = GetIdentTypeSystem();
        }

        protected Device CurrentDevice { get; }
        public IdentSystemType IdentSystemType { get; }
        protected ISolutionGraph SolutionGraph { get; }

        protected Tuple<string, bool> GetAntennaOptionFromConnection()
        {
            return GetOptionFromTransponderConnection("AntennaMlfb");
        }

        protected Tuple<string, bool> GetCommunicationOptionFromConnection()
        {
            // The connection may point into or out of the current device; if one of each direction
            // exists, TryGetConnection throws instead of choosing.
            var communicationConnection = TryGetConnection("IdentCommunication");
            if (communicationConnection == null)
            {
                return Tuple.Create(string.Empty, false);
            }

            var communicationDevice = SolutionGraph.GetIdentifiable<Device>(communicationConnection.Target.Id);
            // A communication device answers through its own stored selections. Any other target
            // is tried as an article, whose Mlfb counts as visible.
            if (null != communicationDevice && communicationDevice.DeviceTypeId == "IdentCommunication")
            {
                // This resolves the connection again by type rather than reusing
                // communicationConnection, and so reaches the same target device.
                var userSelection = GetUserSelectionFromTarget("IdentCommunication");
                if (!userSelection.Any())
                {
                    return Tuple.Create(string.Empty, false);
                }

                return GetCommunicationOptionFromUserSelections(userSelection);
            }

            var communicationArticle = SolutionGraph.GetIdentifiable<Article>(communicationConnection.Target.Id);
            if (null != communicationArticle)
            {
                return Tuple.Create(communicationArticle.Mlfb, true);
            }
            return Tuple.Create(string.Empty, false);
        }

        /// <summary>
        /// This follows the same steps as GetCommunicationOptionFromConnection but starts from the
        /// id stored in the model option. The user selections are still read from the device
        /// reached over the IdentCommunication connection, not from the device the option names.
        /// </summary>
        protected Tuple<string, bool> GetCommunicationOption(UserSelectionConfiguratorOptionalString identCommunicationOption)
        {
            if (!identCommunicationOption.HasValue)
            {
                return Tuple.Create(string.Empty, false);
            }

            var device = SolutionGraph.GetIdentifiable<Device>(identCommunicationOption.Value);
            if (null != device && device.DeviceTypeId == "IdentCommunication")
            {
                var userSelection = GetUserSelectionFromTarget("IdentCommunication");
                if (!userSelection.Any())
                {
                    return Tuple.Create(string.Empty, false);
                }

                return GetCommunicationOptionFromUserSelections(userSelection);
            }

            var article = SolutionGraph.GetIdentifiable<Article>(identCommunicationOption.Value);
            if (null != article)
            {
                return Tuple.Create(article.Mlfb, true);
            }
            return Tuple.Create(string.Empty, false);
        }

        public static Tuple<string, bool> GetCommunicationOptionFromUserSelections(List<KeyValuePair<string, string>> userSelection)
        {
            // First throws if no key ends with ConnectionType, so a non-empty list must still
            // contain that key; the same applies to the module key below.
            var connectionSelection = userSelection.First(item => item.Key.EndsWith("ConnectionType"));

            if (connectionSelection.Value == null)
            {
                return Tuple.Create(string.Empty, false);
            }

            // Only two connection types make the module visible. A value ending in NonIoLinkModule
            // gives (mlfb, true), while any other non-null type gives (mlfb, false).
            var visible = connectionSelection.Value == "RfidConfigurator.CommunicationPage.ConnectionType.NonIoLinkModule"
                          || connectionSelection.Value == "RfidConfigurator.CommunicationPage.ConnectionType.SiemensIoLinkMaster";

            return Tuple.Create(
                userSelection.First(item => item.Key.EndsWith("CommunicationModuleMlfb", StringComparison.InvariantCulture)).Value ?? string.Empty, visible);
        }

        /// <summary>
        /// Unlike TryGetConnection, this only looks at outgoing connections and returns an empty
        /// string instead of null when there is none.
        /// </summary>
        protected string GetConnectedDeviceId(string connectionType)
        {
            var connection =
                SolutionGraph.GetDirectOutgoingConnections(
                    CurrentDevice, conn => conn.ConnectionType == connectionType)
                    .FirstOrDefault();
            if (connection == null)
            {
                return string.Empty;
            }

            return connection.Target.Id;
        }

        /// <summary>
        /// The model's module option comes first, with the connection as its fallback. If that pair
        /// is hidden or empty, the IdentCommunication device option decides. For example, no module
        /// option plus a connection to an article with Mlfb X gives (X, true); if there is no such
        /// article, the result is (empty, false) and the device option is tried.
        /// </summary>
        protected virtual Tuple<string, bool> GetCommunicationModuleAndVisiblity(IGraph model)
        {
            var optionFromConnection = GetOptionValueAndVisibility(CommonStructureHelper.GetCommunicationModuleMlfbOption(model), GetCommunicationOptionFromConnection);
            if (!optionFromConnection.Item2 || string.IsNullOrEmpty(optionFromConnection.Item1))
            {
                var identCommunicationOption = CommonStructureHelper.GetIdentCommunicationDeviceOption(model);
                return GetCommunicationOption(identCommunicationOption);
            }

            return optionFromConnection;
        }

        /// <summary>
        /// Any type id not listed falls back to IdentPlantConfiguration, which keeps unset model
        /// options authoritative in GetOptionValueAndVisibility.
        /// </summary>
        private IdentSystemType GetIdentTypeSystem()
        {
            switch (CurrentDevice.DeviceTypeId)
            {
                case "IdentPlantConfiguration":
                    return IdentSystemType.IdentPlantConfiguration;

                case "IdentCommunication":
                    return IdentSystemType.IdentCommunication;

                case "IdentTransponder":
                    return IdentSystemType.IdentTransponder;

                case "RfidSystems":
                    return IdentSystemType.RfidSystems;

                case "CodeReadingSystems":
                    return IdentSystemType.CodeReaderSystems;

                case "HandheldSystems":
                    return IdentSystemType.HandheldSystems;

                default:
                    return IdentSystemType.IdentPlantConfiguration;
            }
        }

        /// <summary>
        /// Keys are matched by suffix and the first match wins. A missing key yields a default pair
        /// whose Value is null, which ends in (empty, false).
        /// </summary>
        private Tuple<string, bool> GetOptionFromTransponderConnection(string optionName)
        {
            var userSelection = GetUserSelectionFromTarget("IdentTransponder");
            if (!userSelection.Any())
            {
                return Tuple.Create(string.Empty, false);
            }

            var selectedOption = userSelection.FirstOrDefault(item => item.Key.EndsWith(optionName));
            if (selectedOption.Value == null)
            {
                return Tuple.Create(string.Empty, false);
            }

            return Tuple.Create(selectedOption.Value, true);
        }

        /// <summary>
        /// The order of checks is: a set option wins with its own Visible flag, and a missing
        /// option defers to the connection. An option that exists but is unset keeps its own
        /// visibility with an empty value for plant configurations and defers to the connection
        /// otherwise. Example: an unset option with Visible true in a plant configuration gives
        /// ("", true).
        /// </summary>
        protected Tuple<string, bool> GetOptionValueAndVisibility(UserSelectionConfiguratorOptionalString option, Func<Tuple<string, bool>> getOptionFromConnection)
        {
            if (option != null && option.HasValue)
            {
                return Tuple.Create(option.Value, option.Visible);
            }

            if (option == null)
            {
                return getOptionFromConnection();
            }

            if (IdentSystemType == IdentSystemType.IdentPlantConfiguration)
            {
                return Tuple.Create(option.HasValue ? option.Value : string.Empty, option.Visible);
            }

            return getOptionFromConnection();
        }

        protected Tuple<string, bool> GetReaderOptionFromConnection()
        {
            return GetOptionFromTransponderConnection("ReaderMlfb");
        }

        protected Tuple<string, bool> GetTransponderOptionFromConnection()
        {
            return GetOptionFromTransponderConnection("TransponderMlfb");
        }

        /// <summary>
        /// This returns an empty list when the connection is missing or its target is not a Device,
        /// so callers can test with Any() before reading keys.
        /// </summary>
        protected List<KeyValuePair<string, string>> GetUserSelectionFromTarget(string connectionType)
        {
            var connection = TryGetConnection(connectionType);
            if (null == connection)
            {
                return new();
            }

            var targetIdentifiable = SolutionGraph.GetIdentifiable<Device>(connection.Target.Id);
            if (null == targetIdentifiable)
            {
                return new();
            }

            return UserSelectionPersistenceHelper.GetUserSelections(
                    targetIdentifiable, d => Enumerable.Empty<KeyValuePair<string, string>>(), "UserSelections")
                .ToList();
        }

        /// <summary>
        /// Only the first match in each direction is considered. Having both an outgoing and an
        /// incoming connection of one type counts as a modelling error and throws. With neither,
        /// the result is null.
        /// </summary>
        protected Connection TryGetConnection(string connectionType)
        {
            var outgoingConnection =
                SolutionGraph.GetDirectOutgoingConnections(CurrentDevice, conn => conn.ConnectionType == connectionType).FirstOrDefault();
            var incomingModuleConnection =
                SolutionGraph.GetDirectIncomingConnections(CurrentDevice, conn => conn.ConnectionType == connectionType).FirstOrDefault();
            if (null != outgoingConnection && null != incomingModuleConnection)
            {
                throw new IdentConfiguratorException("Two same Ident-Connections. It is not allowed. Check where are: " + connectionType + " made.");
            }

            if (null == outgoingConnection)
            {
                outgoingConnection = incomingModuleConnection;
            }

            return outgoingConnection;
        }
    }
}
