using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.Infrastructure.Rules.FrequencyConverter;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Converter.Infrastructure.Rules
{
	/// <summary>
	/// Represents a general Converter rule provider. Is used to add converter types of rules to the corresponding rules engine.
	/// </summary>
	public class ConverterRuleProvider : IAdapterRuleProvider
	{
		private readonly ISizerGlobalization _globalization;

		/// <summary>
		/// Constructor basically sets the required sizer globalization.
		/// </summary>
		/// <param name="globalization">The sizer globalization might be needed by the provided rules.</param>
		public ConverterRuleProvider(ISizerGlobalization globalization)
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
				// Each enumeration builds fresh rule instances, so rules hold no state between two
				// reads of this property; the rule engine decides when to read it.
				yield return new DeratingFactorWarningRule();
				yield return new FreqConvConfigurationEngineStatusRule();
				yield return new FreqConvMaxSpeedErrorRule();
				yield return new FreqConvStatusValidationRule();
				yield return new FreqConvVpmErrorValidationRules();
				yield return new HintBrakingResistorSuitabilityRule();
				// The globalization given to the constructor is passed on here and below, so it
				// must be set before the rules are enumerated.
				yield return new HintOutputFrequencyRule(_globalization);
				yield return new FreqConvOverloadInfoValidationRule();
				yield return new ReluctanceSupportValidationRule();
				yield return new FreqConvPulseFrequencyLimitRule();
                yield return new FreqConvInstallationRule();
                yield return new FreqConvSupportedControlModeErrorRule(_globalization);
                yield return new FreqConvDeratingFactorZeroRule();
                yield return new MotorReactorNecessityWarningRule();
            }
		}

		/// <summary>
		/// Adds a new rule to the <see cref="IAdapterRuleProvider.GraphTriggeredRules"/> set.
		/// </summary>
		public IEnumerable<IGraphTriggeredRule> GraphTriggeredRules
		{
			// This is the only graph-triggered rule for converters; it warns when a converter is
			// not assigned.
			get { yield return new WarnEmptyFreqConvRule(); }
		}

		/// <summary>
		/// Adds a new rule to the <see cref="IAdapterRuleProvider.GraphManipulationRules"/> set.
		/// </summary>
		public IEnumerable<IGraphManipulationRule> GraphManipulationRules
		{
			// Converters have no graph manipulation rules, so this returns an empty sequence
			// rather than null.
			get { return Enumerable.Empty<IGraphManipulationRule>(); }
		}
	}
}
