/*
 * Decides whether a motor suits a converter series. It merges a series and frame-size check with a
 * configuration-constraint check using GetSumState. Third-party motors take a path that checks an
 * alien series id and, for Siemens motors with an order number, motor and converter order-number
 * constraints. Other motors are checked against allowed combinations from the database through the
 * axis validation checks. A missing motor yields Irrelevant, while missing operational data or a
 * missing motor series yields Error.
 */
namespace Shared.Converter.DomainServices.Common.ValidationChecks;

using System.Collections.Generic;
using Shared.Axis.DomainModel;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Helpers;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;
using Shared.Motor.DomainServices.Interfaces;
using IMotorDomainServicesImplementation = Shared.Motor.DomainServices.IMotorDomainServicesImplementation;
using Siemens.Sizer.Significance;

public class MotorConverterCombinationChecks : IMotorConverterCombinationChecks
{
    private readonly IDBAdapterForSysConstr _dbAdapterForSysConstr;
    private readonly IAxisValidationChecks _axisValidationChecks;
    private readonly ICheckMotorConverterCombination _checkMotorConverterCombination;

    public MotorConverterCombinationChecks(IDBAdapterForSysConstr dbAdapterForSysConstr, IAxisValidationChecks axisValidationChecks, ICheckMotorConverterCombination checkMotorConverterCombination)
    {
        _dbAdapterForSysConstr = dbAdapterForSysConstr;
        _axisValidationChecks = axisValidationChecks;
        _checkMotorConverterCombination = checkMotorConverterCombination;
    }

    /// <summary>
    /// orderNumber is used only on the alien-motor path, while ratedPower and frameSize are used
    /// only on the database path.
    /// </summary>
    public ValidationResult CheckMotorConverterCombination(string orderNumber, int seriesId, SZDouble ratedPower, string frameSize, MotorDataForFreqConvDimensioning motorData, IReadOnlyList<MotorConverterConfCombination> configCombinationConstraints, bool isAlienMotor)
    {
        ValidationResult frameSizeValidation;

        if (isAlienMotor)
        {
            frameSizeValidation = this.CheckRotaryMotorFrequencyConverterCombination4AlienMotor(orderNumber, seriesId, motorData);
        }
        else
        {
            // The combinations are null when the motor is not connected or has no series id; the
            // check below then returns Irrelevant or Error without using them.
            var combinations = this.GetAllowedMotorFreqConvCombinations(motorData, seriesId);
            frameSizeValidation = this.CheckRotaryMotorFrequencyConverterCombination(seriesId, ratedPower, frameSize, motorData, combinations);
        }

        // The configuration constraints are evaluated only for a connected motor; otherwise
        // Irrelevant is merged with the frame-size result.
        var configurationValidation = ValidationResult.Irrelevant;
        if (motorData != null && motorData.MotorConnected)
        {
            configurationValidation = configCombinationConstraints.CheckMotorFreqConvCombinationConstraints();
        }

        var combinationResult = new[] { frameSizeValidation, configurationValidation }.GetSumState();

        return combinationResult;
    }

    private List<MotorFreqConvCombinationData> GetAllowedMotorFreqConvCombinations(MotorDataForFreqConvDimensioning motorDataForConverterDimensioning, int? converterSeriesId)
    {
        List<MotorFreqConvCombinationData> combinations = null;
        if (CommonConverterCalculations.IsMotorConnected(motorDataForConverterDimensioning))
        {
            // The database is queried only when both series ids are known; otherwise null is
            // returned.
            if (motorDataForConverterDimensioning.SeriesId.HasValue && converterSeriesId.HasValue)
            {
                combinations =
                    this._dbAdapterForSysConstr.GetSystemConstraintsForRotaryMotorFrequencyConverterCombination(
                        motorDataForConverterDimensioning.SeriesId.Value, (int)converterSeriesId);
            }
        }

        return combinations;
    }

    private ValidationResult CheckRotaryMotorFrequencyConverterCombination4AlienMotor(string orderNumber, int seriesId, MotorDataForFreqConvDimensioning motorData)
    {
        // Unlike the database path, this path does not test MotorConnected; it rejects only a null
        // motor, missing operational data or a missing series.
        if (motorData == null)
        {
            return ValidationResult.Irrelevant;
        }

        if (!motorData.OperationalDataAvailable)
        {
            return ValidationResult.Error;
        }

        if (!motorData.SeriesId.HasValue)
        {
            return ValidationResult.Error;
        }

        // Stays Irrelevant when IsSiemens is unknown, because then neither check below runs.
        var result = ValidationResult.Irrelevant;
        if (motorData.IsSiemens.HasValue)
        {
            // The IsSiemens flag selects an alien series id, which must pair with the converter
            // series for Ok.
            var alienSeriesId = IMotorDomainServicesImplementation.AlienMotorData.GetAlienMotorSeriesId(motorData.IsSiemens.Value);
            result = this._checkMotorConverterCombination.CheckCombination(alienSeriesId, seriesId)
                          ? ValidationResult.Ok
                          : ValidationResult.Error;
        }

        if (motorData.IsSiemens == true &&
            !string.IsNullOrEmpty(motorData.OrderNumber))
        {
            // Hyphens are removed before the motor order number is checked against the converter
            // order number; the other order numbers are passed as null.
            var motorOrderNumberTrimmed = ArticleWithQuantity.RemoveHyphens(motorData.OrderNumber);

            var data = new OrderNumbersForOptionCombinationValidation(orderNumber, null, null, null);
            var motorFCConstraintsCheckResult = this._checkMotorConverterCombination.CheckMotorFcConstraints(motorOrderNumberTrimmed, data);

            // The order-number result and the series result are merged, so both checks contribute
            // to the returned state.
            result = new[] { motorFCConstraintsCheckResult, result }.GetSumState();
        }

        return result;
    }

    private ValidationResult CheckRotaryMotorFrequencyConverterCombination(int seriesId, SZDouble ratedPower, string frameSize, MotorDataForFreqConvDimensioning motorData, List<MotorFreqConvCombinationData> combinations)
    {
        // A disconnected motor is Irrelevant before operational data is checked, so it never
        // yields Error here.
        if (motorData == null || !motorData.MotorConnected)
        {
            return ValidationResult.Irrelevant;
        }

        if (!motorData.OperationalDataAvailable)
        {
            return ValidationResult.Error;
        }

        if (motorData.MotorConnected)
        {
            if (!motorData.SeriesId.HasValue)
            {
                return ValidationResult.Error;
            }
        }

        // Reached with a known series id, so null means the database supplied no combination list;
        // the result is Irrelevant rather than Error.
        if (combinations == null)
        {
            return ValidationResult.Irrelevant;
        }

        // SeriesId.Value is valid here because a missing series already returned Error.
        if (!this._axisValidationChecks.CheckRotaryMotorFrequencyConverterCombination(
                motorData.SeriesId.Value,
                motorData.RatedPower,
                motorData.ShaftHeight,
                seriesId,
                ratedPower,
                frameSize,
                combinations))
        {
            // Motor is incompatible with converter
            return ValidationResult.Error;
        }

        return ValidationResult.Ok;
    }
}
