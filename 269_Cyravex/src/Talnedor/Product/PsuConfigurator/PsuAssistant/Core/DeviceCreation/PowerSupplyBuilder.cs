/*
 * Builds a new power supply device graph from a PowerSupplyDescriptor. CreateDevice makes a fresh
 * graph and gets a device factory for the selected product line and that graph. It adds a
 * solution, the device and the main module with default accessories, then writes the descriptor's
 * settings as device properties. It then adds selectivity modules, power-failure bridging articles
 * and redundancy modules through the same factory, in that order. The redundancy updater runs on
 * the full graph, which is then cut down to the device's outgoing subgraph and returned together
 * with the three article lists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.SelectionTool.Business.Calculation.PowerSupplies;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.DeviceCreation
{
    internal class PowerSupplyBuilder
    {
        private readonly IDeviceFactoryService _deviceFactoryService;
        private readonly IProductService _productService;
        private readonly RedundancyUpdater _redundancyUpdater;

        public PowerSupplyBuilder(IDeviceFactoryService deviceFactoryService, IProductService productService, RedundancyUpdater redundancyUpdater)
        {
            _deviceFactoryService = deviceFactoryService;
            _productService = productService;
            _redundancyUpdater = redundancyUpdater;
        }

        public PowerSupplyBuildingResult CreateDevice(PowerSupplyDescriptor descriptor)
        {
            // Each call builds into a new graph, so successive results share no graph.
            var createdPsuDeviceGraph = (ISolutionGraph) new SolutionGraphFactory().CreateGraph();
            var deviceFactory = _deviceFactoryService.GetFactory(descriptor.SelectedProductLineDeviceTypeId, createdPsuDeviceGraph);
            var createdPowerSupply = CreateDeviceAndPsuModule(descriptor, createdPsuDeviceGraph, deviceFactory);
            
            // Runs before the redundancy step, so the auto-redundancy flag and the other
            // properties are already on the device when the redundancy updater is called.
            SetProperties(descriptor, createdPowerSupply);

            var createdSelectivityArticles = CreateSelectivityArticles(descriptor, deviceFactory);
            var createdPowerFailureBridgingArticles = CreatePowerFailureBridgingArticles(descriptor, deviceFactory);
            var createdRedundancyArticles = CreateRedundancyArticlesAndNetwork(descriptor, deviceFactory, createdPsuDeviceGraph, createdPowerSupply);

            // Reduction comes last, after every article is added and the updater has run on the
            // complete graph.
            createdPsuDeviceGraph = ReduceGraphToDeviceAndChildren(createdPsuDeviceGraph, createdPowerSupply);

            return new PowerSupplyBuildingResult(createdPowerSupply, createdPsuDeviceGraph, createdSelectivityArticles, createdRedundancyArticles, createdPowerFailureBridgingArticles);
        }

        private static Device CreateDeviceAndPsuModule(PowerSupplyDescriptor descriptor, ISolutionGraph createdPsuDeviceGraph, IDeviceFactory deviceFactory)
        {
            // The solution must be in the graph before CreateDevice, which receives it through
            // GetSolution.
            createdPsuDeviceGraph.Add(new Solution("PsuAssistantConfiguredPsuSolution"));
            var solution = createdPsuDeviceGraph.GetSolution();
            var createdPowerSupply = deviceFactory.CreateDevice(solution, descriptor.Name);
            // The main module is added right after the device, before any optional modules.
            var psuModule = deviceFactory.AddArticle(descriptor.SelectedPowerSupplyMlfb);
            
            deviceFactory.AddDefaultAccessories(psuModule);

            return createdPowerSupply;
        }

        private IEnumerable<Article> CreatePowerFailureBridgingArticles(PowerSupplyDescriptor descriptor, IDeviceFactory deviceFactory)
        {
            var createdArticles = new List<Article>();
            // The descriptor has no default for this sequence, so a null value throws here. The
            // same holds for the selectivity and redundancy lists below.
            var upsArticles = descriptor.PowerFailureBridgingArticles.ToList();

            foreach (var upsArticle in upsArticles)
            {
                var createdUpsArticle = deviceFactory.AddArticle(upsArticle.ArticleNumber);
                // The sub-selection is stored only when it is non-empty, so an article without one
                // gets no UserSelections property here.
                if (!string.IsNullOrEmpty(upsArticle.SubUserSelection))
                {
                    createdUpsArticle.SetProperty("UserSelections", upsArticle.SubUserSelection);
                }
                // Accessory counts are expanded into repeated article numbers, one entry per unit
                // to add.
                var accessories = GetPowerFailureBridgingAccessories(upsArticle);
                deviceFactory.AddAccessories(createdUpsArticle, accessories);
                createdArticles.Add(createdUpsArticle);
            }

            return createdArticles;
        }

        private IEnumerable<Article> CreateRedundancyArticlesAndNetwork(PowerSupplyDescriptor descriptor, IDeviceFactory deviceFactory, ISolutionGraph createdPsuDeviceGraph, Device createdPowerSupply)
        {
            var createdRedundancyArticles = new List<Article>();

            foreach (var mlfb in descriptor.RedundancyModuleMlfbs.ToList())
            {
                var createdModule = deviceFactory.AddArticle(mlfb);
                deviceFactory.AddDefaultAccessories(createdModule);
                createdRedundancyArticles.Add(createdModule);
            }

            // Called even when no redundancy modules were added, and on the unreduced graph that
            // still contains the solution.
            _redundancyUpdater.UpdatePowerSupply(createdPowerSupply, createdPsuDeviceGraph);

            return createdRedundancyArticles;
        }

        private static IEnumerable<Article> CreateSelectivityArticles(PowerSupplyDescriptor descriptor, IDeviceFactory deviceFactory)
        {
            var createdSelectivityModules = new List<Article>();

            foreach (var selectivityModuleMlfb in descriptor.SelectivityModuleMlfbs.ToList())
            {
                var createdSelectivityModule = deviceFactory.AddArticle(selectivityModuleMlfb);
                deviceFactory.AddDefaultAccessories(createdSelectivityModule);
                createdSelectivityModules.Add(createdSelectivityModule);
            }

            return createdSelectivityModules;
        }

        private IEnumerable<string> GetPowerFailureBridgingAccessories(IUpsArticle upsArticle)
        {
            // An accessory with Count 3 yields its article number three times and Count 0 yields
            // none. A negative Count makes Enumerable.Repeat throw.
            return upsArticle.Accessories.SelectMany(article => Enumerable.Repeat(article.ArticleNumber, article.Count));
        }

        private static ISolutionGraph ReduceGraphToDeviceAndChildren(ISolutionGraph createdPsuDeviceGraph, Device createdPowerSupply)
        {
            return createdPsuDeviceGraph.CreateSubGraphFromOutgoingEdges(createdPowerSupply);
        }

        private static void SetProperties(PowerSupplyDescriptor descriptor, Device createdPowerSupply)
        {
            Dc24VoltNetworkHelper.SetHasAutoRedundancyProperty(createdPowerSupply, descriptor.ShouldCreateRedundant);
            // Invariant culture keeps a reserve of 2.5 as "2.5" whatever the current culture's
            // decimal separator.
            createdPowerSupply.SetProperty("LoadCurrentReserve", descriptor.Reserve.ToString(CultureInfo.InvariantCulture));
            createdPowerSupply.SetProperty("Dc24VoltConcurrencyFactor", descriptor.ConcurrencyFactorInPercent.ToString());
            
            // Copied as key/value pairs after the fixed properties. The dictionary defaults to
            // empty, so this loop does nothing unless a caller fills it.
            foreach (var powerFailureBridgingProperty in descriptor.PowerFailureBridgingProperties)
            {
                createdPowerSupply.SetProperty(powerFailureBridgingProperty.Key, powerFailureBridgingProperty.Value);
            }
        }
    }
}
