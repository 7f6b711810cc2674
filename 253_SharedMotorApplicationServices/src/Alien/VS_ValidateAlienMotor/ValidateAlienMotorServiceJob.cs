/*
 * Validates alien motor input by running the same calculator pipeline as the details job up to the
 * validity step. It then derives default VPM flags from the required and available maximum work
 * speeds. Unlike the details job, it reports a fixed progress value at the start, does not run the
 * drive-system check, and checks for cancellation before the VPM step. A null input or a missing
 * calculator returns a result with Irrelevant status and a newly constructed DefaultVPM.
 */
using System.Diagnostics.CodeAnalysis;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.AlienMotor.DimensioningResults;
using Shared.Motor.DomainServices.AlienMotor;
using Shared.Motor.DomainServices.AlienMotor.ConnectionHelper;
using Shared.Motor.DomainServices.MotorCalculations;
using Siemens.Sizer.Significance;
using Shared.Motor.DomainServices.AlienMotor.MotorCalculations;

namespace Shared.Motor.ApplicationServices.Alien.VS_ValidateAlienMotor;

/// <summary>
/// The service job of the ValidateAlienMotor service.
/// </summary>
public class ValidateAlienMotorServiceJob : ServiceJobExBase<AlienMotorDetailsAndValidateInput,
                                                             ValidateAlienMotorResult>
{
    #region === Properties ===

    private IConnectionHelper ConnectionHelper { get; }
    private IAlienMotorSafetyEncoderChecksFactory SafetyEncoderChecksFactory { get; }

    #endregion

    #region === Constructors ===

    public ValidateAlienMotorServiceJob(IServiceInfrastructure serviceInfrastructure,
                                        IConnectionHelper connectionHelper, 
                                        IAlienMotorSafetyEncoderChecksFactory safetyEncoderChecksFactory)
        : base(serviceInfrastructure)
    {
        ConnectionHelper = connectionHelper;
        SafetyEncoderChecksFactory = safetyEncoderChecksFactory;
    }

    #endregion

    #region === Methods ===

    public override ValidateAlienMotorResult? Execute(AlienMotorDetailsAndValidateInput input, 
                                                      CancelableProgress<int>? progress,
                                                      CancellationToken cancelToken)
    {
        // Progress 1 is reported before any work, so a caller sees activity even when the method
        // exits early.
        const double start = 1;
        progress?.Report((int)start, cancelToken);

        // Placeholder returned on the early exits below.
        ValidateAlienMotorResult result = new(
            new AlienMotorDimensioningStatus(ValidationResult.Irrelevant), new());


        if (!CheckInputParameters(input))
        {
            return result;
        }

        var safetyEncoderChecks = SafetyEncoderChecksFactory.Create(input.SafetySettings!, input.ActiveFeatureInfo,
                                                                    input.ProductData);
        var resultsCalculator = AlienMotorResultsCalculatorFactory.Create(input.ActiveFeatureInfo.Technology, 
                                                                          input.ProductData, safetyEncoderChecks);

        // No calculator exists for this technology, so the placeholder is returned and no status
        // or VPM is computed.
        if (resultsCalculator == null)
        {
            return result;
        }

        var operatingPoints = resultsCalculator.CalculateOperatingPoints(input.ApplicationRequirements!,
                                                                         input.ActiveFeatureInfo.IsOutputPulseFrequencyFeatureActive());
        var availableValues =
            resultsCalculator.CalculateAvailableValues(input.ActiveFeatureInfo.IsSpeedLimitFeatureActive());
        var dimensioningStatus =
            resultsCalculator.GetCheckStatus(input.ActiveFeatureInfo, input.ApplicationRequirements!, operatingPoints,
                                             availableValues);

        // Only the validity step is applied here; the drive-system field keeps whatever the
        // calculator's GetCheckStatus set.
        dimensioningStatus = CommonCalculations.EnrichStatusWithValidityChecks(dimensioningStatus, 
                                                                               input.ActiveFeatureInfo,
                                                                               input.ProductData, ConnectionHelper);

        // Cancellation is checked once, after the status work. A cancelled token throws
        // OperationCanceledException here instead of returning a partial result.
        cancelToken.ThrowIfCancellationRequested();

        // The ?. on the requirements and available values passes null when a speed is missing,
        // which leaves the matching flag unset in DetermineDefaultVpm.
        DefaultVPM defaultVpm = DetermineDefaultVpm(input.ApplicationRequirements?.MaxRequiredWorkSpeed?.Value, 
                                                    availableValues?.MaxWorkSpeedWithoutVpm, 
                                                    availableValues?.MaxWorkSpeedWithoutVpm);

        result = new ValidateAlienMotorResult(dimensioningStatus, defaultVpm);
        return result;
    }

    private static bool CheckInputParameters([NotNullWhen(true)] AlienMotorDetailsAndValidateInput? input)
    {
        if (input == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// A flag is set only when both of its speeds are known, to IsGreater(required, available);
    /// otherwise it keeps the DefaultVPM default. Example: a required 3000 against an available
    /// 2800 sets that flag to true, while a null required speed leaves both flags untouched.
    /// </summary>
    internal static DefaultVPM DetermineDefaultVpm(double? requiredMaxSpeed, double? availableMaxSpeed410,
                                                   double? availableMaxSpeed820)
    {
        var result = new DefaultVPM();

        if (requiredMaxSpeed != null && availableMaxSpeed410 != null)
        {
            result.VPM410 = Siemens.Sizer.Significance.Compare.Double.IsGreater(requiredMaxSpeed.Value, availableMaxSpeed410.Value);
        }

        if (requiredMaxSpeed != null && availableMaxSpeed820 != null)
        {
            result.VPM820 = Siemens.Sizer.Significance.Compare.Double.IsGreater(requiredMaxSpeed.Value, availableMaxSpeed820.Value);
        }

        return result;
    }

    #endregion
}
