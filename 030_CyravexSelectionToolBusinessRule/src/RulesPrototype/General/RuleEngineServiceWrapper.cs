/*
 * Bundles the services that rule prototypes need (product service, solution graph, solution
 * adapter and device factory) into one object that is handed to device wrappers. These four
 * services are fixed at construction. Calculation services are not stored; they are requested from
 * the locator on each call and are always given this wrapper's product service.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using System.Diagnostics.CodeAnalysis;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General
{
	[ExcludeFromCodeCoverage]
    internal class RuleEngineServiceWrapper : IRuleEngineServiceWrapper
    {
        private readonly ICalculationServiceLocator _calculationServiceLocator;

        public RuleEngineServiceWrapper(IProductService productService,
                                        ISolutionGraph solutionGraph,
                                        ICalculationServiceLocator calculationServiceLocator,
                                        ISolutionAdapter solutionAdapter,
                                        IDeviceFactoryService deviceFactoryService)
        {
            ProductService = productService;
            SolutionGraph = solutionGraph;
            _calculationServiceLocator = calculationServiceLocator;
            SolutionAdapter = solutionAdapter;
            DeviceFactoryService = deviceFactoryService;
        }

        public IProductService ProductService { get; }

        public ISolutionGraph SolutionGraph { get; }
        
        public ISolutionAdapter SolutionAdapter { get; }

        public IDeviceFactoryService DeviceFactoryService { get; }

        public ICalculationService GetCalculationService(String deviceType)
        {
            // No caching happens here: two devices with the same type id each trigger their own
            // locator call.
            return _calculationServiceLocator.GetCalculationService(deviceType, ProductService);
        }

        /// <summary>
        /// Although written as a property, it asks the locator on every read, passing the same
        /// product service.
        /// </summary>
        public IDc24VoltCalculationService Dc24VoltCalculationService => _calculationServiceLocator.GetDc24VoltCalculationService(ProductService);
    }
}
