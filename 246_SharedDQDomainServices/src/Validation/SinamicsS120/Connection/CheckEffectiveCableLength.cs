/*
 * Marks the connection as having an overlong effective cable length. The length evaluation is
 * handed to DriveCliqCableHelper together with the injected DRIVE-CLiQ database adapter.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DQ.DomainServices.Interfaces.Database;
using Shared.DQ.DomainServices.Validation.Commons.Connection;

namespace Shared.DQ.DomainServices.Validation.SinamicsS120.Connection;

public sealed class CheckEffectiveCableLength : PipeBase<ConnectionValidationPipeInput, ConnectionValidationPipeResult> {
	/// <summary>
	/// This adapter is held only to be passed to the helper.
	/// </summary>
	private readonly IDBAdapterForDriveCliq _driveCliqDbAdapter;

	public CheckEffectiveCableLength(IDBAdapterForDriveCliq driveCliqDbAdapter) {
		_driveCliqDbAdapter = driveCliqDbAdapter;
	}

	protected override ConnectionValidationPipeResult HandleRequest(ConnectionValidationPipeInput input, ConnectionValidationPipeResult prevResult) {
		// check for long effective cable length
		var effectiveLengthValidationModuleEndMotor = DriveCliqCableHelper.GetEffectiveLengthValidationOfConnection(input.Connection, _driveCliqDbAdapter);
		// Only an Error result sets the flag, and any other result clears it, overwriting an
		// earlier value.
		prevResult.Flags.LongEffectiveCableLength = effectiveLengthValidationModuleEndMotor == ValidationResult.Error;

		return prevResult;
	}
}
