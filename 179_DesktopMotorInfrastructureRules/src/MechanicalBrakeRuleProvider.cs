/*
 * Supplies the mechanical brake rules to the adapter rules engine as seven storage-triggered rules
 * for drive system and motor brake checks. It offers no graph-triggered and no graph manipulation
 * rules.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Motor.Infrastructure.Rules.MechanicalBrake;

namespace Desktop.Motor.Infrastructure.Rules
{
    /// <summary>
    /// The adapter rule provider for sizer mechanical brake.
    /// </summary>
    public class MechanicalBrakeRuleProvider : IAdapterRuleProvider
    {
        /// <inheritdoc />
        public IEnumerable<IStorageTriggeredRule> StorageTriggeredRules
        {
            // An iterator, so each enumeration creates new rule instances.
            get
            {
                yield return new DriveSystemMechBrakeAntiSlipAccelerationRule();
                yield return new DriveSystemMechBrakeSuitabilityGearboxRule();
                yield return new DriveSystemMechBrakeSuitabilityRule();
                yield return new MechanicalBrakeAntiSlipAccelerationRule();
                yield return new MechanicalBrakeSuitabilityGearboxRule();
                yield return new MechanicalBrakeSuitabilityInfoRule();
                yield return new MechanicalBrakeSuitabilityRule();
            }
        }

        /// <inheritdoc />
        public IEnumerable<IGraphTriggeredRule> GraphTriggeredRules
        {
            get
            {
                // Yields an empty sequence rather than null.
                yield break;
            }
        }

        /// <inheritdoc />
        public IEnumerable<IGraphManipulationRule> GraphManipulationRules
        {
            get
            {
                // Empty sequence as well.
                yield break;
            }
        }
    }
}
