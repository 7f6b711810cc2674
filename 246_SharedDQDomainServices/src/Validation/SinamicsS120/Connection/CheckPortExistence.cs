/*
 * Flags a connection whose module-end or motor-end port is Port.None, and reports handling as
 * completed whenever that flag is set.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DQ.DomainServices.Validation.Commons.Connection;

namespace Shared.DQ.DomainServices.Validation.SinamicsS120.Connection;

public sealed class CheckPortExistence : PipeBase<ConnectionValidationPipeInput, ConnectionValidationPipeResult> {
	protected override ConnectionValidationPipeResult HandleRequest(ConnectionValidationPipeInput input, ConnectionValidationPipeResult prevResult) {
		if (input is null || input.Connection is null) {
			return prevResult;
		}

		prevResult.Flags.MissingPort = input.Connection.ModuleEndPort == Port.None || input.Connection.MotorEndPort == Port.None;

		return prevResult;
	}

	/// <summary>
	/// Returning true for a missing port tells the base pipe that handling of this result is
	/// complete.
	/// </summary>
	protected override bool IsHandlingCompleted(ConnectionValidationPipeResult result) {
		return result.Flags.MissingPort;
	}
}
