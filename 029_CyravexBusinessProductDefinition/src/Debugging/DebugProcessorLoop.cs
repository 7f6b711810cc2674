/*
 * Collects the debug records of a single processor loop. Conditioned-action records are created
 * through AddDebugInfoForConditionedAction, while delivery-element records arrive ready-made, and
 * both are kept in insertion order. The public sequences are views over the private lists. Dump
 * logs a loop header and the action counts, then calls each record's own Dump.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Logging;

namespace Cyravex.Business.ProductDefinition.Debugging
{
    public class DebugProcessorLoop
    {
        private readonly List<ConditionedActionDebugInfo> _conditionedActionDebugInfos;
        private readonly List<DeliveryElementDebugInfo> _deliveryElementDebugInfos;


        public DebugProcessorLoop(int loopIndex)
        {
            LoopIndex = loopIndex;
            _conditionedActionDebugInfos = new List<ConditionedActionDebugInfo>();
            _deliveryElementDebugInfos = new List<DeliveryElementDebugInfo>();
        }


        public IEnumerable<ConditionedActionDebugInfo> ConditionedActionDebugInfos
            => _conditionedActionDebugInfos;

        public IEnumerable<DeliveryElementDebugInfo> DeliveryElementDebugInfos
            => _deliveryElementDebugInfos;

        /// <summary>
        /// Filters on DidChangeValue alone. Like the other Where views, it is re-evaluated on each
        /// enumeration, so it reflects flags set after a record was added.
        /// </summary>
        public IEnumerable<ConditionedActionDebugInfo>
            ExecutedAndDidChangeConditionedActionDebugInfos => ConditionedActionDebugInfos.Where(cadi => cadi.DidChangeValue);

        public IEnumerable<ConditionedActionDebugInfo> ExecutedConditionedActionDebugInfos =>
            ConditionedActionDebugInfos.Where(cadi => cadi.WasExecuted);

        public int LoopIndex { get; private set; }

        /// <summary>
        /// Returns the stored instance itself, so the caller can later set WasExecuted or fill its
        /// ExpressionsDebugInfo and see that change in this loop's views.
        /// </summary>
        public ConditionedActionDebugInfo AddDebugInfoForConditionedAction(Model.ConditionedActions.ConditionedAction conditionedAction, int? templateInstanceIndex, bool didChangeValue)
        {
            var conditionedActionDebugInfo = new ConditionedActionDebugInfo(conditionedAction, templateInstanceIndex, didChangeValue);
            _conditionedActionDebugInfos.Add(conditionedActionDebugInfo);
            return conditionedActionDebugInfo;
        }

        public void AddDebugInfoForDeliveryElement(DeliveryElementDebugInfo deliveryElementDebugInfo)
        {
            _deliveryElementDebugInfos.Add(deliveryElementDebugInfo);
        }

        public void Dump()
        {
            var amountChangedActions = ExecutedAndDidChangeConditionedActionDebugInfos.Count();
            var amountExecutedActions = ExecutedConditionedActionDebugInfos.Count();
            var amountAllActions = ConditionedActionDebugInfos.Count();
            GLog.Info(this, $"=====   Loop #{LoopIndex}   =====");
            // Counts appear as changed/executed/all: five recorded actions, three of them executed
            // and two changed, log as (2/3/5).
            GLog.Info(this, $"Conditioned Actions ({amountChangedActions}/{amountExecutedActions}/{amountAllActions}):");

            foreach (var conditionedActionDebugInfo in ConditionedActionDebugInfos)
            {
                conditionedActionDebugInfo.Dump();
            }

            GLog.Info(this, $"Delivery Elements ({DeliveryElementDebugInfos.Count()}):");

            foreach (var deliveryElementDebugInfo in DeliveryElementDebugInfos)
            {
                deliveryElementDebugInfo.Dump();
            }

            // A blank line separates this loop's output from the next one.
            GLog.Info(this, string.Empty);
        }
    }
}
