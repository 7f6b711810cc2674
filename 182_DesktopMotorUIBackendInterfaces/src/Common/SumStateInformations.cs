/*
 * Gathers the overall dimensioning state of one motor selection into an immutable value. This
 * value holds three headline flags, the motor and option validation results, and sixteen detail
 * statuses. The details cover constraints, environment, load, mains, portfolio settings, specs for
 * standard and linear motors, product availability, operating conditions, electrical braking,
 * current calculation, frequency converter, braking resistor, gearbox and service factor. The
 * short constructor also gives OptionValidationResult the default of its type. Equals and
 * GetHashCode both cover all twenty-one properties. Any property added here must go into the
 * constructor, Equals and GetHashCode together, or equal states could produce different hashes.
 */
using System.Collections.Generic;

using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainServices.Interfaces.DomainClasses;

namespace Desktop.Motor.UI.Backend.Interfaces.Common;

public class SumStateInformations : EqualityComparerBase<SumStateInformations>
{
	/// <summary>
	/// The three flags are stored as given and nothing ties them together, so Pending and
	/// ErrorOccurred can both be true.
	/// </summary>
	public bool Pending { get; }
	public bool ErrorOccurred { get; }
	public bool DetailStateRelevant { get; }

	public ValidationResult MotorValidationResult { get; }
	public MotorDimensioningStatusConstraints DimensioningStatusConstraints { get; }
	public MotorOrGearboxDimensioningStatusEnvironment DimensioningStatusEnvironment { get; }
	public MotorDimensioningStatusLoadMotor DimensioningStatusLoadMotor { get; }
	public MotorDimensioningStatusMains DimensioningStatusMains { get; }
	public MotorDimensioningStatusPortfolioSettings DimensioningStatusPortfolioSettings { get; }
	public MotorDimensioningStatusDimensioningSpecs DimensioningStatusDimensioningSpecs { get; }
	/// <summary>
	/// Each linear property has its own type, separate from its standard-motor counterpart, so
	/// equality and hashing handle each one separately and a state may carry either one or both.
	/// </summary>
	public LinearMotorStatusDimSpecs DimensioningStatusDimensioningSpecsLinear { get; }
	public ValidationResult? DimensioningStatusProductAvailableInDataBase { get; }
	public ValidationResult? DimensioningStatusOperatingConditions { get; }
	public ElectricalBrakingChecksResult ElectricalBrakingChecksResult { get; }
	public LinearMotorElectricalBrakingChecksResult ElectricalBrakingChecksResultLinear { get; }
	public ValidationResult? StatusCurrentCalculation { get; }
	public ValidationResult? DimensioningStatusSelectedFreqConv { get; }
	public DriveSystemBrakingResistorDimensioningStatus DimensioningStatusBrakingResistor { get; }
	public GearBoxDimensioningStatus DimensioningStatusGearbox { get; }
	public ValidationResult? DimensioningStatusServiceFactor { get; }
	public ValidationResult OptionValidationResult { get; }

	public SumStateInformations(
		bool pending,
		bool errorOccurred,
		bool detailStateRelevant,
		ValidationResult motorValidationResult,
		MotorDimensioningStatusConstraints dimensioningStatusConstraints,
		MotorOrGearboxDimensioningStatusEnvironment dimensioningStatusEnvironment,
		MotorDimensioningStatusLoadMotor dimensioningStatusLoadMotor,
		MotorDimensioningStatusMains dimensioningStatusMains,
		MotorDimensioningStatusPortfolioSettings dimensioningStatusPortfolioSettings,
		MotorDimensioningStatusDimensioningSpecs dimensioningStatusDimensioningSpecs,
		LinearMotorStatusDimSpecs dimensioningStatusDimensioningSpecsLinear,
		ValidationResult? dimensioningStatusProductAvailableInDataBase,
		ValidationResult? dimensioningStatusOperatingConditions,
		ElectricalBrakingChecksResult electricalBrakingChecksResult,
		LinearMotorElectricalBrakingChecksResult electricalBrakingChecksResultLinear,
		ValidationResult? statusCurrentCalculation,
		ValidationResult? dimensioningStatusSelectedFreqConv,
		DriveSystemBrakingResistorDimensioningStatus dimensioningStatusBrakingResistor,
		GearBoxDimensioningStatus dimensioningStatusGearbox,
		ValidationResult? dimensioningStatusServiceFactor,
		ValidationResult optionValidationResult)
	{
		// Every argument is stored as given, with no null or range checks, so a null detail status
		// is a valid state and equality has to cope with it.
		Pending = pending;
		ErrorOccurred = errorOccurred;
		DetailStateRelevant = detailStateRelevant;
		MotorValidationResult = motorValidationResult;
		DimensioningStatusConstraints = dimensioningStatusConstraints;
		DimensioningStatusEnvironment = dimensioningStatusEnvironment;
		DimensioningStatusLoadMotor = dimensioningStatusLoadMotor;
		DimensioningStatusMains = dimensioningStatusMains;
		DimensioningStatusPortfolioSettings = dimensioningStatusPortfolioSettings;
		DimensioningStatusDimensioningSpecs = dimensioningStatusDimensioningSpecs;
		DimensioningStatusDimensioningSpecsLinear = dimensioningStatusDimensioningSpecsLinear;
		DimensioningStatusProductAvailableInDataBase = dimensioningStatusProductAvailableInDataBase;
		DimensioningStatusOperatingConditions = dimensioningStatusOperatingConditions;
		ElectricalBrakingChecksResult = electricalBrakingChecksResult;
		ElectricalBrakingChecksResultLinear = electricalBrakingChecksResultLinear;
		StatusCurrentCalculation = statusCurrentCalculation;
		DimensioningStatusSelectedFreqConv = dimensioningStatusSelectedFreqConv;
		DimensioningStatusBrakingResistor = dimensioningStatusBrakingResistor;
		DimensioningStatusGearbox = dimensioningStatusGearbox;
		DimensioningStatusServiceFactor = dimensioningStatusServiceFactor;
		OptionValidationResult = optionValidationResult;
	}

	/// <summary>
	/// Every property takes part in equality. The order of the checks differs from declaration
	/// order, but each check is independent, so only short-circuit speed depends on the order.
	/// </summary>
	/// <summary>
	/// The sum state of an alien motor (181's Alien/SumStateController): only the headline values; the detail
	/// statuses of a catalogue motor stay null.
	/// </summary>
	public SumStateInformations(bool pending, bool errorOccurred, bool detailStateRelevant, ValidationResult motorValidationResult)
		: this(pending, errorOccurred, detailStateRelevant, motorValidationResult, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, default)
	{
	}

	public override bool Equals(object? obj)
	{
		// The reference check returns true for the same instance before any property is read; a
		// null or an object of another type then fails the pattern and returns false.
		if (ReferenceEquals(this, obj)) return true;
		if (obj is not SumStateInformations that) return false;

		if (Pending != that.Pending) return false;
		if (ErrorOccurred != that.ErrorOccurred) return false;
		if (DetailStateRelevant != that.DetailStateRelevant) return false;
		// The two non-nullable ValidationResult properties are compared with the != operator of
		// their type, while the detail statuses go through EqualityComparer.Default.
		if (MotorValidationResult != that.MotorValidationResult) return false;
		// EqualityComparer<T>.Default treats two nulls as equal and a null against a value as
		// unequal, and otherwise calls the status type's own Equals, so each status class decides
		// how deep the comparison goes.
		if (!EqualityComparer<MotorDimensioningStatusDimensioningSpecs>.Default.Equals(DimensioningStatusDimensioningSpecs, that.DimensioningStatusDimensioningSpecs)) return false;
		if (!EqualityComparer<LinearMotorStatusDimSpecs>.Default.Equals(DimensioningStatusDimensioningSpecsLinear, that.DimensioningStatusDimensioningSpecsLinear)) return false;
		if (!EqualityComparer<ValidationResult?>.Default.Equals(DimensioningStatusProductAvailableInDataBase, that.DimensioningStatusProductAvailableInDataBase)) return false;
		if (!EqualityComparer<ValidationResult?>.Default.Equals(DimensioningStatusOperatingConditions, that.DimensioningStatusOperatingConditions)) return false;
		if (!EqualityComparer<ValidationResult?>.Default.Equals(DimensioningStatusSelectedFreqConv, that.DimensioningStatusSelectedFreqConv)) return false;
		if (!EqualityComparer<MotorDimensioningStatusConstraints>.Default.Equals(DimensioningStatusConstraints, that.DimensioningStatusConstraints)) return false;
		if (!EqualityComparer<MotorDimensioningStatusMains>.Default.Equals(DimensioningStatusMains, that.DimensioningStatusMains)) return false;
		if (!EqualityComparer<MotorOrGearboxDimensioningStatusEnvironment>.Default.Equals(DimensioningStatusEnvironment, that.DimensioningStatusEnvironment)) return false;
		if (!EqualityComparer<MotorDimensioningStatusLoadMotor>.Default.Equals(DimensioningStatusLoadMotor, that.DimensioningStatusLoadMotor)) return false;
		if (!EqualityComparer<MotorDimensioningStatusPortfolioSettings>.Default.Equals(DimensioningStatusPortfolioSettings, that.DimensioningStatusPortfolioSettings)) return false;
		if (!EqualityComparer<ElectricalBrakingChecksResult>.Default.Equals(ElectricalBrakingChecksResult, that.ElectricalBrakingChecksResult)) return false;
		if (!EqualityComparer<LinearMotorElectricalBrakingChecksResult>.Default.Equals(ElectricalBrakingChecksResultLinear, that.ElectricalBrakingChecksResultLinear)) return false;
		if (!EqualityComparer<ValidationResult?>.Default.Equals(StatusCurrentCalculation, that.StatusCurrentCalculation)) return false;
		if (!EqualityComparer<DriveSystemBrakingResistorDimensioningStatus>.Default.Equals(DimensioningStatusBrakingResistor, that.DimensioningStatusBrakingResistor)) return false;
		if (!EqualityComparer<GearBoxDimensioningStatus>.Default.Equals(DimensioningStatusGearbox, that.DimensioningStatusGearbox)) return false;
		if (!EqualityComparer<ValidationResult?>.Default.Equals(DimensioningStatusServiceFactor, that.DimensioningStatusServiceFactor)) return false;
		// OptionValidationResult is compared last with the same operator as MotorValidationResult;
		// true is reached only when all twenty-one properties agree.
		if (OptionValidationResult != that.OptionValidationResult) return false;

		return true;
	}

	public override int GetHashCode()
	{
		// unchecked makes each multiply-and-add wrap on overflow instead of throwing, which these
		// large constants cause from the first step.
		unchecked
		{
			// The seed and the negative factor are fixed. Each line multiplies the running value
			// by the factor and adds one property's hash, so the result depends on the order of
			// the lines as well as on the values.
			var hash = 1890062360;
			hash = (hash * -1521134295) + Pending.GetHashCode();
			hash = (hash * -1521134295) + ErrorOccurred.GetHashCode();
			hash = (hash * -1521134295) + DetailStateRelevant.GetHashCode();
			hash = (hash * -1521134295) + MotorValidationResult.GetHashCode();
			// For reference-typed or nullable statuses EqualityComparer<T>.Default.GetHashCode
			// returns 0 on null, so a state from the short constructor adds 0 for each detail
			// status it leaves null.
			hash = (hash * -1521134295) + EqualityComparer<MotorDimensioningStatusConstraints>.Default.GetHashCode(DimensioningStatusConstraints);
			hash = (hash * -1521134295) + EqualityComparer<MotorOrGearboxDimensioningStatusEnvironment>.Default.GetHashCode(DimensioningStatusEnvironment);
			hash = (hash * -1521134295) + EqualityComparer<MotorDimensioningStatusLoadMotor>.Default.GetHashCode(DimensioningStatusLoadMotor);
			hash = (hash * -1521134295) + EqualityComparer<MotorDimensioningStatusMains>.Default.GetHashCode(DimensioningStatusMains);
			hash = (hash * -1521134295) + EqualityComparer<MotorDimensioningStatusPortfolioSettings>.Default.GetHashCode(DimensioningStatusPortfolioSettings);
			// The hash lists the properties in declaration order, not in the order Equals checks
			// them. That is harmless because both cover the same set, but a new property must
			// appear in both.
			hash = (hash * -1521134295) + EqualityComparer<MotorDimensioningStatusDimensioningSpecs>.Default.GetHashCode(DimensioningStatusDimensioningSpecs);
			hash = (hash * -1521134295) + EqualityComparer<LinearMotorStatusDimSpecs>.Default.GetHashCode(DimensioningStatusDimensioningSpecsLinear);
			hash = (hash * -1521134295) + EqualityComparer<ValidationResult?>.Default.GetHashCode(DimensioningStatusProductAvailableInDataBase);
			hash = (hash * -1521134295) + EqualityComparer<ValidationResult?>.Default.GetHashCode(DimensioningStatusOperatingConditions);
			hash = (hash * -1521134295) + EqualityComparer<ValidationResult?>.Default.GetHashCode(DimensioningStatusSelectedFreqConv);
			hash = (hash * -1521134295) + EqualityComparer<ElectricalBrakingChecksResult>.Default.GetHashCode(ElectricalBrakingChecksResult);
			hash = (hash * -1521134295) + EqualityComparer<LinearMotorElectricalBrakingChecksResult>.Default.GetHashCode(ElectricalBrakingChecksResultLinear);
			hash = (hash * -1521134295) + EqualityComparer<ValidationResult?>.Default.GetHashCode(StatusCurrentCalculation);
			hash = (hash * -1521134295) + EqualityComparer<DriveSystemBrakingResistorDimensioningStatus>.Default.GetHashCode(DimensioningStatusBrakingResistor);
			hash = (hash * -1521134295) + EqualityComparer<GearBoxDimensioningStatus>.Default.GetHashCode(DimensioningStatusGearbox);
			hash = (hash * -1521134295) + EqualityComparer<ValidationResult?>.Default.GetHashCode(DimensioningStatusServiceFactor);
			hash = (hash * -1521134295) + OptionValidationResult.GetHashCode();
			return hash;
		}
	}
}
