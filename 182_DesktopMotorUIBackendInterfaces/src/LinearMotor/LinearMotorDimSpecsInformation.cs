/*
 * Holds the dimensioning choices for a linear motor as an immutable value. It carries two
 * single-select specs, for the cooling method and the secondary section configuration, plus three
 * cooler and heat sink flags. It also carries the optional maximum traversing distance and air
 * gap. The constructor only stores its seven arguments, and Equals compares all seven.
 */
using System;
using System.Collections.Generic;

using Siemens.Sizer.Significance;
using Double = Siemens.Sizer.Significance.Compare.Double;

using Desktop.Common.UI.Backend.DimensionSpecification;

using Shared.Common.DomainModel.Commons;

using Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.UI.Backend.Interfaces.LinearMotor;

public class LinearMotorDimSpecsInformation : EqualityComparerBase<LinearMotorDimSpecsInformation>
{
	public LinearMotorDimSpecsInformation(SingleSelectWithNewUpdateArticleDimSpec<CoolingMethodLinearMotor> coolingMethodLinearMotorDimSpec,
		SingleSelectWithNewUpdateArticleDimSpec<SecondarySectionConfiguration> secondarySectionConfigurationDimSpec,
		bool precisionCoolerAvailable,
		bool precisionCoolerNeeded,
		bool heatSinkProfilesNeeded,
		SZDouble? maxTraversingDistance,
		SZDouble? airGap)
	{
		CoolingMethodLinearMotorDimSpec = coolingMethodLinearMotorDimSpec;
		SecondarySectionConfigurationDimSpec = secondarySectionConfigurationDimSpec;
		PrecisionCoolerAvailable = precisionCoolerAvailable;
		PrecisionCoolerNeeded = precisionCoolerNeeded;
		HeatSinkProfilesNeeded = heatSinkProfilesNeeded;
		MaxTraversingDistance = maxTraversingDistance;
		AirGap = airGap;
	}

	public SingleSelectWithNewUpdateArticleDimSpec<CoolingMethodLinearMotor> CoolingMethodLinearMotorDimSpec { get; }
	public SingleSelectWithNewUpdateArticleDimSpec<SecondarySectionConfiguration> SecondarySectionConfigurationDimSpec { get; }
	public bool PrecisionCoolerAvailable { get; }
	public bool PrecisionCoolerNeeded { get; }
	public bool HeatSinkProfilesNeeded { get; }
	public SZDouble? MaxTraversingDistance { get; }
	public SZDouble? AirGap { get; }

	public override bool Equals(object? obj)
	{
		if (obj is not LinearMotorDimSpecsInformation that)
		{
			return false;
		}
		// The two specs go through EqualityComparer.Default, so two nulls match and otherwise the
		// spec type's own Equals decides.
		if (!EqualityComparer<SingleSelectWithNewUpdateArticleDimSpec<CoolingMethodLinearMotor>>.Default.Equals(CoolingMethodLinearMotorDimSpec, that.CoolingMethodLinearMotorDimSpec)) return false;
		if (!EqualityComparer<SingleSelectWithNewUpdateArticleDimSpec<SecondarySectionConfiguration>>.Default.Equals(SecondarySectionConfigurationDimSpec, that.SecondarySectionConfigurationDimSpec)) return false;
		if (PrecisionCoolerAvailable != that.PrecisionCoolerAvailable) return false;
		if (PrecisionCoolerNeeded != that.PrecisionCoolerNeeded) return false;
		if (HeatSinkProfilesNeeded != that.HeatSinkProfilesNeeded) return false;
		// Double is the usings' alias for the Significance library's Compare.Double, so both
		// nullable distances are compared by its IsEqual rather than by System.Double.
		if (!Double.IsEqual(MaxTraversingDistance, that.MaxTraversingDistance)) return false;
		if (!Double.IsEqual(AirGap, that.AirGap)) return false;

		return true;
	}

	public override int GetHashCode()
	{
		// HashCode.Combine takes six values and leaves out PrecisionCoolerAvailable, so instances
		// that differ only there share a hash code. Its random per-process seed also makes the
		// result differ between runs, so it must not be stored.
		return HashCode.Combine(CoolingMethodLinearMotorDimSpec, SecondarySectionConfigurationDimSpec, PrecisionCoolerNeeded, HeatSinkProfilesNeeded, MaxTraversingDistance, AirGap);
	}
}
