/*
 * Identifies a gearbox by its type, series id and size, and compares two instances by value. Size
 * is compared through Compare.Double.IsEqual.
 */
using System;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainModel.GearedMotor
{
	public class GearboxTypeAndSizeProperties : EqualityComparerBase<GearboxTypeAndSizeProperties>
	{
		public GearboxType Type { get; }
		public double Size { get; }
		public long SeriesId { get; }

		/// <summary>
		/// The argument order is type, series id, size, which differs from the order in which the
		/// properties are declared.
		/// </summary>
		public GearboxTypeAndSizeProperties(GearboxType type, long seriesId, double size)
		{
			Type = type;
			SeriesId = seriesId;
			Size = size;
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			if (!(obj is GearboxTypeAndSizeProperties other))
			{
				return false;
			}

			// The enum and the id must match exactly before the size reaches the double
			// comparison.
			if (Type != other.Type)
			{
				return false;
			}
			
			if (SeriesId != other.SeriesId)
			{
				return false;
			}

			if (!Compare.Double.IsEqual(Size, other.Size))
			{
				return false;
			}

			return true;
		}

		public override int GetHashCode()
		{
			var hashCode = new HashCode();
			hashCode.Add(Type);
			hashCode.Add(SeriesId);
			hashCode.Add(Size);
			return hashCode.ToHashCode();
		}
	}
}
