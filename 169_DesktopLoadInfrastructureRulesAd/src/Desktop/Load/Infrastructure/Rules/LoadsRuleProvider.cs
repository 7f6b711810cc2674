/*
 * Supplies the load module's adapter rules to the rules engine: eight storage-triggered rules, ten
 * graph-triggered rules and no graph manipulation rules.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Load.Infrastructure.Rules.AdapterRules;
using System.Linq;

namespace Desktop.Load.Infrastructure.Rules
{
    public class LoadsRuleProvider : IAdapterRuleProvider
    {
        #region Implementation of IAdapterRuleProvider

        /// <summary>
        /// This is an iterator property, so every enumeration creates new rule instances in the
        /// order listed rather than returning shared ones.
        /// </summary>
        public IEnumerable<IStorageTriggeredRule> StorageTriggeredRules
        {
            get
            {
                yield return new ErrorInvalidLoadCharacteristic();
                yield return new ErrorInvalidLoadCycleRule();
                yield return new ErrorInvalidLoadCycleImportRule();
                yield return new ElectricalBrakeAntiSlipLimitWarning();
                yield return new MotionProfileSpeedValidationRule();
                yield return new MotionProfileValidationRule();
                yield return new MotionProfileAntiSlipLimitWarning();
                yield return new MechanicalSystemParameterConsistencyRule();
            }
        }

        /// <summary>
        /// Behaves the same way, returning fresh instances on each enumeration. A new load rule
        /// must be yielded here or in the storage list for this provider to return it.
        /// </summary>
        public IEnumerable<IGraphTriggeredRule> GraphTriggeredRules
        {
            get
            {
                yield return new ErrorInvalidGearRule();
                yield return new ErrorInvalidRadialForceDataRule();
                yield return new HintAboutLoadCycleBrakeRule();
                yield return new HintAboutLoadCycleImportBrakeRule();
                yield return new ObjectsEditorContainsInvalidDataRule();
                yield return new WarnEmptyLoadCharacteristic();
                yield return new WarnEmptyLoadCycleImportRule();
                yield return new WarnEmptyLoadCycleRule();
                yield return new EmptyMotionProfileWarningRule();
                yield return new WarnMissingDeviceInLoadContainerRule();
            }
        }

        /// <summary>
        /// Returns an empty sequence, so this provider contributes no rules that change the graph.
        /// </summary>
        public IEnumerable<IGraphManipulationRule> GraphManipulationRules
        {
            get
            {
                return Enumerable.Empty<IGraphManipulationRule>();
            }
        }

        #endregion
    }
}
