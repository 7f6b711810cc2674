/*
 * Describes one motor through thirteen read-only properties: base type information, type and
 * technology enums, series and internal type names, ratings, pole count, cooling, device version,
 * shaft height and a converter series id. It supports copying and value equality. Clone, Equals
 * and GetHashCode each list all thirteen properties, so a new property must be added to the
 * constructor and to all three.
 */
using Double = Siemens.Sizer.Significance.Compare.Double;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using System.Collections.Generic;

namespace Shared.Motor.ApplicationServices.SS_FindAdapterGearedMotorByOrderNumber;

public class MotorInfo : EqualityComparerBase<MotorInfo>, ICloneable<MotorInfo>
{
	public MotorBasetypeInformation BaseTypeInformation { get; }
	public Shared.Motor.DomainModel.Enums.Type Type { get; }
	public MotorTechnology MotorTechnology { get; }
	public string MotorSeriesName { get; }
	public string InternalMotorType { get; }
	/// <summary>
	/// RatedPower and StallTorque are nullable, so a motor may lack either value. Equals passes the
	/// nullable values straight to Double.IsEqual.
	/// </summary>
	public SZDouble? RatedPower { get; }
	public int NumberOfPoles { get; }
	public CoolingMethod CoolingMethod { get; }
	public string DeviceVersion { get; }
	public SZDouble? StallTorque { get; }
	public SZDouble RatedSpeed { get; }
	public SZDouble ShaftHeight { get; }
	public int AssumedFcSeriesId { get; }

	public MotorInfo(
		MotorBasetypeInformation baseTypeInformation,
		Shared.Motor.DomainModel.Enums.Type type,
		MotorTechnology motorTechnology,
		string motorSeriesName,
		string internalMotorType,
		SZDouble? ratedPower,
		int numberOfPoles,
		CoolingMethod coolingMethod,
		string deviceVersion,
		SZDouble? stallTorque,
		SZDouble ratedSpeed,
		SZDouble shaftHeight,
		int assumedFcSeriesId)
	{
		BaseTypeInformation = baseTypeInformation;
		Type = type;
		MotorTechnology = motorTechnology;
		MotorSeriesName = motorSeriesName;
		InternalMotorType = internalMotorType;
		RatedPower = ratedPower;
		NumberOfPoles = numberOfPoles;
		CoolingMethod = coolingMethod;
		DeviceVersion = deviceVersion;
		StallTorque = stallTorque;
		RatedSpeed = ratedSpeed;
		ShaftHeight = shaftHeight;
		AssumedFcSeriesId = assumedFcSeriesId;
	}

	/// <inheritdoc/>
	public MotorInfo Clone()
	{
		// Only BaseTypeInformation is copied in depth, through its own Clone, and the
		// null-conditional keeps a null value null. All other values, including the SZDouble ones,
		// are passed on as they are.
		return new MotorInfo(
			baseTypeInformation: BaseTypeInformation?.Clone(),
			type: Type,
			motorTechnology: MotorTechnology,
			motorSeriesName: MotorSeriesName,
			internalMotorType: InternalMotorType,
			ratedPower: RatedPower,
			numberOfPoles: NumberOfPoles,
			coolingMethod: CoolingMethod,
			deviceVersion: DeviceVersion,
			stallTorque: StallTorque,
			ratedSpeed: RatedSpeed,
			shaftHeight: ShaftHeight,
			assumedFcSeriesId: AssumedFcSeriesId);
	}

	/// <inheritdoc/>
	public override bool Equals(object? obj)
	{
		if (ReferenceEquals(this, obj))
		{
			return true;
		}
		if (obj is not MotorInfo other)
		{
			return false;
		}
		// EqualityComparer.Default is null-safe here: two null base-type objects count as equal,
		// and a single null counts as unequal.
		if (!EqualityComparer<MotorBasetypeInformation>.Default.Equals(BaseTypeInformation, other.BaseTypeInformation))
		{
			return false;
		}
		if (Type != other.Type)
		{
			return false;
		}
		if (MotorTechnology != other.MotorTechnology)
		{
			return false;
		}
		if (MotorSeriesName != other.MotorSeriesName)
		{
			return false;
		}
		if (InternalMotorType != other.InternalMotorType)
		{
			return false;
		}
		// The SZDouble values are compared with the aliased Double.IsEqual helper, not with ==.
		// RatedPower and StallTorque go through it in their nullable form.
		if (!Double.IsEqual(RatedPower, other.RatedPower))
		{
			return false;
		}
		if (NumberOfPoles != other.NumberOfPoles)
		{
			return false;
		}
		if (CoolingMethod != other.CoolingMethod)
		{
			return false;
		}
		if (DeviceVersion != other.DeviceVersion)
		{
			return false;
		}
		if (!Double.IsEqual(StallTorque, other.StallTorque))
		{
			return false;
		}
		if (!Double.IsEqual(RatedSpeed, other.RatedSpeed))
		{
			return false;
		}
		if (!Double.IsEqual(ShaftHeight, other.ShaftHeight))
		{
			return false;
		}
		if (AssumedFcSeriesId != other.AssumedFcSeriesId)
		{
			return false;
		}
		return true;
	}

	/// <inheritdoc/>
	public override int GetHashCode()
	{
		// Adds the properties in a different order than Equals checks them. Equal objects still
		// get equal hashes, but reordering these lines changes the hash values that are produced.
		var hash = new System.HashCode();
		hash.Add(Type);
		hash.Add(BaseTypeInformation);
		hash.Add(MotorTechnology);
		hash.Add(MotorSeriesName);
		hash.Add(InternalMotorType);
		hash.Add(RatedPower);
		hash.Add(NumberOfPoles);
		hash.Add(CoolingMethod);
		hash.Add(DeviceVersion);
		hash.Add(StallTorque);
		hash.Add(RatedSpeed);
		hash.Add(ShaftHeight);
		hash.Add(AssumedFcSeriesId);
		return hash.ToHashCode();
	}
}
