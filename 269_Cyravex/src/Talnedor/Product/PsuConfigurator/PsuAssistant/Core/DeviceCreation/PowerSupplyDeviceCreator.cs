/*
 * Turns a user selection into a preview power supply, then swaps it in for an existing device.
 * CreateFromUserSelection parses a descriptor and builds the preview. It also parses the network
 * interfaces to connect directly to the new supply and to each selectivity module.
 * PlugResultIntoSolutionGraph hands all of this to a ReplacePowerSupplyCommand. Until
 * CreateFromUserSelection runs, the preview is the empty placeholder and both interface lists are
 * empty, so Result is never null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Cyravex.SelectionTool.Business.Calculation.PowerSupplies;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.DeviceCreation.Commands;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.DeviceCreation
{
    /// <summary>
    /// Acts as a single point of entry, when trying to recreate a PSU. Takes over the main parsing and device generation, before plugging it into the solution graph
    /// </summary>
    internal class PowerSupplyDeviceCreator
    {
        private readonly PowerSupplyBuilder _powerSupplyBuilder;
        private readonly PsuAssistantUserSelectionParser _parser;
        private readonly Device _currentDevice;
        private readonly ISolutionGraph _solutionGraph;

        /// <summary>
        /// Replaced on each CreateFromUserSelection call, which drops the earlier preview.
        /// </summary>
        private PowerSupplyBuildingResult _previewPowerSupply;
        private IEnumerable<Tuple<Article, IEnumerable<NetworkInterface>>> _selectivityModulesToConsumerNetworkInterfacesMapping;
        private IEnumerable<NetworkInterface> _directlyConnectedToPsuNetworkInterfaces;
        private readonly RedundancyUpdater _redundancyUpdater;

        public PowerSupplyDeviceCreator(PowerSupplyBuilder powerSupplyBuilder, RedundancyUpdater redundancyUpdater, PsuAssistantUserSelectionParser parser, Device currentDevice, ISolutionGraph solutionGraph)
        {
            _powerSupplyBuilder = powerSupplyBuilder;
            _redundancyUpdater = redundancyUpdater;
            _parser = parser;
            _currentDevice = currentDevice;
            _solutionGraph = solutionGraph;
            // EmptyPowerSupplyBuildingResult resolves its device factory service through the
            // service locator, so constructing this class needs that service registered.
            _previewPowerSupply = new EmptyPowerSupplyBuildingResult();
            _directlyConnectedToPsuNetworkInterfaces = Enumerable.Empty<NetworkInterface>();
            _selectivityModulesToConsumerNetworkInterfacesMapping = Enumerable.Empty<Tuple<Article, IEnumerable<NetworkInterface>>>();
        }
        
        public IPowerSupplyArticleList Result => _previewPowerSupply;

        public void CreateFromUserSelection(IGraph userSelectionModel)
        {
            var psuDescriptor = _parser.ParseDescriptor(userSelectionModel, _currentDevice.Name);
            // Must run before the mapping below, which reads the selectivity articles of this new
            // preview.
            _previewPowerSupply = _powerSupplyBuilder.CreateDevice(psuDescriptor);
            _directlyConnectedToPsuNetworkInterfaces = _parser.ParseDirectlyConnectedToPsuNetworkInterfaces(userSelectionModel, _currentDevice, _solutionGraph);
            // The mapping method is an iterator, so only an unevaluated sequence is stored here.
            // Parsing and pairing happen each time it is enumerated, using the preview current at
            // that moment.
            _selectivityModulesToConsumerNetworkInterfacesMapping = ParseSelectivityModuleToConsumerMapping(userSelectionModel, psuDescriptor);
        }

        private IEnumerable<Tuple<Article, IEnumerable<NetworkInterface>>> ParseSelectivityModuleToConsumerMapping(IGraph userSelectionModel, PowerSupplyDescriptor descriptor)
        {
            var mlfbsToInterfaceMapping = _parser.ParseSelectivityModulesToConsumerNetworkInterfacesMapping(
                userSelectionModel,
                descriptor.SelectedProductLineDeviceTypeId,
                _currentDevice,
                _solutionGraph).ToList();

            // Pairs by position: the i-th parsed entry gets the i-th created selectivity article,
            // and the parsed Item1 is ignored. With two entries and two modules there are two
            // tuples. With more entries than modules, indexing throws. With fewer entries, the
            // extra modules stay unmapped.
            var selectivityModules = _previewPowerSupply.SelectivityArticles.ToList();

            for (var i = 0; i < mlfbsToInterfaceMapping.Count; i++)
            {
                yield return new Tuple<Article, IEnumerable<NetworkInterface>>(selectivityModules[i], mlfbsToInterfaceMapping[i].Item2);
            }
        }

        public Device PlugResultIntoSolutionGraph()
        {
            // PowerSupplyToReplace is the original device, and Execute is called with null.
            new ReplacePowerSupplyCommand
                {
                    NewPowerSupply = _previewPowerSupply.Device,
                    NewPowerSupplyDeviceGraph = _previewPowerSupply.DeviceGraph,
                    DirectlyConnectedToPsuNetworkInterfaces = _directlyConnectedToPsuNetworkInterfaces,
                    SelectivityArticlesToConsumerNetworkInterfacesMapping = _selectivityModulesToConsumerNetworkInterfacesMapping,
                    PowerSupplyToReplace = _currentDevice,
                    RedundancyUpdater = _redundancyUpdater
                }
                .Execute(null);

            // Returns the device passed to the constructor, not the preview device.
            return _currentDevice;
        }
    }
}
