/*
 * Runs an electrical braking ramp calculation as a low-priority service job and copies the
 * calculator's output into a service result. The job checks for cancellation, then calls Calculate
 * on the calculator carried by the input. A null input, a null calculator or a null calculation
 * result all give a null service result. The progress argument is not used here.
 */
using System.Threading;

using Shared.Load.DomainModel.MotionProfile.ElectricalBrake;

using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Load.ApplicationServices.MotionProfile.VS_ValidateElectricalBrakingRampData;

public class VS_ValidateElectricalBrakingRampData
    : ServiceBase<ValidateElectricalBrakingRampDataInput, ValidateElectricalBrakingRampDataResult>
    , IVS_ValidateElectricalBrakingRampData
{
    /// <summary>
    /// Passes TaskPriority.Low and the request table size of 5 to the base service.
    /// </summary>
    public VS_ValidateElectricalBrakingRampData(IServiceInfrastructure serviceInfrastructure) :
        base(serviceInfrastructure, TaskPriority.Low, MaxRequestTableSize) { }

    protected override ValidateElectricalBrakingRampDataResult JobFunction(
        ValidateElectricalBrakingRampDataInput input,
        CancelableProgress<int> progress,
        CancellationToken cancelToken)
    {
        // Cancellation is checked only once, before the calculation, so a cancel that arrives
        // while Calculate runs does not stop it here.
        cancelToken.ThrowIfCancellationRequested();

        // The null-conditional chain turns a missing input or missing calculator into a null
        // result instead of an exception.
        var calculationResult = input?.ElectricalBrakingRampCalculator?.Calculate();

        // Each property is copied one-to-one from the calculation result, so a new field there
        // must be added here by hand or it will not reach callers.
        return calculationResult is null
            ? null
            : new ValidateElectricalBrakingRampDataResult
            {
                MaximumDeceleration = calculationResult.MaximumDeceleration,
                DurationOfDeceleration = calculationResult.DurationOfDeceleration,
                DistanceOfDeceleration = calculationResult.DistanceOfDeceleration,
                IsBackward = calculationResult.IsBackward,
                ResultingAngle = calculationResult.ResultingAngle,
                MaximumRpm = calculationResult.MaximumRpm,
                MaximumDecelerationRpm = calculationResult.MaximumDecelerationRpm,
                LinearVelocity = calculationResult.LinearVelocity,
                AdditionalMass = calculationResult.AdditionalMass,
                AdditionalMomentOfInertia = calculationResult.AdditionalMomentOfInertia,
                AdditionalForce = calculationResult.AdditionalForce,
                AdditionalTorque = calculationResult.AdditionalTorque,
                AdditionalAngleOfInclination = calculationResult.AdditionalAngleOfInclination,
                Energy = calculationResult.Energy,
                BrakingEffect = calculationResult.BrakingEffect,
                Power = calculationResult.Power,
                IsAntiSlipAccelerationLimitExceeded =
                    calculationResult.IsAntiSlipAccelerationLimitExceeded,
            };
    }
    // Privates
    private const int MaxRequestTableSize = 5;
}
