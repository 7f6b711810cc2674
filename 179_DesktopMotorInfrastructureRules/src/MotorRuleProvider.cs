/*
 * Supplies the motor and drive system rules to the adapter rules engine: eleven storage-triggered
 * rules, three graph-triggered rules and one graph manipulation rule. The globalization service
 * given to the constructor is stored and handed only to the alien motor validation rule.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Motor.Infrastructure.Rules.Alien;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Motor.Infrastructure.Rules
{
    public class MotorRuleProvider : IAdapterRuleProvider
    {
        private readonly ISizerGlobalization _globalization;

        /// <summary>
        /// The argument is stored without a null check.
        /// </summary>
        public MotorRuleProvider(ISizerGlobalization globalization)
        {
            _globalization = globalization;
        }

        /// <summary>
        /// An iterator, so every enumeration builds a new set of rule instances.
        /// </summary>
        public IEnumerable<IStorageTriggeredRule> StorageTriggeredRules
        {
            get
            {
                yield return new DriveSystemConfigurationEngineStatusRule();
                yield return new DriveSystemStatusGearboxValidationRule();
                yield return new DriveSystemStatusValidationRule();
                yield return new EfficiencyClassStatusValidationRule();
                yield return new HintAboutMotorOrDriveSystemInertiaRatioRule();
                yield return new HintBrakingResistorCheckPerformedRule();
                yield return new MotorConfigurationEngineStatusRule();
                yield return new MotorStatusGearboxValidationRule();
                yield return new MotorStatusValidationRule();
                // The only rule here that needs the stored globalization service.
                yield return new AlienMotorStatusValidationRule(_globalization);
                yield return new HintThermalBehaviourServoMotorWithAdapter();
            }
        }

        public IEnumerable<IGraphTriggeredRule> GraphTriggeredRules
        {
            get
            {
                // Graph-triggered rules, including the ATEX drive-train network check.
                yield return new WarnEmptyMotorOrDriveSystemRule();
                yield return new ErrorAtexDriveTrainNetworkRule();
                yield return new WarnLinearMotorCoolingRule();
            }
        }

        public IEnumerable<IGraphManipulationRule> GraphManipulationRules
        {
            get
            {
                // The single graph manipulation rule this provider offers.
                yield return new NumberOfMotorArticlesUpdateRule();
            }
        }
    }
}
