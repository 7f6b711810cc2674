/*
 * Applies the shared pulse-frequency-limit check of PulseFrequencyLimitRuleBase to sizer motor
 * module devices, with no extensible group type. It lists "ValidationState_MoMo" as its relevant
 * storage property. It gives "ValidationDimensioningState_MoMo" to the base class as its
 * StorageProperty, which holds the dimensioning status.
 */
using Desktop.Converter.Infrastructure.Rules.Common;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.DomainModel.Common.Validation;
using System;
using System.Collections.Generic;

namespace Desktop.Converter.Infrastructure.Rules.MotorModule;

/// <summary>
/// Pulse frequency limit rule for the motor module.
/// </summary>
public sealed class MotorModulePulseFrequencyLimitRule : PulseFrequencyLimitRuleBase
{
	public override string Name => GetType().Name;

	public override Guid[] DeviceorGroupTypeGuid => [MotorModuleDeviceType.SizerDeviceTypeId];

	public override ExtensibleGroupType ExtGroupType => null;

	public override Guid RuleId => Guid.Parse("DB92340A-513F-44BD-9C6F-7D70463E0B89");
	public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string> {
		"ValidationState_MoMo"
	};

	protected override string StorageProperty => "ValidationDimensioningState_MoMo";
}
