/*
 * Immutable request key for CSM data, made of an integer altitude and an order number. Value
 * equality makes equal requests compare and hash alike.
 */
using Shared.Common.DomainModel;
using System;

namespace Shared.DCLink.ApplicationServices.SS_GetCsmData
{
	public sealed class GetCsmDataInput : ICloneable<GetCsmDataInput>, IEquatable<GetCsmDataInput>
	{
		public int InstallationAltitude { get; }

		public string CsmOrderNumber { get; }

		public GetCsmDataInput(int installationAltitude, string csmOrderNumber)
		{
			InstallationAltitude = installationAltitude;
			CsmOrderNumber = csmOrderNumber;
		}

		public GetCsmDataInput Clone()
		{
			return new GetCsmDataInput(InstallationAltitude, CsmOrderNumber);
		}

		public override bool Equals(object? obj)
		{
			return Equals(obj as GetCsmDataInput);
		}

		public bool Equals(GetCsmDataInput? other)
		{
			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Order numbers compare with ordinal string equality, so two null numbers count as
			// equal. A null other is always unequal.
			return other != null && InstallationAltitude == other.InstallationAltitude && CsmOrderNumber == other.CsmOrderNumber;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(InstallationAltitude, CsmOrderNumber);
		}
	}
}
