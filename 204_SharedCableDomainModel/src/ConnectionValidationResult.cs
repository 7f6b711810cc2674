using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Cable.DomainModel;

/// <summary>
/// Represents the validation result of a connection.
/// </summary>
[Serializable]
public class ConnectionValidationResult : EqualityComparerBase<ConnectionValidationResult>, Common.DomainModel.ICloneable<ConnectionValidationResult>, ISerializable
{
	/// <summary>
	/// Gets the state of the product in database check.
	/// </summary>
	public ValidationResult OkProductInDb { get; }
	/// <summary>
	///  The validation result of the connections
	/// </summary>
	public ValidationResult OkConnectionValidAndSupported { get; }
	/// <summary>
	/// The type of the cable is checked at the according connection
	/// </summary>
	public ValidationResult OkCableSuitableForConnection { get; }
	/// <summary>
	/// Gets the length check.
	/// </summary>
	public ValidationResult OkLengthCheck { get; }
	/// <summary>
	/// Gets the current check.
	/// </summary>
	public ValidationResult OkCurrentCheck { get; }
	/// <summary>
	/// Gets a state of ok signal interface.
	/// </summary>
	public ValidationResult OkSignalInterface { get; }
	/// <summary>
	/// Gets the state of the DriveCliq encoder allowed check.
	/// </summary>
	public ValidationResult OkDriveCliqEncoderAllowed { get; }

	/// <summary>
	/// Gets the overall signal connection check result.
	/// </summary>
	public OverallSignalConnValidationResult OverallSignalCheckResult { get; }

	/// <inheritdoc />
	public ConnectionValidationResult()
	{
		// Every check starts at OK, and the overall signal result is a fresh instance, so a
		// default result never holds a null sub-object.
		OkProductInDb = ValidationResult.Ok;
		OkConnectionValidAndSupported = ValidationResult.Ok;
		OkCableSuitableForConnection = ValidationResult.Ok;
		OkLengthCheck = ValidationResult.Ok;
		OkCurrentCheck = ValidationResult.Ok;
		OkSignalInterface = ValidationResult.Ok;
		OkDriveCliqEncoderAllowed = ValidationResult.Ok;
		OverallSignalCheckResult = new OverallSignalConnValidationResult(ValidationResult.Ok);
	}

	/// <inheritdoc />
	public ConnectionValidationResult(
		ValidationResult okProductInDb,
		ValidationResult okConnectionValidAndSupported,
		ValidationResult okCableSuitableForConnection,
		ValidationResult okLengthCheck,
		ValidationResult okCurrentCheck,
		ValidationResult okSignalInterface,
		ValidationResult okDriveCliqEncoderAllowed,
		OverallSignalConnValidationResult overallSignalCheckResult)
	{
		// The overall signal result is stored as given, with no null check; GetSumState, Clone and
		// GetObjectData dereference it and would throw if it were null.
		OkProductInDb = okProductInDb;
		OkConnectionValidAndSupported = okConnectionValidAndSupported;
		OkCableSuitableForConnection = okCableSuitableForConnection;
		OkLengthCheck = okLengthCheck;
		OkCurrentCheck = okCurrentCheck;
		OkSignalInterface = okSignalInterface;
		OkDriveCliqEncoderAllowed = okDriveCliqEncoderAllowed;
		OverallSignalCheckResult = overallSignalCheckResult;
	}

	/// <inheritdoc />
	public ConnectionValidationResult(
		ValidationResult validationResult)
	{
		// Every partial check and the overall signal result take the same state, so GetSumState of
		// the new instance equals that state.
		OkProductInDb = validationResult;
		OkConnectionValidAndSupported = validationResult;
		OkCableSuitableForConnection = validationResult;
		OkLengthCheck = validationResult;
		OkCurrentCheck = validationResult;
		OkSignalInterface = validationResult;
		OkDriveCliqEncoderAllowed = validationResult;
		OverallSignalCheckResult = new OverallSignalConnValidationResult(validationResult);
	}

	/// <summary>
	/// Adds the sum state of the provided <paramref name="validationResult"/> and this instance's sum state to a new instance of <see cref="ConnectionValidationResult"/>.
	/// </summary>
	/// <param name="validationResult"> The <see cref="ValidationResult"/>. </param>
	/// <returns> An instance of <see cref="ConnectionValidationResult"/> with the state of the sum of the two sum states. </returns>
	public ConnectionValidationResult MergeIntoConnectionValidity(ValidationResult validationResult)
	{
		// Only the connection-validity check is merged with the incoming state; the other checks
		// and the overall signal result carry over unchanged into a new instance, and this one is
		// left as it was.
		ValidationResult sumState = SumStateCalculator.GetSumState(new List<ValidationResult>
		{
			OkConnectionValidAndSupported,
			validationResult
		});

		return new ConnectionValidationResult(
			OkProductInDb,
			sumState,
			OkCableSuitableForConnection,
			OkLengthCheck,
			OkCurrentCheck,
			OkSignalInterface,
			OkDriveCliqEncoderAllowed,
			OverallSignalCheckResult);
	}

	/// <summary>
	/// Gets the sum state
	/// </summary>
	/// <returns>Returns the sum state of this instance.</returns>
	public ValidationResult GetSumState()
	{
		// The overall signal result takes part through its own sum state, so a failure inside it
		// lowers this sum even when all seven checks are OK.
		return SumStateCalculator.GetSumState(new List<ValidationResult>
		{
			OkProductInDb,
			OkConnectionValidAndSupported,
			OkCableSuitableForConnection,
			OkLengthCheck,
			OkCurrentCheck,
			OkSignalInterface,
			OkDriveCliqEncoderAllowed,
			OverallSignalCheckResult.GetSumState()
		});
	}

	/// <summary>
	/// Gets the sum state satisfying the contrains. Without overall signal results.
	/// </summary>
	/// <returns>Returns the sum state of this instance.</returns>
	public ValidationResult GetSumStateWithoutOverallResults()
	{
		// This is the same as GetSumState but leaves out the overall signal result, so only the
		// seven per-connection checks count.
		return SumStateCalculator.GetSumState(new List<ValidationResult>
		{
			OkProductInDb,
			OkConnectionValidAndSupported,
			OkCableSuitableForConnection,
			OkLengthCheck,
			OkCurrentCheck,
			OkSignalInterface,
			OkDriveCliqEncoderAllowed
		});
	}

	/// <inheritdoc />
	protected ConnectionValidationResult(SerializationInfo info, StreamingContext context)
	{
		if (info == null)
		{
			throw new ArgumentNullException("info", "serialization info is null");
		}

		// The key strings must match the names written in GetObjectData; renaming either side
		// breaks reading of data that is already stored.
		OkProductInDb = StateSerializer.Deserialize(info, context, "OkProductInDb");
		OkConnectionValidAndSupported = StateSerializer.Deserialize(info, context, "OkConnectionValidAndSupported");
		OkCableSuitableForConnection = StateSerializer.Deserialize(info, context, "OkCableSuitableForConnection");
		OkLengthCheck = StateSerializer.Deserialize(info, context, "OkLengthCheck");
		OkCurrentCheck = StateSerializer.Deserialize(info, context, "OkCurrentCheck");
		OkSignalInterface = StateSerializer.Deserialize(info, context, "OkSignalInterface");
		OkDriveCliqEncoderAllowed = StateSerializer.Deserialize(info, context, "OkDriveCliqEncoderAllowed");  

		// The overall signal result is read only when its key is present. When the key is absent,
		// the property keeps a fresh OK instance, as in the parameterless constructor.
		OverallSignalCheckResult = new OverallSignalConnValidationResult(ValidationResult.Ok);
		var enumerator = info.GetEnumerator();
		while (enumerator.MoveNext())
		{
			if (enumerator.Current.Name == "OverallSignalCheckResult")
			{
				var entry = (OverallSignalConnValidationResult)info.GetValue("OverallSignalCheckResult", typeof(OverallSignalConnValidationResult));
				// A present but null entry is treated as corrupt data and is not accepted as a
				// missing value.
				OverallSignalCheckResult = entry ?? throw new SerializationException("OverallSignalCheckResult");
			}
		}
	}

	/// <inheritdoc />
	public ConnectionValidationResult Clone()
	{
		// The overall signal result is cloned because it is a reference type; the ValidationResult
		// values are copied as they are.
		return new ConnectionValidationResult(
			OkProductInDb,
			OkConnectionValidAndSupported,
			OkCableSuitableForConnection,
			OkLengthCheck,
			OkCurrentCheck,
			OkSignalInterface,
			OkDriveCliqEncoderAllowed,
			OverallSignalCheckResult.Clone());
	}

	/// <inheritdoc />
	public override bool Equals(object obj)
	{
		if (ReferenceEquals(this, obj))
			return true;

		if (obj == null)
			return false;

		if (!(obj is ConnectionValidationResult other))
			return false;

		if (OkProductInDb != other.OkProductInDb)
			return false;

		if (OkConnectionValidAndSupported != other.OkConnectionValidAndSupported)
			return false;

		if (OkCableSuitableForConnection != other.OkCableSuitableForConnection)
			return false;

		if (OkLengthCheck != other.OkLengthCheck)
			return false;

		if (OkCurrentCheck != other.OkCurrentCheck)
			return false;

		if (OkSignalInterface != other.OkSignalInterface)
			return false;

		if (OkDriveCliqEncoderAllowed != other.OkDriveCliqEncoderAllowed)
			return false;

		// The default comparer handles nulls on either side, so an instance deserialized without
		// the overall signal result still compares without throwing.
		if (!EqualityComparer<OverallSignalConnValidationResult>.Default.Equals(OverallSignalCheckResult, other.OverallSignalCheckResult))
			return false;

		return true;
	}

	/// <inheritdoc />
	public override int GetHashCode()
	{
		// The hash covers the same members as Equals, so equal instances hash alike.
		return HashCode.Combine(
			OkProductInDb,
			OkConnectionValidAndSupported,
			OkCableSuitableForConnection,
			OkLengthCheck,
			OkCurrentCheck,
			OkSignalInterface,
			OkDriveCliqEncoderAllowed,
			OverallSignalCheckResult);
	}

	/// <inheritdoc />
	public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		if (info == null)
		{
			throw new ArgumentNullException("info", "serialization info is null");
		}

		info.AddValue("OkProductInDb", OkProductInDb, typeof(ValidationResult));
		info.AddValue("OkConnectionValidAndSupported", OkConnectionValidAndSupported, typeof(ValidationResult));
		info.AddValue("OkCableSuitableForConnection", OkCableSuitableForConnection, typeof(ValidationResult));
		info.AddValue("OkLengthCheck", OkLengthCheck, typeof(ValidationResult));
		info.AddValue("OkCurrentCheck", OkCurrentCheck, typeof(ValidationResult));
		info.AddValue("OkSignalInterface", OkSignalInterface, typeof(ValidationResult));
		info.AddValue("OkDriveCliqEncoderAllowed", OkDriveCliqEncoderAllowed, typeof(ValidationResult));
        // The runtime type is recorded, so a derived overall signal result is written with its own
        // serialization data.
        info.AddValue("OverallSignalCheckResult", OverallSignalCheckResult, OverallSignalCheckResult.GetType());
	}
}
