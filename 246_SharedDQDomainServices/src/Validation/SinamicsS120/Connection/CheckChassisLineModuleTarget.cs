/*
 * Checks a single connection where either end is a chassis line module.
 * WrongChassisLineModuleTarget is set from whether the device at the other end is allowed for the
 * port used on the line module. Each end is tested on its own, and when neither end is a chassis
 * line module the flag keeps its earlier value.
 */
using System.Diagnostics.CodeAnalysis;

using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;
using Shared.DQ.DomainServices.Validation.Commons.Connection;

namespace Shared.DQ.DomainServices.Validation.SinamicsS120.Connection;

public sealed class CheckChassisLineModuleTarget : PipeBase<ConnectionValidationPipeInput, ConnectionValidationPipeResult> {
	protected override ConnectionValidationPipeResult HandleRequest(ConnectionValidationPipeInput input, ConnectionValidationPipeResult prevResult) {
		if (!CheckInput(input)) {
			return prevResult;
		}
		var moduleEndDevice = input.Connection.ModuleEndDevice;
		var moduleEndPort = input.Connection.ModuleEndPort;
		var motorEndDevice = input.Connection.MotorEndDevice;
		var motorEndPort = input.Connection.MotorEndPort;
		if (moduleEndDevice.EndpointDevice.IsLineModule() && moduleEndDevice.TypeOfConstruction.IsChassis()) {
			var isToDownlinkPort = moduleEndDevice.GetDownlinkPorts().Contains(moduleEndPort);
			prevResult.Flags.WrongChassisLineModuleTarget = !IsValidTarget(motorEndDevice, isToDownlinkPort);
		}
		// If both ends are chassis line modules, this result overwrites the one computed above.
		if (motorEndDevice.EndpointDevice.IsLineModule() && motorEndDevice.TypeOfConstruction.IsChassis()) {
			var isToDownlinkPort = motorEndDevice.GetDownlinkPorts().Contains(motorEndPort);
			prevResult.Flags.WrongChassisLineModuleTarget = !IsValidTarget(moduleEndDevice, isToDownlinkPort);
		}
		return prevResult;
	}

	/// <summary>
	/// Because of NotNullWhen, a true result lets the caller use the connection and both devices
	/// without further null checks.
	/// </summary>
	private static bool CheckInput([NotNullWhen(true)] ConnectionValidationPipeInput? input) {
		return input is not null
			&& input.Connection is not null
			&& input.Connection.ModuleEndDevice is not null
			&& input.Connection.MotorEndDevice is not null;
	}

	/// <summary>
	/// &amp;&amp; binds tighter than ||, so the target passes if it is a chassis line module, or
	/// else a VSM on a downlink port or a control unit on any other port. For example, a chassis
	/// line module wired from a downlink port to a control unit is invalid.
	/// </summary>
	private static bool IsValidTarget(DriveCliqEndpoint target, bool toDownlinkPort) {
		return toDownlinkPort
			//消縮板能連到其他消縮板或是 VSM, 但不能連到  control unit
			? target.EndpointDevice.IsLineModule() && target.TypeOfConstruction.IsChassis() || target.EndpointDevice.IsVsm()
			// 消縮板能連到其他消縮板或是 control unit
			: target.EndpointDevice.IsLineModule() && target.TypeOfConstruction.IsChassis() || target.EndpointDevice.IsControlUnit();
	}
}
