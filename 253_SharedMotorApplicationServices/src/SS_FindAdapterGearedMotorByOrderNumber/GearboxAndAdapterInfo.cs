/*
 * Describes one gearbox and its adapter: type strings, a type enum, ratio, adapter type and
 * descriptions. It offers copying and value equality. A second constructor makes a placeholder
 * that knows only the series description.
 */
using Double = Siemens.Sizer.Significance.Compare.Double;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.ApplicationServices.SS_FindAdapterGearedMotorByOrderNumber;

/// <summary>
/// The ratio is compared through the aliased Double.IsEqual helper and the strings by exact ordinal
/// match.
/// </summary>
public class GearboxAndAdapterInfo : EqualityComparerBase<GearboxAndAdapterInfo>, ICloneable<GearboxAndAdapterInfo>
{
	public string GearboxType { get; }
	public GearboxType GearboxTypeId { get; }
	public string GearboxTypeShort { get; }
	public double GearboxRatio { get; }
	public string AdapterType { get; }
	public string GearboxShortDescription { get; }
	public string GearboxSeriesDescription { get; }

	public GearboxAndAdapterInfo(
		string gearboxType,
		GearboxType gearboxTypeId,
		string gearboxTypeShort,
		double gearboxRatio,
		string adapterType,
		string gearboxShortDescription,
		string gearboxSeriesDescription)
	{
		GearboxType = gearboxType;
		GearboxTypeId = gearboxTypeId;
		GearboxTypeShort = gearboxTypeShort;
		GearboxRatio = gearboxRatio;
		AdapterType = adapterType;
		GearboxShortDescription = gearboxShortDescription;
		GearboxSeriesDescription = gearboxSeriesDescription;
	}

	/// <inheritdoc/>
	public GearboxAndAdapterInfo(string gearboxSeriesDescription)
	{
		// The placeholder keeps only the series description. Every other string is set to empty
		// rather than null, so the string comparisons in Equals and GetHashCode behave the same as
		// for a fully built instance.
		GearboxSeriesDescription = gearboxSeriesDescription;

		GearboxType = string.Empty;
		// The type id becomes UNKNOWN and the ratio becomes 0.0. Two placeholders with the same
		// series description are therefore Equal.
		GearboxTypeId = Shared.Motor.DomainModel.Enums.GearboxType.UNKNOWN;
		GearboxTypeShort = string.Empty;
		GearboxRatio = 0.0;
		AdapterType = string.Empty;
		GearboxShortDescription = string.Empty;
	}

	/// <inheritdoc/>
	public GearboxAndAdapterInfo Clone()
	{
		return new GearboxAndAdapterInfo(
			gearboxType: GearboxType,
			gearboxTypeId: GearboxTypeId,
			gearboxTypeShort: GearboxTypeShort,
			gearboxRatio: GearboxRatio,
			adapterType: AdapterType,
			gearboxShortDescription: GearboxShortDescription,
			gearboxSeriesDescription: GearboxSeriesDescription);
	}

	/// <inheritdoc/>
	public override bool Equals(object? obj)
	{
		if (ReferenceEquals(this, obj))
		{
			return true;
		}
		if (obj is not GearboxAndAdapterInfo other)
		{
			return false;
		}
		if (GearboxType != other.GearboxType)
		{
			return false;
		}
		if (GearboxTypeId != other.GearboxTypeId)
		{
			return false;
		}
		if (GearboxTypeShort != other.GearboxTypeShort)
		{
			return false;
		}
		// The ratio is compared with the aliased Double.IsEqual from the Significance Compare
		// namespace rather than with ==.
		if (!Double.IsEqual(GearboxRatio, other.GearboxRatio))
		{
			return false;
		}
		if (AdapterType != other.AdapterType)
		{
			return false;
		}
		// string.Equals with two string arguments compares ordinally and treats two nulls as
		// equal, just like the == operator used above.
		if (!string.Equals(GearboxShortDescription, other.GearboxShortDescription))
		{
			return false;
		}
		if (!string.Equals(GearboxSeriesDescription, other.GearboxSeriesDescription))
		{
			return false;
		}
		return true;
	}

	/// <inheritdoc/>
	public override int GetHashCode()
		=> System.HashCode.Combine(
			 GearboxType,
			 GearboxTypeId,
			 GearboxTypeShort,
			 GearboxRatio,
			 AdapterType,
			 GearboxShortDescription,
			 GearboxSeriesDescription);
}
