/*
 * Refines an AlienMotorDimensioningStatus produced elsewhere through two static steps. Each step
 * returns a newly built status with one field replaced and the other six copied.
 * EnrichStatusWithValidityChecks can only keep or downgrade the motor-data field, based on an
 * input data checker and the connection helper. EnrichStatusWithDriveSystemCheck sets the
 * drive-system field from a motor/converter series check and, for Siemens motors with an order
 * number, a constraint check on that number. The details job calls the validity step first and
 * passes its output to the drive-system step, which carries the motor-data verdict forward.
 */
using JetBrains.Annotations;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.AlienMotor.DimensioningResults;
using Shared.Motor.DomainModel.AlienMotor.Data;
using Shared.Motor.DomainServices;
using Shared.Motor.DomainServices.AlienMotor;
using Shared.Motor.DomainServices.AlienMotor.ConnectionHelper;
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Motor.ApplicationServices.Alien;

/// <summary>
/// Caputulation class used inside services
/// </summary>
[PublicAPI]
public static class CommonCalculations
{
    #region === Methods ===

    /// <summary>
    /// Enriches the dimensioning status with validity checks
    /// </summary>
    /// <param name="dimStatus2Enrich">The object instance to enrich.</param>
    /// <param name="activeFeatureInfo"> Instance of the <see cref="ActiveFeatureInfo"/>  </param>
    /// <param name="productData">Instance of the <see cref="AlienMotorProductData"/></param>
    /// <param name="connectionHelper">Instance of the <see cref="IConnectionHelper"/></param>
    public static AlienMotorDimensioningStatus EnrichStatusWithValidityChecks(
        AlienMotorDimensioningStatus dimStatus2Enrich, ActiveFeatureInfo activeFeatureInfo, 
        AlienMotorProductData productData, IConnectionHelper connectionHelper)
    {
        var motorDataValidator = new AlienMotorInputDataChecker(activeFeatureInfo.Technology, productData);
        var areMotorValuesValid = motorDataValidator.AreAllInputValuesValid();

        // Both checks are evaluated into locals before they are combined, so the connection check
        // runs even when the motor values already fail. The IsSiemens == true comparison turns a
        // null flag into false.
        var areConnectionValuesValid = connectionHelper.AreAllValuesValid(
            activeFeatureInfo,
            productData.ConnectionData,
            productData.OrderData.IsSiemens == true,
            activeFeatureInfo.Technology);

        // The incoming value is kept only when both checks pass, so this step never raises a
        // status. Example: an incoming Error stays Error even when both checks pass, and an
        // incoming Ok becomes Error when the connection check fails.
        ValidationResult motorData = areMotorValuesValid && areConnectionValuesValid ? 
                                         dimStatus2Enrich.Ok_MotorDataComplete : ValidationResult.Error;

        // A new instance is built instead of changing the incoming one. Only the first argument
        // differs; the other six are copied in constructor order.
        dimStatus2Enrich = new AlienMotorDimensioningStatus(motorData, 
                                                            dimStatus2Enrich.Ok_LoadDataComplete,
                                                            dimStatus2Enrich.Ok_MaxMechWorkload, 
                                                            dimStatus2Enrich.Ok_MaxMotorWorkspeed,
                                                            dimStatus2Enrich.Ok_VoltageLimit2k, 
                                                            dimStatus2Enrich.Ok_DriveSystem, 
                                                            dimStatus2Enrich.Ok_SafetyEncoder);
        return dimStatus2Enrich;
    }

    /// <summary>
    /// Enriches the dimensioning status with drive system validation.
    /// </summary>
    /// <param name="dimStatus2Enrich">The dimensioning status to enrich.</param>
    /// <param name="checkMotorConverterCombination">The converter combination checker.</param>
    /// <param name="motorOrderData">The motor order data.</param>
    /// <param name="converterDataProvider">The converter data provider.</param>
    /// <param name="cancelToken">The cancellation token.</param>
    public static AlienMotorDimensioningStatus EnrichStatusWithDriveSystemCheck(
        AlienMotorDimensioningStatus? dimStatus2Enrich, ICheckMotorConverterCombination? checkMotorConverterCombination,
        AlienMotorOrderData? motorOrderData, IConverterDataProvider? converterDataProvider, CancellationToken cancelToken)
    {
        // A missing status yields a fresh one built from Irrelevant alone, so callers never
        // receive null.
        if (dimStatus2Enrich == null)
        {
            return new AlienMotorDimensioningStatus(ValidationResult.Irrelevant);
        }

        // Without a combination checker neither check can run, so the status comes back unchanged
        // and keeps any earlier drive-system value.
        if (checkMotorConverterCombination == null)
        {
            return dimStatus2Enrich;
        }

        // Stays Unknown when no converter series id exists or the Siemens flag is null, and the
        // order-number check below does not apply.
        var driveResult = ValidationResult.Unknown;
        var converterSeriesId = converterDataProvider?.GetConverterSeriesIdForCombination();

        if (converterSeriesId != null && motorOrderData != null)
        {
            if (motorOrderData.IsSiemens != null)
            {
                // The motor series id depends only on whether the motor is a Siemens one. The
                // combination check then maps true to Ok and false to Error.
                var motorSeriesId = Shared.Motor.DomainServices.IMotorDomainServicesImplementation.AlienMotorData
                                                                      .GetAlienMotorSeriesId(
                                                                           motorOrderData.IsSiemens == true);
                driveResult = checkMotorConverterCombination.CheckCombination(motorSeriesId, converterSeriesId.Value)
                                  ? ValidationResult.Ok
                                  : ValidationResult.Error;
            }
        }

        if (motorOrderData != null)
        {
            if (motorOrderData.IsSiemens == true)
            {
                // The order-number constraint check runs only for Siemens motors with a non-empty
                // order number. For any other motor, driveResult is just the series check result
                // or Unknown.
                if (!string.IsNullOrEmpty(motorOrderData.OrderNumber))
                {
                    // Hyphens are stripped before the check. The order-number list is null when no
                    // converter data provider was given, and the cancellation token is used only
                    // for this lookup.
                    var motorOrdNum = ArticleWithQuantity.RemoveHyphens(motorOrderData.OrderNumber);

                    var orderNumstoCheckOptCombination =
                        converterDataProvider?.GetOrderNumbersForOptionCombinationValidation(cancelToken);

                    var motorFcCheckOptComobination =
                        checkMotorConverterCombination.CheckMotorFcConstraints(motorOrdNum, orderNumstoCheckOptCombination);

                    // The constraint result and the series result are merged by
                    // SumStateCalculator, so an Unknown from the series step still takes part in
                    // the merge.
                    driveResult = SumStateCalculator.GetSumState([motorFcCheckOptComobination, driveResult]);
                }
            }
        }

        // Only the drive-system slot is replaced; the motor-data slot set by the validity step is
        // copied through.
        dimStatus2Enrich = new AlienMotorDimensioningStatus(dimStatus2Enrich.Ok_MotorDataComplete,
                                                            dimStatus2Enrich.Ok_LoadDataComplete,
                                                            dimStatus2Enrich.Ok_MaxMechWorkload,
                                                            dimStatus2Enrich.Ok_MaxMotorWorkspeed,
                                                            dimStatus2Enrich.Ok_VoltageLimit2k,
                                                            driveResult,
                                                            dimStatus2Enrich.Ok_SafetyEncoder);

        return dimStatus2Enrich;
    }

    #endregion
}
