/*
 * Keeps the transponder device option in step with the solution graph whenever the
 * RfidConfigurator or ReaderMlfb trigger fires. The option's choices are rebuilt from every device
 * of type IdentTransponder. The selection is then forced to the transponder connected to the
 * current device, or cleared when there is none or it is not among the choices.
 */
using Cyravex.Business;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    internal class IdentTransponderDevices : CommonSystemTriggeredAction
    {
        /// <summary>
        /// Queried in Execute for every transponder device; the same graph is also handed to the
        /// base class.
        /// </summary>
        private readonly ISolutionGraph _solutionGraph;

        public IdentTransponderDevices(
            ServiceWrapper serviceWrapper,
            IModelInitializer modelInitializer,
            ISolutionGraph solutionGraph,
            Device currentDevice)
            : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
            _solutionGraph = solutionGraph;
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "RfidConfigurator";
                yield return "ReaderMlfb"; // this is the trigger of IdentTransponderType. // With this reset of IdentTransponderDevices on IdentTransponderType is possible
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // Available Transponder
            // ------------------------------------------------------
            var identTransponderOption = RfidStructureHelper.GetIdentTransponderDeviceOption(model);

            // Choices are device ids, the same kind of value GetConnectedDeviceId returns for the
            // comparison below.
            var availableTransponderIds = _solutionGraph.GetIdentifiables<Device>()
                .Where(device => device.DeviceTypeId == "IdentTransponder")
                .Select(device => device.Id);

            SetAvailableValuesAndTrySelectValue(identTransponderOption, availableTransponderIds);

            var connectedTransponderId = GetConnectedDeviceId("IdentTransponder");

            // This overrides whatever the base call selected. For example, a null or empty
            // connected id, or an id missing from the rebuilt choices, leaves the option empty
            // rather than keeping an earlier pick.
            if (string.IsNullOrEmpty(connectedTransponderId) || !identTransponderOption.AvailableValues.Contains(connectedTransponderId))
            {
                identTransponderOption.ClearValue();
                return;
            }

            if (identTransponderOption.AvailableValues.Contains(connectedTransponderId))
            {
                identTransponderOption.Value = connectedTransponderId;
            }
        }
    }
}
