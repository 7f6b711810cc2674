/*
 * Applies the shared overload-info validation of OverloadInfoValidationRuleBase to sizer motor
 * module devices, with no extensible group type. It lists "ValidationState_MoMo" as its relevant
 * storage property and gives "ValidationDimensioningState_MoMo" to the base class as its
 * StorageProperty.
 */
using Desktop.Converter.Infrastructure.Rules.Common;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Collections.Generic;

namespace Desktop.Converter.Infrastructure.Rules.MotorModule;

/// <summary>
/// Overload info validation rule for the motor module.
/// </summary>
public class MotorModuleOverloadInfoValidationRule : OverloadInfoValidationRuleBase
{
	public override Guid RuleId => Guid.Parse("B0614668-630D-4D12-B92C-B0FE6CC73E52");

	public override string Name => GetType().Name;

	public override Guid[] DeviceorGroupTypeGuid => [MotorModuleDeviceType.SizerDeviceTypeId];

	public override ExtensibleGroupType ExtGroupType => null;

	public override IReadOnlyList<string> RelevantStoragePropertyNames =>
		[
			"ValidationState_MoMo",
		];

	protected override string StorageProperty => "ValidationDimensioningState_MoMo";
}
