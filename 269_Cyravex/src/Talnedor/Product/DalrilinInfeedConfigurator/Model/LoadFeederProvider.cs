/*
 * Gathers load feeders from three sources and wraps each in an ILoadFeeder sharing the same
 * solution graph, product service and compatibility checker. The sources are IEC feeders from the
 * main circuit environment that contain a motor starter protector, solution-graph devices of type
 * "LoadFeeder", and motor starter protectors that sit in no IEC feeder. The results are deferred
 * LINQ sequences, so the sources are queried again each time they are enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Plugin.Product.LoadFeeder;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model.LoadFeeders;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model
{
    internal class LoadFeederProvider : ILoadFeederProvider
    {
        private readonly IProductService _productService;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IInternalMainCircuitEnvironment _mainCircuitEnvironment;
        private readonly ICompatibilityChecker _compatibilityChecker;

        public LoadFeederProvider(IProductService productService, ISolutionGraph solutionGraph, IInternalMainCircuitEnvironment mainCircuitEnvironment, ICompatibilityChecker compatibilityChecker)
        {
            _productService = productService;
            _solutionGraph = solutionGraph;
            _mainCircuitEnvironment = mainCircuitEnvironment;
            _compatibilityChecker = compatibilityChecker;
        }

        public IEnumerable<ILoadFeeder> GetAllLoadFeeders()
        {
            var iecLoadFeeders = _mainCircuitEnvironment.GetAllIecFeeders()
                .Where(HasMotorStarterProtector)
                .Select(f => new IecLoadFeeder(f, _solutionGraph, _productService, _compatibilityChecker));
            var starterLoadFeeder = _solutionGraph.GetDevices()
                .Where(d => d.DeviceTypeId == "LoadFeeder")
                .Select(f => new StarterSolution(f, _solutionGraph, _productService, _compatibilityChecker));
            var starterProtectors = FindStandaloneMotorStarterProtectors().Select(msp => new MotorStarterProtector(msp, _solutionGraph, _productService, _compatibilityChecker));


            // The explicit type argument merges the three wrapper types into one ILoadFeeder
            // sequence: IEC feeders first, then starter solutions, then standalone protectors.
            return iecLoadFeeders.Concat<ILoadFeeder>(starterLoadFeeder).Concat(starterProtectors);
        }

        private IEnumerable<Device> FindStandaloneMotorStarterProtectors()
        {
            // This sequence is not materialized, so each Contains check below re-queries the
            // devices of every IEC feeder.
            var mspInIecFeeders = _mainCircuitEnvironment.GetAllIecFeeders()
                .SelectMany(f => _solutionGraph.GetDevices(f))
                .Where(d => d.DeviceTypeId == "MotorStarterProtector");
            var mspStandalone = _solutionGraph.GetDevices()
                .Where(d => d.DeviceTypeId == "MotorStarterProtector")
                .Where(d => !mspInIecFeeders.Contains(d));

            return mspStandalone;
        }

        /// <summary>
        /// Feeders without a device of type "MotorStarterProtector" are left out of the IEC load
        /// feeders.
        /// </summary>
        private bool HasMotorStarterProtector(ExtensibleGroup feeder)
        {
            return _solutionGraph.GetDevices(feeder).Any(d => d.DeviceTypeId == "MotorStarterProtector");
        }
    }
}
