/*
 * Computes the lifetime and stress checks of a planetary gearbox of up to three stages, plus its
 * output bearings, from the load cycle and load characteristics at the gearbox output. Calculate
 * runs two independent paths. The stage path starts at stage 3, at the output, and walks toward
 * stage 1; each stage is checked on its output loads and then converts them to its input loads for
 * the next stage upstream. The output bearing path turns each load segment's torque into a radial
 * force, then derives an equivalent tilting torque, a bearing lifetime and a check of the second
 * output bearing. A separate static region derives an input torque limit from the crown-wheel and
 * sliding-bearing stages through a transmission chain.
 */
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.Interfaces.Transmission;
using Siemens.Sizer.Significance;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.Transmission;

namespace Shared.Motor.DomainServices.GearBoxCalculations;

public class PlanetaryLifetimeCalculator
{
    public PlanetaryLifetimeCalculator(GearBoxRating? rating, ILoadDataProviderForRotaryMotors loadDataProvider)
    {
        Rating = rating;
        LoadDataProvider = loadDataProvider;
        // The radial force is read once here, and both HasRadialForce and GetLeverArm use this
        // cached value, so later changes in the provider are not seen by this instance.
        RadialForce = loadDataProvider.GetRadialForce();
    }
    public GearBoxRating? Rating { get; } 
    public ILoadDataProviderForRotaryMotors LoadDataProvider { get; }

    private RadialForce RadialForce { get; }

    /// <summary>
    /// Runs the stage and output bearing calculations, then blanks out results that do not apply to
    /// this catalog data. Sliding-bearing values are kept only if a stage has a sliding bearing,
    /// the second bearing status only if that bearing is sliding, and crown-wheel values only if a
    /// stage is a crown stage. The second bearing stress percentage is passed on without such a
    /// filter.
    /// </summary>
    public GearboxLifetimeResults Calculate(GearBoxProductData gearBoxProductData,
        IDictionary<string, object?>? primaryConfigurationConsequences, AllLoadsAtStage? loadsAtGearboxOutput)
    {
        var resultStages = CalculateGearboxStages(loadsAtGearboxOutput, gearBoxProductData);
        var resultOutputBearings = CalculateOutputBearings(loadsAtGearboxOutput, gearBoxProductData, primaryConfigurationConsequences);

        var stage4LifetimeCalculation = HasAnyStageSlidingBearing(gearBoxProductData);
        var hasStage2SecondaryOutputBearing = gearBoxProductData.PlanetaryCatalogData?.SecondOutputBearingType ==
                                              GearboxBearingType.Sliding;
        var hasStageCrownWheel = HasAnyStageCrownWheel(gearBoxProductData);

        return new GearboxLifetimeResults
        (
            resultStages.LifetimeValidationResult,
            resultStages.StageLifetime.HasValue ? new SZDouble(resultStages.StageLifetime.Value) : null,
            resultOutputBearings.OutputBearingLifetime.HasValue ? new SZDouble(resultOutputBearings.OutputBearingLifetime.Value) : null,
            stage4LifetimeCalculation ? resultStages.SlidingBearingResult : null,
            stage4LifetimeCalculation ? resultStages.SlidingBearingStressPercentage : null,
            hasStage2SecondaryOutputBearing ? resultOutputBearings.SecondOutputBearingStatus : null,
            resultOutputBearings.SecondOutputBearingStressPercentage,
            hasStageCrownWheel ? resultStages.CrownWheelResult : null,
            hasStageCrownWheel ? resultStages.CrownWheelStressPercentage : null
        );
    }

    /// <summary>
    /// True only when the max-value load cycle has at least one load point; a null input or a
    /// missing cycle yields false.
    /// </summary>
    private static bool HasLoadCycles(AllLoadsAtStage? loadsAtGearboxOutput)
    {
        return loadsAtGearboxOutput?.LoadCycleAtStage?.LoadCycle4MaxValues.LoadPoints4MaxValues.Any() == true;
    }

    private bool HasRadialForce()
    {
        return RadialForce?.Force != null;
    }

    /// <summary>
    /// Looks at all three stage slots whatever Stages4Check says, so a sliding stage outside the
    /// checked range still enables the sliding-bearing output.
    /// </summary>
    private static bool HasAnyStageSlidingBearing(GearBoxProductData gearBoxProductData)
    {
        return gearBoxProductData.PlanetaryCatalogData?.Stage1?.StageBearingType == GearboxBearingType.Sliding ||
               gearBoxProductData.PlanetaryCatalogData?.Stage2?.StageBearingType == GearboxBearingType.Sliding ||
               gearBoxProductData.PlanetaryCatalogData?.Stage3?.StageBearingType == GearboxBearingType.Sliding;
    }

    private static bool HasAnyStageCrownWheel(GearBoxProductData gearBoxProductData)
    {
        return gearBoxProductData.PlanetaryCatalogData?.Stage1?.StageType == GearboxStageType.Crown ||
               gearBoxProductData.PlanetaryCatalogData?.Stage2?.StageType == GearboxStageType.Crown ||
               gearBoxProductData.PlanetaryCatalogData?.Stage3?.StageType == GearboxStageType.Crown;
    }


    /// <summary>
    /// Stages are evaluated from the output side inward: stage 3 if Stages4Check is at least 3,
    /// stage 2 if it is at least 2, and stage 1 always. A skipped stage gets an Unknown placeholder
    /// that passes its loads through unchanged. For example, with Stages4Check = 2 the stage 3
    /// placeholder carries the gearbox output loads, and stage 2 is checked on exactly those.
    /// </summary>
    internal GearboxResultForStage CalculateGearboxStages(AllLoadsAtStage loadsAtGearboxOutput,
        GearBoxProductData gearBoxProductData)
    {
        // Stage 3
        var resultCrownWheel = new GearboxResultForStage(ValidationResult.Unknown, null, ValidationResult.Unknown, 0.0,
            ValidationResult.Unknown, 0.0, loadsAtGearboxOutput);
        // Stays true only while every evaluated stage yields a lifetime. Crown stages count as
        // done even without one, because CalculateLifetimeOfSingleStage never gives them a
        // lifetime.
        var hasLifetimeForAllStages = true;
        if (gearBoxProductData.PlanetaryCatalogData!.Stages4Check >= 3)
        {
            resultCrownWheel = CalculateResultOfSingleStage(loadsAtGearboxOutput,
                gearBoxProductData.PlanetaryCatalogData!.Stage3,
                gearBoxProductData.PlanetaryCatalogData!.AllowRatingByFatigueStrength);

            hasLifetimeForAllStages =
                hasLifetimeForAllStages && (resultCrownWheel.StageLifetime.HasValue ||
                                            gearBoxProductData.PlanetaryCatalogData!.Stage3.StageType ==
                                            GearboxStageType.Crown);
        }

        // Stage 2
        var resultStage2 = new GearboxResultForStage(ValidationResult.Unknown, null, ValidationResult.Unknown, 0.0,
            ValidationResult.Unknown, 0.0, resultCrownWheel.LoadsAtStageInput);
        if (gearBoxProductData.PlanetaryCatalogData!.Stages4Check >= 2)
        {
            // Uses the loads at the input of stage 3, or the unchanged output loads when stage 3
            // was skipped.
            resultStage2 = CalculateResultOfSingleStage(resultCrownWheel.LoadsAtStageInput,
                gearBoxProductData.PlanetaryCatalogData!.Stage2,
                gearBoxProductData.PlanetaryCatalogData!.AllowRatingByFatigueStrength);

            hasLifetimeForAllStages =
                hasLifetimeForAllStages && (resultStage2.StageLifetime.HasValue ||
                                            gearBoxProductData.PlanetaryCatalogData!.Stage2.StageType ==
                                            GearboxStageType.Crown);
        }

        // Stage 1
        var resultStage1 = CalculateResultOfSingleStage(resultStage2.LoadsAtStageInput,
            gearBoxProductData.PlanetaryCatalogData!.Stage1,
            gearBoxProductData.PlanetaryCatalogData!.AllowRatingByFatigueStrength);

        hasLifetimeForAllStages =
            hasLifetimeForAllStages && (resultStage1.StageLifetime.HasValue ||
                                        gearBoxProductData.PlanetaryCatalogData!.Stage1.StageType ==
                                        GearboxStageType.Crown);

        // Stage 1 input loads end up in the combined result as the loads at the gearbox input.
        return CreateResultForStages(resultStage1, resultStage2, resultCrownWheel, hasLifetimeForAllStages);
    }

    /// <summary>
    /// Combines the three stage results into one. The validation states are merged by
    /// SumStateCalculator, and the stress percentages take the maximum; placeholder stages carry
    /// 0.0, so they never raise it.
    /// </summary>
    private static GearboxResultForStage CreateResultForStages(GearboxResultForStage resultStage1,
        GearboxResultForStage resultStage2,
        GearboxResultForStage resultStage3, bool couldAllLifetimesBeCalculated)
    {
        var resultLifetimeValidation = SumStateCalculator.GetSumState(new[]
        {
            resultStage1.LifetimeValidationResult, resultStage2.LifetimeValidationResult,
            resultStage3.LifetimeValidationResult
        });
        double? resultLifetime = null;
        // The lifetime is the smallest stage lifetime, but only when all stages could be
        // calculated, and it starts from stage 1. With stage lifetimes 20000, 15000 and null for a
        // crown stage 3, the result is 15000. If stage 1 has no lifetime, the result stays null.
        if (couldAllLifetimesBeCalculated)
        {
            resultLifetime = resultStage1.StageLifetime;
            if (resultLifetime != null && resultStage2.StageLifetime != null)
            {
                resultLifetime = Math.Min((double) resultLifetime!, (double) resultStage2.StageLifetime);
            }

            if (resultLifetime != null && resultStage3.StageLifetime != null)
            {
                resultLifetime = Math.Min((double) resultLifetime!, (double) resultStage3.StageLifetime);
            }
        }

        var resultSlidingBearingStatus = SumStateCalculator.GetSumState(new[]
        {
            resultStage1.SlidingBearingResult, resultStage2.SlidingBearingResult, resultStage3.SlidingBearingResult
        });
        var maxResultSlidingBearingStressPercentage = Math.Max(resultStage1.SlidingBearingStressPercentage,
            Math.Max(resultStage2.SlidingBearingStressPercentage, resultStage3.SlidingBearingStressPercentage));

        var resultCrownWheelStatus = SumStateCalculator.GetSumState(new[]
        {
            resultStage1.CrownWheelResult, resultStage2.CrownWheelResult, resultStage3.CrownWheelResult
        });
        var resultCrownWheelStressPercentage = Math.Max(resultStage1.CrownWheelStressPercentage,
            Math.Max(resultStage2.CrownWheelStressPercentage, resultStage3.CrownWheelStressPercentage));

        return new GearboxResultForStage(resultLifetimeValidation, resultLifetime, resultSlidingBearingStatus,
            maxResultSlidingBearingStressPercentage,
            resultCrownWheelStatus, resultCrownWheelStressPercentage, resultStage1.LoadsAtStageInput);
    }

    /// <summary>
    /// Checks one stage on the loads at its output: the lifetime, the sliding bearing and the
    /// crown-wheel stress. It then converts those loads through a one-link transmission built from
    /// the stage ratio, inertia and efficiency. The returned loads are those at the stage input,
    /// which the caller uses as the next upstream stage's output loads.
    /// </summary>
    internal GearboxResultForStage CalculateResultOfSingleStage(AllLoadsAtStage loadsAtStageOutput,
        PlanetaryGearboxStage gearboxStageData,
        bool isRatingByFatigueAllowed)
    {
        ArgumentNullException.ThrowIfNull(gearboxStageData);
        // Ratio, efficiency and inertia are needed for the transmission link below, so they are
        // guarded before any check runs.
        gearboxStageData.StageRatio.IsNotNull(nameof(gearboxStageData.StageRatio));
        gearboxStageData.StageEfficiency.IsNotNull(nameof(gearboxStageData.StageEfficiency));
        gearboxStageData.StageInertia.IsNotNull(nameof(gearboxStageData.StageInertia));

        var (resultLifetimeValidation, stageLifetime) =
            CalculateLifetimeOfSingleStage(loadsAtStageOutput?.LoadCycleAtStage, gearboxStageData, isRatingByFatigueAllowed);

        var (resultStatus, resultStressPercentage) =
            CheckSlidingBearing(loadsAtStageOutput, gearboxStageData);

        var (resultCrownWheelStatus, crownWheelStressPercentage) =
            CheckCrownWheelStress(loadsAtStageOutput, gearboxStageData);

        ITransmissionLink transmissionLink = new TransmissionLink(1,
            gearboxStageData.StageRatio.Value,
            gearboxStageData.StageInertia.Value,
            gearboxStageData.StageEfficiency.Value);

        var calculatedLoadAtStageOutput =
            LoadAtStageCalculatorForAllLoads.CalculateLoadsOnTransmissionInput(loadsAtStageOutput, transmissionLink);

        return new GearboxResultForStage(resultLifetimeValidation, stageLifetime, resultStatus, resultStressPercentage,
            resultCrownWheelStatus, crownWheelStressPercentage, calculatedLoadAtStageOutput);
    }

    /// <summary>
    /// Gives a lifetime only for planetary stages, and only when fatigue-strength rating is
    /// selected and the catalog allows it; otherwise the state is Unknown. A missing load cycle
    /// gives Warning. A missing service life, or a missing gearing or bearing lifetime, gives Ok
    /// with no value.
    /// </summary>
    internal (ValidationResult resultStatus, double? stageLifetime) CalculateLifetimeOfSingleStage(
        ILoadCycleAtStage? loadCycleAtStageOutput,
        PlanetaryGearboxStage gearboxStageData,
        bool isRatingByFatigueAllowed)
    {
        if (Rating != GearBoxRating.FatigueStrength || !isRatingByFatigueAllowed ||
            gearboxStageData.StageType != GearboxStageType.Planetary)
            return (ValidationResult.Unknown, null);

        if (loadCycleAtStageOutput is null)
            return (ValidationResult.Warning, null);

        if (gearboxStageData.StageServiceLife is null)
            return (ValidationResult.Ok, null);

        var gearingLifetime = CalculateGearingLifetime(loadCycleAtStageOutput, gearboxStageData);
        var innerBearingLifetime = CalculateInnerBearingLifetime(loadCycleAtStageOutput, gearboxStageData);
        if (gearingLifetime == null || innerBearingLifetime == null)
            return (ValidationResult.Ok, null);

        var stageLifetime = Math.Min((double) gearingLifetime, (double) innerBearingLifetime);
        // The stage lifetime is capped by the catalog service life. For example, gearing 30000,
        // bearing 25000 and service life 20000 give 20000.
        return (ValidationResult.Ok, Math.Min(stageLifetime, (double) gearboxStageData.StageServiceLife));
    }

    /// <summary>
    /// If the absolute maximum torque stays within the continuous output torque, the service life
    /// is returned directly. Otherwise only segments above the continuous torque add damage, and
    /// the lifetime is the cycle's total duration divided by the summed damage. For example,
    /// TotalDuration 100 and damage 0.005 give 20000.
    /// </summary>
    internal double? CalculateGearingLifetime(ILoadCycleAtStage loadCycleAtStageOutput,
        PlanetaryGearboxStage gearBoxStageData)
    {
        gearBoxStageData.StageContinuousOutputTorque.IsNotNull(nameof(gearBoxStageData.StageContinuousOutputTorque));

        double? stageMaxLoadTorque = loadCycleAtStageOutput.LoadCycle4MaxValues.AbsoluteMaxWorkLoadPoint.WorkLoad;
        if (Math.Abs(stageMaxLoadTorque.Value).IsLowerOrEqual(gearBoxStageData.StageContinuousOutputTorque.Value))
        {
            return gearBoxStageData.StageServiceLife;
        }

        var segmentsHigherThanCont =
            loadCycleAtStageOutput.LoadSegments.Where(x =>
                Math.Abs(x.EffectiveWorkLoad).IsGreater(gearBoxStageData.StageContinuousOutputTorque.Value));
        double damage = 0.0;
        foreach (var loadCycleSegment in segmentsHigherThanCont)
        {
            damage += CalculateDamageInSegment(loadCycleSegment, loadCycleAtStageOutput.DeltaT, gearBoxStageData);
        }

        // Even when the peak exceeds the continuous torque, every segment's effective torque may
        // be at or below it; the damage is then zero, and the service life is returned instead of
        // dividing by zero.
        if (damage.IsEqual(0.0))
        {
            return gearBoxStageData.StageServiceLife;
        }

        return loadCycleAtStageOutput.TotalDuration
               / damage;
    }

    /// <summary>
    /// Damage is the segment work time divided by e raised to (A − |T|/Tcont)/B, so a higher torque
    /// ratio shrinks the exponent and raises the damage. For example, speed 1200 and deltaT 0.5
    /// give a work time of 10. With A = 5, B = 1 and a ratio of 1.5, the exponent is 3.5, e^3.5 ≈
    /// 33.1, and the damage ≈ 0.302. Each segment uses the same deltaT passed in.
    /// </summary>
    internal double CalculateDamageInSegment(ILoadCycleSegment segment, double deltaT,
        PlanetaryGearboxStage gearBoxStageData)
    {
        ArgumentNullException.ThrowIfNull(segment);
        gearBoxStageData.StageContinuousOutputTorque.IsNotNull(nameof(gearBoxStageData.StageContinuousOutputTorque));
        gearBoxStageData.StageWoehlerCoefficientA.IsNotNull(nameof(gearBoxStageData.StageWoehlerCoefficientA));
        gearBoxStageData.StageWoehlerCoefficientB.IsNotNull(nameof(gearBoxStageData.StageWoehlerCoefficientB));

        double workTime = Math.Abs(segment.AverageWorkSpeed) / 60.0 * deltaT;
        var exponent = (gearBoxStageData.StageWoehlerCoefficientA.Value -
                        (Math.Abs(segment.EffectiveWorkLoad) / gearBoxStageData.StageContinuousOutputTorque.Value)) /
                       gearBoxStageData.StageWoehlerCoefficientB.Value;
        var divider = Math.Pow(Math.E, exponent);
        return workTime / divider;
    }

    /// <summary>
    /// Only rolling bearings get a bearing lifetime here; any other bearing type returns the
    /// service life, and sliding bearings are rated by CheckSlidingBearing instead. Guards follow
    /// the type check, so their values are required only for rolling bearings.
    /// </summary>
    internal double? CalculateInnerBearingLifetime(ILoadCycleAtStage loadCycleAtStageOutput,
        PlanetaryGearboxStage gearBoxStageData)
    {
        gearBoxStageData.StageBearingType.IsNotNull(nameof(gearBoxStageData.StageBearingType));
        if (gearBoxStageData.StageBearingType != GearboxBearingType.Rolling)
            return gearBoxStageData.StageServiceLife;

        gearBoxStageData.StageServiceLife.IsNotNull(nameof(gearBoxStageData.StageServiceLife));
        gearBoxStageData.StageReferenceOutputSpeed.IsNotNull(nameof(gearBoxStageData.StageReferenceOutputSpeed));
        gearBoxStageData.StageContinuousOutputTorque.IsNotNull(nameof(gearBoxStageData.StageContinuousOutputTorque));
        double? maxLoadTorque = loadCycleAtStageOutput.LoadCycle4MaxValues.AbsoluteMaxWorkLoadPoint.WorkLoad;
        ArgumentNullException.ThrowIfNull(maxLoadTorque, nameof(maxLoadTorque));

        // Both conditions must hold to skip the formula: the average speed must be at or below the
        // reference speed, and the peak torque at or below the continuous torque.
        if (loadCycleAtStageOutput.AverageWorkSpeed.IsLowerOrEqual(
                gearBoxStageData.StageReferenceOutputSpeed.Value) &&
            Math.Abs(maxLoadTorque.Value).IsLowerOrEqual(gearBoxStageData.StageContinuousOutputTorque.Value))
        {
            return gearBoxStageData.StageServiceLife;
        }

        var equivalentLoadTorque = CalculateEquivalentLoadTorque(loadCycleAtStageOutput);
        var speedDivider = gearBoxStageData.StageReferenceOutputSpeed.Value / loadCycleAtStageOutput.AverageWorkSpeed;
        var toquePower = Math.Pow(gearBoxStageData.StageContinuousOutputTorque.Value / equivalentLoadTorque, 3.33d);
        // Scales the constant by the ratio of reference speed to average speed and by
        // (Tcont/Teq)^3.33. For example, a reference speed of 1000 and an average of 500 give 2,
        // and a torque ratio of 0.5 gives ≈ 0.0994, so the result is ≈ 14.3 million.
        return 72000000.0 * speedDivider * toquePower;
    }

    /// <summary>
    /// Speed-weighted mean of |T|^3.33 over all segments, raised to 0.3, which is close to 1/3.33.
    /// For example, T = 10 at speed 100 and T = 20 at speed 300 give about 18.5. With no segments,
    /// or all speeds zero, the division is 0/0 and the result is NaN.
    /// </summary>
    internal double CalculateEquivalentLoadTorque(ILoadCycleAtStage loadCycleAtStage)
    {
        double workTorqueSpeedCalculation = 0.0;
        double speedSum = 0.0;

        foreach (var loadCycleSegment in loadCycleAtStage.LoadSegments)
        {
            workTorqueSpeedCalculation += Math.Pow(Math.Abs(loadCycleSegment.EffectiveWorkLoad), 3.33) *
                                          Math.Abs(loadCycleSegment.AverageWorkSpeed);
            speedSum += Math.Abs(loadCycleSegment.AverageWorkSpeed);
        }

        return Math.Pow(workTorqueSpeedCalculation / speedSum, 0.3);
    }

    /// <summary>
    /// Applies only to planetary stages with sliding bearings, and needs at least one load;
    /// otherwise it returns Unknown and 0.
    /// </summary>
    internal static (ValidationResult slidingBearingResult, double stressPercentage) CheckSlidingBearing(
        AllLoadsAtStage? loadsAtStageOutput,
        PlanetaryGearboxStage stageData)
    {
        if (stageData.StageBearingType != GearboxBearingType.Sliding ||
            stageData.StageType != GearboxStageType.Planetary)
        {
            return (ValidationResult.Unknown, 0.0);
        }

        if (loadsAtStageOutput is null || !loadsAtStageOutput.HasAtLeastOneLoad())
        {
            return (ValidationResult.Unknown, 0.0);
        }

        stageData.StageK4Factor.IsNotNull(nameof(stageData.StageK4Factor));

        var relevantLoadPointsForStageChecks = GetRelevantLoadPointsForStageChecks(loadsAtStageOutput);

        var result = ValidationResult.Ok;
        var maxStressPercentage = 0.0;
        foreach (var loadPoint in relevantLoadPointsForStageChecks)
        {
            // Stress is |speed|·|torque|/K4 for each point. For example, speed 1000, torque 50 and
            // K4 62500 give 0.8, shown as 80 %. Any point whose ratio is greater than 1, compared
            // at precision 3, turns the result into Error, but the loop still finds the maximum
            // percentage.
            var rawStressImpact = (Math.Abs(loadPoint.Y) * Math.Abs(loadPoint.X)) / stageData.StageK4Factor.Value;
            if (rawStressImpact.IsGreater(1.0d, 3))
            {
                result = ValidationResult.Error;
            }

            maxStressPercentage = Math.Max(maxStressPercentage, rawStressImpact * 100);
        }

        return (result, maxStressPercentage);
    }

    /// <summary>
    /// Same scheme as CheckSlidingBearing, but only for crown stages.
    /// </summary>
    internal static (ValidationResult resultStatus, double stressPercentage) CheckCrownWheelStress(
        AllLoadsAtStage? loadsAtStageOutput, PlanetaryGearboxStage stageData)
    {
        if (stageData.StageType != GearboxStageType.Crown)
        {
            return (ValidationResult.Unknown, 0.0);
        }

        if (loadsAtStageOutput is null || !loadsAtStageOutput.HasAtLeastOneLoad())
        {
            return (ValidationResult.Unknown, 0.0);
        }

        stageData.StageK4Factor.IsNotNull(nameof(stageData.StageK4Factor));

        var relevantLoadPointsForStageChecks = GetRelevantLoadPointsForStageChecks(loadsAtStageOutput);

        var result = ValidationResult.Ok;
        var maxStressPercentage = 0.0;
        foreach (var loadPoint in relevantLoadPointsForStageChecks)
        {
            // Dividing by 60/(2π) multiplies speed by 2π/60, the factor between revolutions per
            // minute and radians per second. For example, speed 1000 and torque 50 give ≈ 5236;
            // with K4 5000 the ratio is ≈ 1.047, which is Error at 104.7 %.
            var rawStressImpact = (Math.Abs(loadPoint.Y) * Math.Abs(loadPoint.X)) / (60.0 / (2.0 * Math.PI)) / stageData.StageK4Factor.Value;
            if (rawStressImpact.IsGreater(1.0d, 3))
            {
                result = ValidationResult.Error;
            }

            maxStressPercentage = Math.Max(maxStressPercentage, rawStressImpact * 100);
        }

        return (result, maxStressPercentage);
    }

    /// <summary>
    /// Collects the points both stress checks use. Segments become points with average speed as X
    /// and effective torque as Y, followed by the base-load and overload curve points and extra
    /// points from the load characteristics. Null lists are skipped, and the list is empty when
    /// there is neither a segmented cycle nor characteristics.
    /// </summary>
    private static List<CurvePoint2D> GetRelevantLoadPointsForStageChecks(AllLoadsAtStage? loadsAtStageOutput)
    {
        var relevantLoadPointsForStageChecks = new List<CurvePoint2D>();
        if (loadsAtStageOutput.HasLoadCycleWithSegments())
        {
            relevantLoadPointsForStageChecks = loadsAtStageOutput.LoadCycleAtStage!.LoadSegments
                .Select(sg => new CurvePoint2D(sg.AverageWorkSpeed, sg.EffectiveWorkLoad)).ToList();
        }

        if (loadsAtStageOutput?.LoadCharacteristics is not null)
        {
            if (loadsAtStageOutput.LoadCharacteristics.RelevantBaseloadCurvePoints is not null)
            {
                relevantLoadPointsForStageChecks.AddRange(loadsAtStageOutput.LoadCharacteristics
                    .RelevantBaseloadCurvePoints);
            }

            if (loadsAtStageOutput.LoadCharacteristics.AdditionalBaseloadPoints is not null)
            {
                relevantLoadPointsForStageChecks.AddRange(loadsAtStageOutput.LoadCharacteristics
                    .AdditionalBaseloadPoints);
            }

            if (loadsAtStageOutput.LoadCharacteristics.RelevantOverloadCurvePoints is not null)
            {
                relevantLoadPointsForStageChecks.AddRange(loadsAtStageOutput.LoadCharacteristics
                    .RelevantOverloadCurvePoints);
            }

            if (loadsAtStageOutput.LoadCharacteristics.AdditionalOverloadPoints is not null)
            {
                relevantLoadPointsForStageChecks.AddRange(loadsAtStageOutput.LoadCharacteristics
                    .AdditionalOverloadPoints);
            }
        }

        return relevantLoadPointsForStageChecks;
    }

    /// <summary>
    /// The output bearing path needs a radial force, a load cycle with max-value points and a lever
    /// arm; if any is missing, it returns no lifetime, Unknown and no stress.
    /// </summary>
    internal OutputBearingsResult CalculateOutputBearings(AllLoadsAtStage? loadsAtGearboxOutput,
        GearBoxProductData gearBoxProductData, IDictionary<string, object?>? primaryConfigurationConsequences)
    {
        if (!HasRadialForce() || loadsAtGearboxOutput is null || !HasLoadCycles(loadsAtGearboxOutput))
        {
            return new OutputBearingsResult(null, ValidationResult.Unknown, null);
        }

        var leverArm = GetLeverArm(gearBoxProductData, primaryConfigurationConsequences);
        if (leverArm == null)
        {
            return new OutputBearingsResult(null, ValidationResult.Unknown, null);
        }

        var radialForces = PrepareRadialForces(loadsAtGearboxOutput);
        
        var outputBearingLifetime = CalculateOutputBearingLifetime(radialForces,
            loadsAtGearboxOutput.LoadCycleAtStage!.AverageWorkSpeed!,
            gearBoxProductData,
            (double) leverArm);

        var (firstOutputBearingStatus, firstOutputBearingStressPercentage) =
            CheckSecondOutputBearing(radialForces, gearBoxProductData, (double) leverArm);

        return new OutputBearingsResult(outputBearingLifetime, firstOutputBearingStatus, firstOutputBearingStressPercentage);
    }

    /// <summary>
    /// Maps each segment to a point with |average speed| as X and |radial force for its effective
    /// torque| as Y. If the provider has no force for any one segment, the whole list is dropped.
    /// An empty list then gives no lifetime, through a zero divisor, and an Unknown second bearing
    /// status.
    /// </summary>
    internal List<CurvePoint2D> PrepareRadialForces(AllLoadsAtStage loadsAtGearboxOutput)
    {
        var loadSegments = loadsAtGearboxOutput.LoadCycleAtStage?.LoadSegments;
        if (loadSegments is null)
        {
            return new List<CurvePoint2D>();
        }

        var segments = new List<CurvePoint2D>(loadSegments.Count);
        foreach (var loadCycleSegment in loadSegments)
        {
            var dataPoint = LoadDataProvider.GetRadialForceForTorque(loadCycleSegment.EffectiveWorkLoad);
            if (dataPoint == null)
            {
                return new List<CurvePoint2D>();
            }

            segments.Add(new CurvePoint2D(Math.Abs(loadCycleSegment.AverageWorkSpeed), Math.Abs((double) dataPoint)));
        }

        return segments;
    }

    /// <summary>
    /// The lever arm from ShaftAndLeverArm is scaled by 0.001 to meters. For example, 120 becomes
    /// 0.12. Null stays null.
    /// </summary>
    internal double? GetLeverArm(GearBoxProductData gearBoxProductData,
        IDictionary<string, object?>? primaryConfigurationConsequences)
    {
        var consequences = primaryConfigurationConsequences.ExtractConsequences();
        var leverArmOrNull = ShaftAndLeverArm.GetLeverArm(consequences, gearBoxProductData, RadialForce);
        const double factorToMeter = 0.001;
        return leverArmOrNull == null ? null : (double) leverArmOrNull * factorToMeter;
    }

    /// <summary>
    /// Gives a value only when the catalog has an output bearing service life and allows its
    /// display. The lifetime is (16666/average speed)·(K1/M)^P·3600, capped by that service life.
    /// For example, speed 100, K1/M = 2 and P = 3 give about 4.8 million before the cap.
    /// </summary>
    internal static double? CalculateOutputBearingLifetime(
        List<CurvePoint2D> radialForces,
        double averageOutputSpeed,
        GearBoxProductData gearBoxProductData,
        double leverArm)
    {
        if (!(gearBoxProductData.PlanetaryCatalogData!.ServiceLifeOutputBearing.HasValue &&
              gearBoxProductData.PlanetaryCatalogData!.AllowDisplayOfOutputBearingLifetime))
        {
            return null;
        }

        var equivalentTiltingTorque = CalculateEquivalentTiltingTorque(radialForces, gearBoxProductData, leverArm);
        if (equivalentTiltingTorque is null)
        {
            return null;
        }

        ArgumentNullException.ThrowIfNull(gearBoxProductData.PlanetaryCatalogData.TiltingCoefficientK1);
        var lifetimeFactorD6 = (16666.0 / averageOutputSpeed) *
                               Math.Pow(
                                   gearBoxProductData.PlanetaryCatalogData!.TiltingCoefficientK1.Value!.Value /
                                   (double) equivalentTiltingTorque,
                                   gearBoxProductData.PlanetaryCatalogData!.BearingCoefficientP.Value!.Value) * 3600;
        var min = Math.Min(lifetimeFactorD6, gearBoxProductData.PlanetaryCatalogData!.ServiceLifeOutputBearing!.Value.Value);
        return min;
    }

    /// <summary>
    /// The tilting torque is the equivalent radial force times the lever arm plus the inner shaft
    /// length; a missing shaft length counts as 0.
    /// </summary>
    internal static double? CalculateEquivalentTiltingTorque(List<CurvePoint2D> radialForces, GearBoxProductData gearBoxProductData, double leverArm)
    {
        var radialForceEquivalent = CalculateEquivalentRadialForce(radialForces, gearBoxProductData);
        if (!radialForceEquivalent.HasValue)
        {
            return null;
        }
        
        var bearingDistanceInner = leverArm + (gearBoxProductData.PlanetaryCatalogData!.InnerShaftLength?.Value ?? 0.0);
        var equivalentTiltingTorque = radialForceEquivalent.Value * bearingDistanceInner;
        return (double) equivalentTiltingTorque;
    }

    /// <summary>
    /// Speed-weighted P-mean of the radial forces: the sum of speed·F^P divided by the sum of
    /// speeds, then the 1/P root. For example, 1000 at speed 100 and 2000 at speed 300 with P = 3
    /// give ≈ 1842. It returns null when the speeds sum to zero, which includes an empty list.
    /// </summary>
    internal static double? CalculateEquivalentRadialForce(List<CurvePoint2D> radialForces,
        GearBoxProductData gearBoxProductData)
    {
        gearBoxProductData.PlanetaryCatalogData!.BearingCoefficientP.IsNotNull(nameof(gearBoxProductData.PlanetaryCatalogData.BearingCoefficientP));

        double bearingCoefficientP = gearBoxProductData.PlanetaryCatalogData!.BearingCoefficientP.Value!.Value;

        double dividend = 0.0;
        double divisor = 0.0;
        foreach (var force in radialForces)
        {
            dividend += force.X * Math.Pow(force.Y, bearingCoefficientP);
            divisor += force.X;
        }

        if (divisor == 0.0)
        {
            return null;
        }

        double result = Math.Pow(dividend / divisor, 1.0 / bearingCoefficientP);

        return result;
    }

    /// <summary>
    /// Applies only to a sliding second output bearing. A missing or zero bearing distance yields
    /// Error, because the force split below divides by it.
    /// </summary>
    internal static (ValidationResult resultStatus, double? stressPercentage) CheckSecondOutputBearing(List<CurvePoint2D> radialForces,
        GearBoxProductData gearBoxProductData, double leverArm)
    {
        if (gearBoxProductData.PlanetaryCatalogData!.SecondOutputBearingType != GearboxBearingType.Sliding)
        {
            return (ValidationResult.Unknown, null);
        }

        if (radialForces.Count == 0)
        {
            return (ValidationResult.Unknown, null);
        }

        if (gearBoxProductData.PlanetaryCatalogData!.OutputBearingsDistance is null ||
            gearBoxProductData.PlanetaryCatalogData!.OutputBearingsDistance.Value.Value.IsEqual(0.0))
        {
            return (ValidationResult.Error, null);
        }

        var slidingBearingMaximumForce =
            new Curve2D(gearBoxProductData.PlanetaryCatalogData!.SecondOutputBearingMaxForce, 1.0, 1.0);

        // Distance from the second bearing to the load point, used as a lever balanced over the
        // bearing distance. For example, lever arm 0.1, inner shaft 0.05 and bearing distance 0.1
        // give 0.05. A force of 1000 then puts 500 on the bearing; against a maximum of 400 that
        // is 125 %, which is Error.
        var secondOutputBearingLoadLevarDistance = leverArm + (gearBoxProductData.PlanetaryCatalogData!.InnerShaftLength?.Value ?? 0.0) -
                                gearBoxProductData.PlanetaryCatalogData!.OutputBearingsDistance.Value.Value;
        double maxStress = 0.0;

        var result = ValidationResult.Ok;
        foreach (var radialForcePoint in radialForces)
        {
            var forcePerSegment =
                radialForcePoint.Y * secondOutputBearingLoadLevarDistance /
                gearBoxProductData.PlanetaryCatalogData!.OutputBearingsDistance.Value.Value;
            var maxForceAt1DegreeSlope = GetMaxForceCurveResult(radialForcePoint.X, slidingBearingMaximumForce);

            // A speed for which the maximum-force curve gives no usable value makes the whole
            // check Error, with no percentage.
            if (maxForceAt1DegreeSlope == null)
            {
                return (ValidationResult.Error, null);
            }

            var absMaxStress = Math.Abs(forcePerSegment / (double) maxForceAt1DegreeSlope);
            if (absMaxStress.IsGreater(1.0, 3))
            {
                result = ValidationResult.Error;
            }

            maxStress = Math.Max(maxStress, absMaxStress * 100);
        }

        return (result, maxStress);
    }

    /// <summary>
    /// Rounds the speed to three significant digits before the lookup; for example, 1234.5 becomes
    /// 1230. The curve is extrapolated only below its smallest X; above the curve range no value is
    /// given. A zero maximum force also returns null, so callers never divide by it.
    /// </summary>
    private static double? GetMaxForceCurveResult(double radialForceSpeed,
        ICurve2DAccessor bearingMaxForce)
    {
        (double rounedSpeed, _) = Significance.RoundToSigDigits(radialForceSpeed, 3);
        bool couldGetValue = bearingMaxForce.TryGetYFromX(radialForceSpeed, rounedSpeed, out var maxForceAt1DegreeSlope);

        if (!couldGetValue && rounedSpeed.IsLower(bearingMaxForce.GetMinX()))
        {
            couldGetValue = bearingMaxForce.TryGetYFromXExtrapolated(radialForceSpeed, rounedSpeed, out maxForceAt1DegreeSlope);
        }

        if (!couldGetValue || maxForceAt1DegreeSlope.IsEqual(0))
        {
            return null;
        }

        return maxForceAt1DegreeSlope;
    }


    /// <summary>
    /// Result of one stage, or of all stages combined, together with the loads at its input; those
    /// loads chain each stage into the next upstream one.
    /// </summary>
    internal class GearboxResultForStage
    {
        public GearboxResultForStage(ValidationResult lifetimeValidationResult, double? stageLifetime,
            ValidationResult slidingBearingResult,
            double slidingBearingStressPercentage, ValidationResult crownWheelResult, double crownWheelStressPercentage,
            AllLoadsAtStage loadsAtStageInput)
        {
            LifetimeValidationResult = lifetimeValidationResult;
            StageLifetime = stageLifetime;
            SlidingBearingResult = slidingBearingResult;
            SlidingBearingStressPercentage = slidingBearingStressPercentage;
            CrownWheelResult = crownWheelResult;
            CrownWheelStressPercentage = crownWheelStressPercentage;
            LoadsAtStageInput = loadsAtStageInput;
        }

        public ValidationResult LifetimeValidationResult { get; }
        public double? StageLifetime { get; }
        public ValidationResult SlidingBearingResult { get; }
        public double SlidingBearingStressPercentage { get; }
        public ValidationResult CrownWheelResult { get; }
        public double CrownWheelStressPercentage { get; }
        public AllLoadsAtStage LoadsAtStageInput { get; }
    }

    /// <summary>
    /// Output bearing results; all values are nullable except the status, which is Unknown whenever
    /// the check could not run.
    /// </summary>
    internal class OutputBearingsResult
    {
        public OutputBearingsResult(double? outputBearingsLifetime, ValidationResult secondOutputBearingStatus,
            double? secondOutputBearingStressPercentage)
        {
            OutputBearingLifetime = outputBearingsLifetime;
            SecondOutputBearingStatus = secondOutputBearingStatus;
            SecondOutputBearingStressPercentage = secondOutputBearingStressPercentage;
        }

        public double? OutputBearingLifetime { get; }
        public ValidationResult SecondOutputBearingStatus { get; }
        public double? SecondOutputBearingStressPercentage { get; }
    }

    #region Transmission chain

    /// <summary>
    /// Returns null if no stage is a crown stage or has a sliding bearing. The chain is shared
    /// across the single-stage calls, and stages are added in the order 1, 2, 3, so each call sees
    /// all lower-numbered links already added. Stage 1 is always evaluated. Missing limits are
    /// dropped, and if none remain, DefaultIfEmpty makes the minimum 0.0 rather than null.
    /// </summary>
    public static double? GetInputTorqueLimitForStages(double speed, GearBoxProductData gearboxProductData)
    {
        Precondition.IsNotNull(gearboxProductData);
        if (!HasAnyStageCrownWheel(gearboxProductData) && !HasAnyStageSlidingBearing(gearboxProductData))
        {
            return null;
        }

        ITransmissionChain transmissionChain = new TransmissionChain();
        double? limit1 = GetInputTorqueLimitForSingleStage(speed,
            stageData: gearboxProductData.PlanetaryCatalogData!.Stage1,
            stageNumber: 1,
            transmissionChain: transmissionChain);
        double? limit2 = null;
        if (gearboxProductData.PlanetaryCatalogData!.Stages4Check >= 2)
        {
            limit2 = GetInputTorqueLimitForSingleStage(speed,
                stageData: gearboxProductData.PlanetaryCatalogData!.Stage2,
                stageNumber: 2,
                transmissionChain: transmissionChain);
        }

        double? limit3 = null;
        if (gearboxProductData.PlanetaryCatalogData!.Stages4Check >= 3)
        {
            limit3 = GetInputTorqueLimitForSingleStage(speed,
                stageData: gearboxProductData.PlanetaryCatalogData!.Stage3,
                stageNumber: 3,
                transmissionChain: transmissionChain);
        }

        return new[] {limit1, limit2, limit3}.Where(x => x is not null).Select(x => x!.Value).DefaultIfEmpty().Min();
    }

    /// <summary>
    /// Appends this stage's link to the shared chain before transmitting, so it must be called in
    /// ascending stage order. Input speed with zero torque is passed forward to get the stage
    /// output speed, using 1 and stageNumber here and the reverse order in CalculateInput.
    /// </summary>
    public static double? GetInputTorqueLimitForSingleStage(double speed,
        PlanetaryGearboxStage? stageData, int stageNumber, ITransmissionChain transmissionChain)
    {
        ArgumentNullException.ThrowIfNull(stageData);
        stageData.StageRatio.IsNotNull(nameof(stageData.StageRatio));
        stageData.StageEfficiency.IsNotNull(nameof(stageData.StageEfficiency));
        stageData.StageInertia.IsNotNull(nameof(stageData.StageInertia));

        transmissionChain.AddLink(new TransmissionLink(stageNumber, stageData.StageRatio!.Value, stageData.StageInertia!.Value, stageData.StageEfficiency!.Value));
        ValuesToTransmit currentVtt = new ValuesToTransmit(
            speed,
            0,
            0,
            OperationMode.Indecisive);
        ValuesToTransmit outputVttOfStage = transmissionChain.CalculateOutput(currentVtt,
            false,
            false,
            1,
            stageNumber);

        // Calculate BallSlideTeeth limit
        double? ballSlideTeethLimit = null;
        if (stageData.StageType == GearboxStageType.Crown)
        {
            stageData.StageK4Factor.IsNotNull(nameof(stageData.StageInertia));
            // The crown limit is K4·60/(2π) divided by the stage output speed; under double
            // division a zero speed gives an infinite limit.
            ballSlideTeethLimit = stageData.StageK4Factor.Value * (60 / (2 * Math.PI)) / outputVttOfStage.Speed;
        }

        // Calculate BallSlideBearing limit
        if (stageData.StageBearingType == GearboxBearingType.Sliding)
        {
            stageData.StageK4Factor.IsNotNull(nameof(stageData.StageInertia));
            // For a stage that is both a crown stage and has a sliding bearing, this overwrites
            // the crown limit.
            ballSlideTeethLimit = stageData.StageK4Factor.Value / outputVttOfStage.Speed;
        }

        if (ballSlideTeethLimit == null)
        {
            return null;
        }

        // The limiting torque at the stage output is transmitted back through the chain to the
        // gearbox input, and only its torque is returned.
        return transmissionChain.CalculateInput(
                new ValuesToTransmit(outputVttOfStage.Speed, ballSlideTeethLimit.Value, 0, OperationMode.Indecisive),
                false, false,
                stageNumber, 1)
            .Torque;
    }

    #endregion
}
