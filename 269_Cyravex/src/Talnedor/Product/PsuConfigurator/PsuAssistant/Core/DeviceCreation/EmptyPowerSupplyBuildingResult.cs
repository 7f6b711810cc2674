/*
 * Builds a placeholder build result whose graph holds an "unspecified" power supply device with
 * one fixed article and its default accessories, so callers have a device and graph before any
 * user selection is built. The public constructor gets the device factory service from the service
 * locator. The private one builds the graph and takes its first Device. All three article lists
 * are empty, and PowerSupplyArticles always returns nothing.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.ServiceLocation;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.DeviceCreation
{
    internal class EmptyPowerSupplyBuildingResult : PowerSupplyBuildingResult
    {
        public EmptyPowerSupplyBuildingResult() : this(ServiceLocator.Current.GetInstance<IDeviceFactoryService>()) { }

        /// <summary>
        /// The base receives a null device and graph because Device and DeviceGraph are overridden
        /// below with the values built here.
        /// </summary>
        private EmptyPowerSupplyBuildingResult(IDeviceFactoryService deviceFactoryService) : base(null, null, Enumerable.Empty<Article>(), Enumerable.Empty<Article>(), Enumerable.Empty<Article>())
        {
            var deviceGraph = CreateUnspecifiedPsuDeviceGraph(deviceFactoryService);
            this.DeviceGraph = deviceGraph;
            // First() throws if the reduced graph contains no Device.
            this.Device = deviceGraph.GetIdentifiables<Device>().First();
        }

        public override Device Device { get; }

        public override ISolutionGraph DeviceGraph { get; }

        private static ISolutionGraph CreateUnspecifiedPsuDeviceGraph(IDeviceFactoryService deviceFactoryService)
        {
            var emptyDeviceGraph = (ISolutionGraph) new SolutionGraphFactory().CreateGraph();
            var factory = deviceFactoryService.GetFactory("PowerSupply", emptyDeviceGraph);

            // A Solution must exist before CreateDevice, which takes it from GetSolution on the
            // next lines.
            emptyDeviceGraph.Add(new Solution("tempForFactory"));
            
            var solution = emptyDeviceGraph.GetSolution();
            var device = factory.CreateDevice(solution, "unspecified");
            var article = factory.AddArticle("TALNEDOR_0000012");
            factory.AddDefaultAccessories(article);
            
            // Only what is reached by following outgoing edges from the device is returned.
            return emptyDeviceGraph.CreateSubGraphFromOutgoingEdges(device);
        }

        /// <summary>
        /// Overrides the base Mlfb lookup, so the placeholder article is never reported as a power
        /// supply article.
        /// </summary>
        public override IEnumerable<Article> PowerSupplyArticles => Enumerable.Empty<Article>();
    }
}
