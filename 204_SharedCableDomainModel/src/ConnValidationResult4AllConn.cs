/*
 * Holds the combined outcome of checking every cable connection: a list of per-connection results,
 * the missing connection types, two count checks, a load distribution type and the DMS safety
 * encoder results. The constructor, Clone, Equals and GetHashCode all use the same six members.
 * GetObjectData and the protected constructor save and restore the object under six fixed key
 * names. When reading, null entries are replaced by defaults. A list that was null when saved is
 * left out of the data and comes back as null.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System.Runtime.Serialization;
using System.Linq;

namespace Shared.Cable.DomainModel;

/// <summary>
/// Represents the validation result of all connections.
/// The result is accessible via <see cref="ValidationResults"/>.
/// </summary>
[Serializable]
public class ConnValidationResult4AllConn : EqualityComparerBase<ConnValidationResult4AllConn>, Common.DomainModel.ICloneable<ConnValidationResult4AllConn>, ISerializable
{
	/// <summary>
	/// Gets the cable connection validity results.
	/// </summary>
	public List<ConnValidationResult4OneConn> ValidationResults { get; }

	/// <summary>
	/// Gets the missing CableConnectionTypes.
	/// </summary>
	public List<CableConnectionType> MissingCableTypes { get; }

	/// <summary>
	/// Gets the correct selection of the cabinet options.
	/// </summary>
	public ValidationResult OkSelectedCabinetOptionSmcCount { get; }

	/// <summary>
	/// Gets a state indicating whether the count of axis encoders is OK.
	/// </summary>
	public ValidationResult OkAxisEncoderCount { get; }

	/// <summary>
	/// Gets the load distribution type.
	/// </summary>
	public LoadDistributionType LoadDistributionType { get; }

	/// <summary>
	/// Gets the DMS safety encoder validation results.
	/// </summary>
	public DmsSafetyEncoderValidationResults DmsSafetyEncoderValidationResults { get; }

	/// <inheritdoc />
	public ConnValidationResult4AllConn(
		List<ConnValidationResult4OneConn> validationResults,
		List<CableConnectionType> missingCableTypes,
		ValidationResult okSelectedCabinetOptionSmcCount,
		ValidationResult okAxisEncoderCount,
		LoadDistributionType loadDistributionType,
		DmsSafetyEncoderValidationResults dmsSafetyEncoderValidationResults)
	{
		// The lists are stored by reference, not copied, so later changes the caller makes to them
		// show through this object; Clone is the way to get independent lists.
		ValidationResults = validationResults;
		MissingCableTypes = missingCableTypes;
		OkSelectedCabinetOptionSmcCount = okSelectedCabinetOptionSmcCount;
		OkAxisEncoderCount = okAxisEncoderCount;
		LoadDistributionType = loadDistributionType;
		DmsSafetyEncoderValidationResults = dmsSafetyEncoderValidationResults;
	}

	/// <inheritdoc />
	protected ConnValidationResult4AllConn(SerializationInfo info, StreamingContext context)
	{
		if (info == null)
		{
			throw new ArgumentNullException("info", "SerializationInfo is null!");
		}
		// Entries are enumerated so only keys that are actually present get read; calling GetValue
		// for an absent key would throw a SerializationException, and this loop lets older or
		// partial data load.
		SerializationInfoEnumerator enumerator = info.GetEnumerator();
		while (enumerator.MoveNext())
		{
			SerializationEntry current = enumerator.Current;
			switch (current.Name)
			{
			case "ValidationResults":
				ValidationResults = (List<ConnValidationResult4OneConn>)info.GetValue("ValidationResults", typeof(List<ConnValidationResult4OneConn>));
				break;
			case "MissingCableTypes":
				MissingCableTypes = (List<CableConnectionType>)info.GetValue("MissingCableTypes", typeof(List<CableConnectionType>));
				break;
			case "OkSelectedCabinetOptionSmcCount":
				// A null entry falls back to ValidationResult.Ok; the object is unboxed only after
				// the fallback is applied, so null never reaches the cast.
				OkSelectedCabinetOptionSmcCount = (ValidationResult)(info.GetValue("OkSelectedCabinetOptionSmcCount", typeof(ValidationResult)) ?? ((object)ValidationResult.Ok));
				break;
			case "OkAxisEncoderCount":
				OkAxisEncoderCount = (ValidationResult)(info.GetValue("OkAxisEncoderCount", typeof(ValidationResult)) ?? ((object)ValidationResult.Ok));
				break;
			case "LoadDistributionType":
				// A null entry falls back to LoadDistributionType.None.
				LoadDistributionType = (LoadDistributionType)(info.GetValue("LoadDistributionType", typeof(LoadDistributionType)) ?? ((object)LoadDistributionType.None));
				break;
			case "DmsSafetyEncoderValidationResults":
				// A null entry is replaced by a fresh instance built from ValidationResult.Ok, the
				// same fallback used after the loop when the key is absent.
				DmsSafetyEncoderValidationResults = (DmsSafetyEncoderValidationResults)(info.GetValue("DmsSafetyEncoderValidationResults", typeof(DmsSafetyEncoderValidationResults)) ?? ((object)new DmsSafetyEncoderValidationResults(ValidationResult.Ok)));
				break;
			}
		}
		// Older data without a safety encoder entry gets the same all-OK fallback.
		if (DmsSafetyEncoderValidationResults == null)
			DmsSafetyEncoderValidationResults = new DmsSafetyEncoderValidationResults(ValidationResult.Ok);
	}

	/// <inheritdoc />
	public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		if (info == null)
		{
			throw new ArgumentNullException("info", "serialization info is null");
		}
		// Null lists are not written, so the reading constructor finds no key and leaves the
		// property null, which keeps null intact across a round trip.
		if (ValidationResults != null)
		{
			info.AddValue("ValidationResults", ValidationResults, typeof(List<ConnValidationResult4OneConn>));
		}
		if (MissingCableTypes != null)
		{
			info.AddValue("MissingCableTypes", MissingCableTypes, typeof(List<CableConnectionType>));
		}
		// The enum and value members are written unconditionally, so on read their null fallbacks
		// apply only to data written elsewhere.
		info.AddValue("OkSelectedCabinetOptionSmcCount", OkSelectedCabinetOptionSmcCount, typeof(ValidationResult));
		info.AddValue("OkAxisEncoderCount", OkAxisEncoderCount, typeof(ValidationResult));
		info.AddValue("LoadDistributionType", LoadDistributionType, typeof(LoadDistributionType));
		info.AddValue("DmsSafetyEncoderValidationResults", DmsSafetyEncoderValidationResults, typeof(DmsSafetyEncoderValidationResults));
	}

	/// <inheritdoc />
	public ConnValidationResult4AllConn Clone()
	{
		// Deep copy: each per-connection result is cloned through CloneEnumerable, the missing
		// types are copied into a new list, the encoder results are cloned, and the plain values
		// are passed as they are.
		return new ConnValidationResult4AllConn(
			ValidationResults.CloneEnumerable().ToList(), 
			new List<CableConnectionType>(MissingCableTypes), 
			OkSelectedCabinetOptionSmcCount, 
			OkAxisEncoderCount, 
			LoadDistributionType,
			DmsSafetyEncoderValidationResults.Clone());
	}

	/// <inheritdoc />
	public override bool Equals(object obj)
	{
		if (ReferenceEquals(this, obj))
			return true;

		if (obj == null)
			return false;

		if (!(obj is ConnValidationResult4AllConn other))
			return false;

		// Lists are compared by content through SequenceEqualSafe rather than by reference, so two
		// separately built results with equal entries count as equal.
		if (!ValidationResults.SequenceEqualSafe( other.ValidationResults))
			return false;

		if (!MissingCableTypes.SequenceEqualSafe(other.MissingCableTypes))
			return false;

		if (OkSelectedCabinetOptionSmcCount != other.OkSelectedCabinetOptionSmcCount)
			return false;

		if (OkAxisEncoderCount != other.OkAxisEncoderCount)
			return false;

		if (LoadDistributionType != other.LoadDistributionType)
			return false;

		// The default comparer handles null on either side and otherwise calls the encoder
		// results' own Equals.
		if (!EqualityComparer<DmsSafetyEncoderValidationResults>.Default.Equals(DmsSafetyEncoderValidationResults, other.DmsSafetyEncoderValidationResults))
			return false;

		return true;
	}

	/// <inheritdoc />
	public override int GetHashCode()
	{
		// Hashes the same six parts that Equals compares, with list contents hashed through
		// GetEnumerableHashCode, so objects that are equal also produce equal hash codes.
		return HashCode.Combine(
			ValidationResults.GetEnumerableHashCode(),
			MissingCableTypes.GetEnumerableHashCode(),
			OkSelectedCabinetOptionSmcCount,
			OkAxisEncoderCount,
			LoadDistributionType, 
			DmsSafetyEncoderValidationResults);
	}
}
