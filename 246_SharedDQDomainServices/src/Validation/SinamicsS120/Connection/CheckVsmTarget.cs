/*
 * Checks that a VSM at either end of a connection is wired to a line module on that module's last
 * downlink port, and sets WrongVsmTarget from the outcome. Each end is tested separately, and the
 * flag keeps its earlier value when neither end is a VSM.
 */
using System.Diagnostics.CodeAnalysis;

using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;
using Shared.DQ.DomainServices.Validation.Commons.Connection;

namespace Shared.DQ.DomainServices.Validation.SinamicsS120.Connection;

public sealed class CheckVsmTarget : PipeBase<ConnectionValidationPipeInput, ConnectionValidationPipeResult> {
	protected override ConnectionValidationPipeResult HandleRequest(ConnectionValidationPipeInput input, ConnectionValidationPipeResult prevResult) {
		if (!CheckInput(input)) {
			return prevResult;
		}
		var moduleEndDevice = input.Connection.ModuleEndDevice;
		var moduleEndPort = input.Connection.ModuleEndPort;
		var motorEndDevice = input.Connection.MotorEndDevice;
		var motorEndPort = input.Connection.MotorEndPort;

		if (moduleEndDevice.EndpointDevice.IsVsm() ) {
			prevResult.Flags.WrongVsmTarget = !IsValidTarget(motorEndDevice, motorEndPort);
		}

		// When both ends are VSMs, this result replaces the one set above.
		if (motorEndDevice.EndpointDevice.IsVsm() ) {
			prevResult.Flags.WrongVsmTarget = !IsValidTarget(moduleEndDevice, moduleEndPort);
		}

		return prevResult;
	}

	private static bool CheckInput(
		[NotNullWhen(true)] ConnectionValidationPipeInput? input) {
		return input is not null
			&& input.Connection is not null
			&& input.Connection.ModuleEndDevice is not null
			&& input.Connection.MotorEndDevice is not null;
	}

	/// <summary>
	/// Only the final entry of the line module's downlink ports passes. The port is compared only
	/// when the target is a line module, and Last throws if that module has no downlink ports.
	/// </summary>
	private static bool IsValidTarget(DriveCliqEndpoint target, Port targetPort) {
		return target.EndpointDevice.IsLineModule()
			&& targetPort == target.GetDownlinkPorts().Last();
	}
}
