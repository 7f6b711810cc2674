/*
 * Carries the result of one gearbox dimensioning. It extends the base, which holds dimensioning
 * specs, portfolio settings and environment statuses, with a mechanical status, results, detail
 * results, a braking ramp check and the motor ventilation. SumState folds the base state and four
 * status parts into one ValidationResult through SumStateCalculator, and it is recomputed on every
 * read. Equals checks the five own properties first and then defers to the base class. The hash
 * mixes the base hash with the own properties.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.GearedMotor.Hydra;

// ReSharper disable once CheckNamespace
namespace Shared.Motor.DomainModel.GearedMotor;

public class SimogearGearboxResults : GearboxDimSpecsAndPortfolioStatus
{
    public SimogearGearboxResults(GearboxDimensioningStatusDimSpecs dimensioningStatusDimSpecs, GearBoxDimensioningStatusPortfolioSettings dimensioningStatusPortfolioSettings, MotorOrGearboxDimensioningStatusEnvironment dimensioningStatusEnvironment, GearBoxMechDimensioningStatus dimensioningStatus, GearBoxDimensioningResults dimensioningResults, HydraMotorVentilation motorVentilation, BasicGearBoxLoadCheckStatusAndResult brakingRampCheckResults, GearBoxDimensioningDetailResults dimensioningDetailResults) : base(dimensioningStatusDimSpecs, dimensioningStatusPortfolioSettings, dimensioningStatusEnvironment)
    {
        DimensioningStatus = dimensioningStatus;
        DimensioningResults = dimensioningResults;
        MotorVentilation = motorVentilation;
        BrakingRampCheckResults = brakingRampCheckResults;
        DimensioningDetailResults = dimensioningDetailResults;
    }

    public GearBoxMechDimensioningStatus DimensioningStatus { get; }
    public GearBoxDimensioningResults DimensioningResults { get; }
    public HydraMotorVentilation MotorVentilation { get; }
    public BasicGearBoxLoadCheckStatusAndResult BrakingRampCheckResults { get; }
    public GearBoxDimensioningDetailResults DimensioningDetailResults { get; }

    /// <summary>
    /// A new list of five states is built on each access. DimensioningResults,
    /// DimensioningDetailResults and MotorVentilation do not feed into it. A null
    /// DimensioningStatus or BrakingRampCheckResults throws NullReferenceException here.
    /// </summary>
    public override ValidationResult SumState =>
        SumStateCalculator.GetSumState(new List<ValidationResult>
        {
            base.SumState,
            DimensioningStatusPortfolioSettings.SumState,
            DimensioningStatusDimSpecs.SumState,
            DimensioningStatus.SumState,
            BrakingRampCheckResults.SumState,
        });

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not SimogearGearboxResults other)
        {
            return false;
        }

        // EqualityComparer<T>.Default treats two nulls as equal and a single null as unequal
        // before it calls the type's own Equals.
        if (!EqualityComparer<GearBoxMechDimensioningStatus>.Default.Equals(DimensioningStatus, other.DimensioningStatus))
        {
            return false;
        }

        if (!EqualityComparer<GearBoxDimensioningResults>.Default.Equals(DimensioningResults, other.DimensioningResults))
        {
            return false;
        }

        if (MotorVentilation != other.MotorVentilation)
        {
            return false;
        }

        if (!EqualityComparer<BasicGearBoxLoadCheckStatusAndResult>.Default.Equals(BrakingRampCheckResults, other.BrakingRampCheckResults))
        {
            return false;
        }

        if (!EqualityComparer<GearBoxDimensioningDetailResults>.Default.Equals(DimensioningDetailResults, other.DimensioningDetailResults))
        {
            return false;
        }
        
        // Base fields are compared only after all own fields match. Passing obj lets the base
        // perform its own type test on the same instance.
        return base.Equals(obj);
    }

    public override int GetHashCode()
    {
        // Starts at 17 and, for each part, multiplies by 23 before adding. For example, a base
        // hash of 100 gives 17*23+100 = 491 before the next property is mixed in.
        var hash = 17;

        hash = hash * 23 + base.GetHashCode();
        hash = hash * 23 + DimensioningResults?.GetHashCode() ?? 0;
        hash = hash * 23 + DimensioningStatus?.GetHashCode() ?? 0;
        hash = hash * 23 + MotorVentilation.GetHashCode();
        hash = hash * 23 + BrakingRampCheckResults?.GetHashCode() ?? 0;
        hash = hash * 23 + DimensioningDetailResults?.GetHashCode() ?? 0;

        return hash;
    }
}
