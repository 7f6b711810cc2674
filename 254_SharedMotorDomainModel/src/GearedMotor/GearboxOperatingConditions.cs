/*
 * Holds a gearbox's installation altitude and ambient temperature, either of which may be null,
 * and compares two instances by value. Its status check reports Ok in every case.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainModel.GearedMotor;

public class GearboxOperatingConditions : EqualityComparerBase<GearboxOperatingConditions>
{
	public GearboxOperatingConditions(int? installationAltitude, double? ambientTemperature)
	{
		InstallationAltitude = installationAltitude;
		AmbientTemperature = ambientTemperature;
	}

	public int? InstallationAltitude { get; }
	public double? AmbientTemperature { get; }

	/// <summary>
	/// Returns Ok without looking at altitude or temperature, even when both are null.
	/// </summary>
	public ValidationResult GetSumStatus() => ValidationResult.Ok;

	public override bool Equals(object obj)
	{
		if (ReferenceEquals(this, obj))
		{
			return true;
		}

		if (!(obj is GearboxOperatingConditions other))
		{
			return false;
		}

		if (!EqualityComparer<int?>.Default.Equals(InstallationAltitude, other.InstallationAltitude))
		{
			return false;
		}

		// Temperature is compared with Compare.Double.IsEqual on nullable doubles, while altitude
		// is compared with exact nullable integer equality.
		if (!Compare.Double.IsEqual(AmbientTemperature, other.AmbientTemperature))
		{
			return false;
		}

		return true;
	}

	public override int GetHashCode()
	{
		var hashCode = new HashCode();
		hashCode.Add(InstallationAltitude);
		hashCode.Add(AmbientTemperature);
		return hashCode.ToHashCode();
	}
}
