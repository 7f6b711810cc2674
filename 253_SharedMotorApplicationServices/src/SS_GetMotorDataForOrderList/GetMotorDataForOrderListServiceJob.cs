/*
 * Looks up a motor's order-list data in three steps. It checks the input, asks the voltage
 * determinator for the base type's voltage information, and then fetches the product through the
 * query helper with that voltage information. The result is then mapped to a result object. The
 * flags on the result record which of these steps stopped the lookup.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.MotorVoltage;

namespace Shared.Motor.ApplicationServices.SS_GetMotorDataForOrderList;

public class GetMotorDataForOrderListServiceJob : ServiceJobExBase<GetMotorDataForOrderListInput, GetMotorDataForOrderListResult>
{
    private readonly IDBAdapterForMotors _dbAdapterForMotor;
    private readonly IMotorVoltageDeterminator _motorVoltageDeterminator;

    #region constructors
    public GetMotorDataForOrderListServiceJob(IServiceInfrastructure serviceInfrastructure, IDBAdapterForMotors dbAdapterForMotors, IMotorVoltageDeterminator motorVoltageDeterminator) : base(serviceInfrastructure)
    {
        _dbAdapterForMotor = dbAdapterForMotors;
        _motorVoltageDeterminator = motorVoltageDeterminator;
    }
    #endregion

    /// <summary>
    /// Until the input check passes, the outcome is the flags-only result with both flags false.
    /// </summary>
    public override GetMotorDataForOrderListResult Execute(GetMotorDataForOrderListInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        var results = new GetMotorDataForOrderListResult(isAvailableInDb: false, isResultValid: false); // default

        if (!CheckInputParameters(input))
        {
            return results;
        }
        results = ExtractMotorData(input, cancelToken);

        return results;
    }

    private bool CheckInputParameters(GetMotorDataForOrderListInput input)
    {
        // This is true only when the input is non-null, its product data id is non-null, and that
        // id reports a base type id that is not null or empty.
        return input?.MotorProductDataId != null && input.MotorProductDataId?.IsBaseTypeDataIdNullOrEmpty() == false;
    }

    private GetMotorDataForOrderListResult ExtractMotorData(GetMotorDataForOrderListInput input, CancellationToken cancelToken)
    {
        // Voltage information has to come first because the product fetch takes it as an argument.
        IMotorOrDriveSystemVoltageInformation? voltageInfo =
            _motorVoltageDeterminator.GetRelevantMotorVoltageInformation(input.MotorProductDataId.MotorBaseTypeId,
                input.ConverterDataProvider, cancelToken);

        // Missing voltage information counts as a valid run with nothing found, giving the flags
        // (false, true).
        if (voltageInfo == null)
        {
            return new GetMotorDataForOrderListResult(isAvailableInDb: false, isResultValid: true);
        }

        MotorProductData? motorProductData =
            MotorQueryHelper.FetchMotorProduct(_dbAdapterForMotor, input.MotorProductDataId, voltageInfo, input.MotorDimensioningSpecifications,
                input.MotorSolution, input.StandardSupplySystem, cancelToken);

        // Cancellation is checked after the fetch, so a cancelled run throws instead of returning
        // a result.
        cancelToken.ThrowIfCancellationRequested();

        // No matching product also gives (false, true), the same as missing voltage information.
        if (motorProductData == null)
        {
            return new GetMotorDataForOrderListResult(isAvailableInDb: false, isResultValid: true);
        }

        // When operational data is missing, rated power and stall torque become null and rated
        // speed becomes NaN. Device version is empty for extra-low-voltage solutions.
        return new GetMotorDataForOrderListResult(
            type: motorProductData.BasicData.Type,
            motorTechnology: motorProductData.BasicData.MotorTechnology,
            series: motorProductData.BasicData.SeriesName,
            internalMotorType: motorProductData.BasicData.InternalMotorType,
            ratedPower: motorProductData.OperationalData?.RatedPower,
            numberOfPoles: motorProductData.BasicData.NumberOfPoles,
            coolingMethod: motorProductData.BasicData.CoolingMethod,
            deviceVersion: input.MotorSolution.IsExtraLowVoltage() ? string.Empty : motorProductData.BasicData.DeviceVersion,
            stallTorque: motorProductData.OperationalData?.StallTorque,
            ratedSpeed: motorProductData.OperationalData?.RatedSpeed ?? new Siemens.Sizer.Significance.SZDouble(double.NaN),
            shaftHeight: motorProductData.BasicData.ShaftHeight,
            isAvailableInDb: true,
            isResultValid: true);
    }
}
