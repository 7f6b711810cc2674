/*
 * Decides whether the IO-Link port option is shown and which ports it offers for the reader being
 * configured. Execute runs a chain of checks: the system type must be RFID or handheld, the chosen
 * reader must belong to the IoLink device type, a communication device must be chosen, and at
 * least one port must be free. A failed check hides and clears the option. Free ports are the
 * ports zero to three that the communication module's other IO-Link device connections do not use.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    internal class IoLinkPorts : CommonSystemTriggeredAction
    {
        public IoLinkPorts(
            ServiceWrapper serviceWrapper,
            IModelInitializer modelInitializer,
            ISolutionGraph solutionGraph,
            Device currentDevice)
            : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "IdentCommunicationDevice";
                yield return "ReaderMlfb";
            }
        }

        public override void Execute(
            IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var ioLinkPortOption = CommonStructureHelper.GetIoLinkPortOption(model);

            if (IdentSystemType != IdentSystemType.RfidSystems
                && IdentSystemType != IdentSystemType.HandheldSystems)
            {
                ioLinkPortOption.Visible = false;
                ioLinkPortOption.ClearValue();
                return;
            }

            var readerMlfbOption = RfidStructureHelper.GetReaderMlfbOption(model);

            if (!readerMlfbOption.HasValue)
            {
                ioLinkPortOption.Visible = false;
                ioLinkPortOption.ClearValue();
                return;
            }

            // The reader must be an IO-Link device before any port is offered, whatever
            // communication device is chosen.
            if (!ServiceWrapper.ProductService.IsMemberOfDeviceType(readerMlfbOption.Value, "IoLink"))
            {
                ioLinkPortOption.Visible = false;
                ioLinkPortOption.ClearValue();
                return;
            }

            var identCommunicationDeviceOption = CommonStructureHelper.GetIdentCommunicationDeviceOption(model);

            if (!identCommunicationDeviceOption.HasValue)
            {
                ioLinkPortOption.Visible = false;
                ioLinkPortOption.ClearValue();
                return;
            }

            var availablePorts = GetAvailableIoLinkPortValues(identCommunicationDeviceOption).ToList();

            if (!availablePorts.Any())
            {
                ioLinkPortOption.ClearValue();
                ioLinkPortOption.Visible = false;
                return;
            }

            ioLinkPortOption.Visible = true;

            SetAvailableValuesAndSelectValue(ioLinkPortOption, availablePorts);
        }

        private IEnumerable<string> GetAvailableIoLinkPortValues(UserSelectionConfiguratorOptionalString identCommunicationDevice)
        {
            // The communication device option holds an identifier that is resolved to a Module in
            // the solution graph. An unknown identifier yields no ports.
            var device =
                SolutionGraph.GetIdentifiable<Module>(identCommunicationDevice.Value);

            if (null == device)
            {
                return Enumerable.Empty<string>();
            }

            // The current device's own connection is left out, so its port stays among the
            // choices. Connections without an IoLinkPortNumber are skipped. The remaining numbers
            // become invariant-culture strings so they can be compared with the port names below.
            var occupiedIoLinkPorts =
                ConnectionHelper.GetDirectOutgoingConnections(
                                    SolutionGraph,
                                    device,
                                    conn => conn.ConnectionType == "IoLinkDevice")
                                .Where(c => c.Target as Device != CurrentDevice)

                                .Select(conn => conn.GetProperty("IoLinkPortNumber"))
                                .Where(item => item != null)
                                .Select(p => Convert.ToString(p, CultureInfo.InvariantCulture));

            // Ports are zero-based in the graph but shown one-based. For example, occupied ports 0
            // and 2 leave "1" and "3", which are shown as "2" and "4". Except compares strings, so
            // a stored number counts as occupied only if it formats as a single digit.
            return new[] { "0", "1", "2", "3" }
                   .Except(occupiedIoLinkPorts)
                   .Select(port => (Convert.ToInt32(port) + 1).ToString());
        }
    }
}
