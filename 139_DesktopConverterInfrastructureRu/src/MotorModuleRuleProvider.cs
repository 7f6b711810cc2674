using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.Infrastructure.Rules.MotorModule;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Converter.Infrastructure.Rules
{
    /// <summary>
    /// Represents a general Motormodule rule provider. Is used to add converter types of rules to the corresponding rule engine.
    /// </summary>
    public class MotorModuleRuleProvider : IAdapterRuleProvider
    {
        private readonly ISizerGlobalization _globalization;

        /// <summary>
        /// Constructor basically sets the required sizer globalization.
        /// </summary>
        /// <param name="globalization">The sizer globalization might be needed by the provided rules.</param>
        public MotorModuleRuleProvider(ISizerGlobalization globalization)
        {
            _globalization = globalization;
        }

        /// <summary>
        /// Adds a new rule to the <see cref="IAdapterRuleProvider.StorageTriggeredRules"/> set.
        /// </summary>
        public IEnumerable<IStorageTriggeredRule> StorageTriggeredRules
        {
            get
            {
                // These rules take no constructor arguments apart from the control mode rule,
                // which needs translated text.
                yield return new MotorModuleStatusValidationRule();
                yield return new ConfigurationEngineStatusRule();
                yield return new MotorModuleMaxSpeedErrorRule();
                yield return new MotorModuleVpmErrorValidationRules();
                yield return new MotorModulePulseFrequencyLimitRule();
                yield return new SupportedControlModeErrorRule(_globalization);
                yield return new MotorModuleDeratingFactorZeroRule();
                yield return new MotorModuleOverloadInfoValidationRule();
                yield return new MotorReactorNecessityWarningRule();
            }
        }

        /// <summary>
        /// Adds a new rule to the <see cref="IAdapterRuleProvider.GraphTriggeredRules"/> set.
        /// </summary>
        public IEnumerable<IGraphTriggeredRule> GraphTriggeredRules
        {
            get
            {
                // The double motor module rule needs globalization because it formats a translated
                // message with the axis name.
                yield return new EmptyMotorModuleWarningRule();
                yield return new DoubleMotorModuleInfoRule(_globalization);
            }
        }

        /// <summary>
        /// Adds a new rule to the <see cref="IAdapterRuleProvider.GraphManipulationRules"/> set.
        /// </summary>
        public IEnumerable<IGraphManipulationRule> GraphManipulationRules
        {
            get
            {
                // These rules adjust the graph when a primary motor module is copied or deleted.
                yield return new MotorModuleCopyPrimaryRule();
                yield return new MotorModuleDeletePrimaryRule();
            }
        }
    }
}
