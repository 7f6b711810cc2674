/*
 * Bundles four optional load factors into an immutable value with field-wise equality: a speed
 * factor and a torque factor for base load, and the same pair for overload. It is built either
 * from the four values directly or from a LoadFactorsForSimpleSelection, whose work speeds and
 * work loads become the speed and torque factors.
 */
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.LoadData;

namespace Desktop.Motor.UI.Backend.Interfaces.Common;

public class SelectedMotorFactorsInformation : EqualityComparerBase<SelectedMotorFactorsInformation>
{
	public SZDouble? BaseloadSpeedFactor { get; }
	public SZDouble? BaseloadTorqueFactor { get; }
	public SZDouble? OverloadSpeedFactor { get; }
	public SZDouble? OverloadTorqueFactor { get; }

	public SelectedMotorFactorsInformation(SZDouble? baseloadSpeedFactor, SZDouble? baseloadTorqueFactor, SZDouble? overloadSpeedFactor, SZDouble? overloadTorqueFactor)
	{
		BaseloadSpeedFactor = baseloadSpeedFactor;
		BaseloadTorqueFactor = baseloadTorqueFactor;
		OverloadSpeedFactor = overloadSpeedFactor;
		OverloadTorqueFactor = overloadTorqueFactor;
	}

	public SelectedMotorFactorsInformation(LoadFactorsForSimpleSelection? loadFactors)
	{
		// A null source returns at once and leaves all four factors null.
		if (null == loadFactors) { return; }

		BaseloadSpeedFactor = loadFactors.BaseloadWorkSpeed;
		BaseloadTorqueFactor = loadFactors.BaseloadWorkLoad;
		OverloadSpeedFactor = loadFactors.OverloadWorkSpeed;
		OverloadTorqueFactor = loadFactors.OverloadWorkLoad;
	}

	public override bool Equals(object? obj)
	{
		if (obj is not SelectedMotorFactorsInformation that)
		{
			return false;
		}

		// Double is the usings' alias for the Significance library's Compare.Double, not
		// System.Double, so each nullable factor pair is compared by its IsEqual.
		if (!Double.IsEqual(BaseloadSpeedFactor, that.BaseloadSpeedFactor)) return false;
		if (!Double.IsEqual(BaseloadTorqueFactor, that.BaseloadTorqueFactor)) return false;
		if (!Double.IsEqual(OverloadSpeedFactor, that.OverloadSpeedFactor)) return false;
		if (!Double.IsEqual(OverloadTorqueFactor, that.OverloadTorqueFactor)) return false;

		return true;
	}

	public override int GetHashCode()
	{
		// Summing the hashes of the factors that are set makes the result blind to which property
		// holds a value: all null gives 0, and swapping the speed and torque factors gives the
		// same sum.
		var hashCode = 0;

		if (BaseloadSpeedFactor != null)
		{
			hashCode += BaseloadSpeedFactor.GetHashCode();
		}

		if (BaseloadTorqueFactor != null)
		{
			hashCode += BaseloadTorqueFactor.GetHashCode();
		}

		if (OverloadSpeedFactor != null)
		{
			hashCode += OverloadSpeedFactor.GetHashCode();
		}

		if (OverloadTorqueFactor != null)
		{
			hashCode += OverloadTorqueFactor.GetHashCode();
		}

		return hashCode;
	}
}
