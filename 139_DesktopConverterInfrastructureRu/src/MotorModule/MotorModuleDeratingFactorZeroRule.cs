/*
 * Applies the shared derating-factor-zero check of DeratingFactorZeroRuleBase to sizer motor
 * module devices, with no extensible group type. It lists "ValidationState_MoMo" as its relevant
 * storage property and gives "OperatingAt0HzError" to the base class as its StorageProperty.
 */
using Desktop.Converter.PlugIn.Types.MotorModule;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.DomainModel.Common.Validation;
using System;
using System.Collections.Generic;
using Desktop.Converter.Infrastructure.Rules.Common;

namespace Desktop.Converter.Infrastructure.Rules.MotorModule;

public sealed class MotorModuleDeratingFactorZeroRule : DeratingFactorZeroRuleBase
{
	public override string Name => GetType().Name;

	public override Guid[] DeviceorGroupTypeGuid => [MotorModuleDeviceType.SizerDeviceTypeId];

	public override ExtensibleGroupType ExtGroupType => null;

	public override Guid RuleId => Guid.Parse("C1CE18D3-55E8-4157-A96D-32627A43D378");

	public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string> {
		"ValidationState_MoMo"
	};

	protected override string StorageProperty => "OperatingAt0HzError";
}
