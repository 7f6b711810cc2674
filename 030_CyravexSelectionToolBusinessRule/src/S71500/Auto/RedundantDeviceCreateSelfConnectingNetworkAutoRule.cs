/*
 * For S7_1500 devices that the calculator reports as highly available and redundant, this asks the
 * MRP ring calculator to connect the device to itself. It replaces the device subgraph only when
 * that connection reports a change, and it runs only after SyncRedundantAccessoriesAutoRule is
 * done.
 */
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.Extensions.DeviceExtensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Specific.Controller.S71500;

namespace Cyravex.SelectionTool.Business.Rules.S71500.Auto
{
    public class RedundantDeviceCreateSelfConnectingNetworkAutoRule : BaseDeviceRule
    {
        /// <summary>
        /// Both calculators are built anew on every property access, and RingCalculator receives
        /// the current ProductService.
        /// </summary>
        private HighAvailabilityAndRedundancyCalculator Calculator =>
            new HighAvailabilityAndRedundancyCalculator();
        private MrpRingCalculator RingCalculator =>
            new MrpRingCalculator(ProductService);
        
        public RedundantDeviceCreateSelfConnectingNetworkAutoRule()
        { 
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            
            // The when-result is recorded before the connect attempt, so the device is listed
            // whether or not anything changes.
            WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });

            if (!RingCalculator.ConnectDeviceToItself(SolutionGraph, device)) return;
            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
        }

        public override bool When()
        {
            // Checking the dependency before the base When keeps the whole rule idle until
            // accessories are synced.
            if (!IsDone<SyncRedundantAccessoriesAutoRule>()) return false;
            if (!base.When()) return false;

            // The rule is marked done before devices are iterated, so the mark is set even when no
            // device qualifies.
            MarkAsDone<RedundantDeviceCreateSelfConnectingNetworkAutoRule>();
            return IterateDevices(d => "S7_1500" == d.DeviceTypeId && Calculator.IsHighlyAvailableAndRedundant(d));
        }
    }
}
