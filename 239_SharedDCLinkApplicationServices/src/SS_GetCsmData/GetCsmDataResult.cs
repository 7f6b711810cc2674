/*
 * Holds one derated output current as an immutable result; Clone copies the value and equality
 * compares it.
 */
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;
using System;

namespace Shared.DCLink.ApplicationServices.SS_GetCsmData
{
	public sealed class GetCsmDataResult : ICloneable<GetCsmDataResult>, IEquatable<GetCsmDataResult>
	{
		public double DeratedOutputCurrent { get; }

		public GetCsmDataResult(double deratedOutputCurrent)
		{
			DeratedOutputCurrent = deratedOutputCurrent;
		}

		public GetCsmDataResult Clone()
		{
			return new GetCsmDataResult(DeratedOutputCurrent);
		}

		public override bool Equals(object? obj)
		{
			return Equals(obj as GetCsmDataResult);
		}

		public bool Equals(GetCsmDataResult? other)
		{
			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Compare.Double.IsEqual is used here in place of ==. A reference check runs first, so
			// comparing an instance with itself returns true at once.
			return other != null && Compare.Double.IsEqual(DeratedOutputCurrent, other.DeratedOutputCurrent);
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(DeratedOutputCurrent);
		}
	}
}
