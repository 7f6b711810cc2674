/*
 * Computes the details of an alien motor for one input. It creates safety encoder checks and a
 * technology-specific results calculator. The calculator yields operating points, available values
 * and a check status, which then passes through the validity step and the drive-system step of
 * CommonCalculations. Currents are derived from the operating points last. The connection helper,
 * combination checker and safety encoder factory are injected once and reused by every Execute
 * call. A null input or a missing calculator returns a placeholder result with Irrelevant status
 * and null values instead of null.
 */
using System.Diagnostics.CodeAnalysis;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.AlienMotor.DimensioningResults;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Shared.Motor.DomainServices.AlienMotor;
using Shared.Motor.DomainServices.AlienMotor.ConnectionHelper;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.AlienMotor.MotorCalculations;

namespace Shared.Motor.ApplicationServices.Alien.SS_GetAlienMotorDetails;

/// <summary>
/// The job to execute the service steps.
///
/// It is not intended to call the job directly!
///
/// It is public providing some information to entities using this service like documentation services.
/// </summary>
public class GetAlienMotorDetailsServiceJob : ServiceJobExBase<AlienMotorDetailsAndValidateInput,
                                                               GetAlienMotorDetailsResult>
{
    #region === Properties ===

    /// <summary>
    /// Injected once and used on every call. The first two are handed to the CommonCalculations
    /// steps, and the factory builds per-call safety encoder checks.
    /// </summary>
    private IConnectionHelper ConnectionHelper { get; }
    private ICheckMotorConverterCombination CheckMotorConverterCombination { get; }
    private IAlienMotorSafetyEncoderChecksFactory SafetyEncoderChecksFactory { get; }

    #endregion

    #region === Constructors ===

    public GetAlienMotorDetailsServiceJob(IServiceInfrastructure serviceInfrastructure,
                                          IConnectionHelper connectionHelper, 
                                          ICheckMotorConverterCombination checkMotorConverterCombination,
                                          IAlienMotorSafetyEncoderChecksFactory safetyEncoderChecksFactory)
        : base(serviceInfrastructure)
    {
        ConnectionHelper = connectionHelper;
        CheckMotorConverterCombination = checkMotorConverterCombination;
        SafetyEncoderChecksFactory = safetyEncoderChecksFactory;
    }

    #endregion


    #region === Methods ===

    /// <summary>
    /// Executes the work of the job.
    /// </summary>
    /// <param name="input">Service input instance to wrap individual input data.</param>
    /// <param name="progress">The object to report progress to.</param>
    /// <param name="cancelToken">The token to watch if the call shall be canceled.</param>
    public override GetAlienMotorDetailsResult? Execute(AlienMotorDetailsAndValidateInput input,
                                                        CancelableProgress<int>? progress,
                                                        CancellationToken cancelToken)
    {
        // Placeholder for the early exits. UNKNOWN technology, all-false feature flags and null
        // values mark that nothing was computed.
        GetAlienMotorDetailsResult result = new (
            new ActiveFeatureInfo(Technology.UNKNOWN, false, false, false, false),
            new AlienMotorOperatingPoints(null, null, null, null), 
            new AlienMotorAvailableValues(null, null, null, null), 
            new(ValidationResult.Irrelevant), 
            new AlienMotorCurrents(null, null, null, null));

        if (!CheckInputData(input))
        {
            return result;
        }

        var safetyEncoderChecks = SafetyEncoderChecksFactory.Create(input.SafetySettings!, input.ActiveFeatureInfo,
                                                                    input.ProductData);
       
        // The factory returns null for a technology it has no calculator for, and the job then
        // returns the placeholder instead of failing.
        var resultsCalculator = AlienMotorResultsCalculatorFactory.Create(input.ActiveFeatureInfo.Technology,
                                                                          input.ProductData, safetyEncoderChecks);
        if (resultsCalculator == null)
        {
            return result;
        }

        var operatingPoints = resultsCalculator.CalculateOperatingPoints(input.ApplicationRequirements!,
                                                                         input.ActiveFeatureInfo.IsOutputPulseFrequencyFeatureActive());
        var availableValues =
            resultsCalculator.CalculateAvailableValues(input.ActiveFeatureInfo.IsSpeedLimitFeatureActive());
        // GetCheckStatus takes the operating points and available values, so both must be computed
        // before it.
        var dimensioningStatus =
            resultsCalculator.GetCheckStatus(input.ActiveFeatureInfo, input.ApplicationRequirements!, operatingPoints,
                                             availableValues);

        // Each enrichment returns a new status with one field changed, so each result must be
        // reassigned here or its change is lost.
        dimensioningStatus = CommonCalculations.EnrichStatusWithValidityChecks(dimensioningStatus,
                                                                               input.ActiveFeatureInfo,
                                                                               input.ProductData, ConnectionHelper);

        dimensioningStatus = CommonCalculations.EnrichStatusWithDriveSystemCheck(dimensioningStatus,
                                                                                 CheckMotorConverterCombination,
                                                                                 input.ProductData.OrderData,
                                                                                 input.ConverterDataProvider, cancelToken);

        // The currents depend only on the operating points computed above.
        var currents = resultsCalculator.CalculateCurrents(operatingPoints);

        return new GetAlienMotorDetailsResult(input.ActiveFeatureInfo, operatingPoints, availableValues,
                                              dimensioningStatus, currents);
    }

    /// <summary>
    /// NotNullWhen(true) tells the compiler that input is non-null after a true return, which lets
    /// Execute read input members without further null handling.
    /// </summary>
    private bool CheckInputData([NotNullWhen(true)] AlienMotorDetailsAndValidateInput? input)
    {
        if (input == null)
        {
            return false;
        }

        return true;
    }

    #endregion
}
