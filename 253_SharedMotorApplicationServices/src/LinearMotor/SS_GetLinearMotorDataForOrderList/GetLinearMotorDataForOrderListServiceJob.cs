/*
 * Looks up catalog data of a linear motor for an order list. Execute validates the order number,
 * then ExtractMotorData determines the relevant motor voltage and loads the product that matches
 * the id, terminal voltage and dimensioning specs. It copies the series name, version, cooling
 * method, rated force and maximum force into the result. Failed lookups are reported through the
 * two boolean flags of the short result constructor.
 */
#region Using Directives

using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.MotorVoltage;

#endregion Using Directives

namespace Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDataForOrderList
{
    #region public types

    public class GetLinearMotorDataForOrderListServiceJob : ServiceJobExBase<GetLinearMotorDataForOrderListInput, GetLinearMotorDataForOrderListResult>
    {
        private readonly IDBAdapterForLinearMotors _dbAdapterForLinearMotor;

        private readonly IMotorVoltageDeterminator4Linear _motorVoltageDeterminator;

        public GetLinearMotorDataForOrderListServiceJob(IServiceInfrastructure serviceInfrastructure, IDBAdapterForLinearMotors dbAdapterForLinearMotors,
            IMotorVoltageDeterminator4Linear motorVoltageDeterminator)
            : base(serviceInfrastructure)
        {
            _dbAdapterForLinearMotor = dbAdapterForLinearMotors;
            _motorVoltageDeterminator = motorVoltageDeterminator;
        }

        public override GetLinearMotorDataForOrderListResult Execute(GetLinearMotorDataForOrderListInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // The default for rejected input has both flags false.
            var result = new GetLinearMotorDataForOrderListResult(false, false);
            if (!CheckInputParameters(input))
            {
                return result;
            }

            result = ExtractMotorData(input, cancelToken);
            return result;
        }

        private bool CheckInputParameters(GetLinearMotorDataForOrderListInput input)
        {
            if (string.IsNullOrEmpty(input?.LinearMotorProductDataId?.OrderNumber))
            {
                return false;
            }

            return true;
        }

        private GetLinearMotorDataForOrderListResult ExtractMotorData(GetLinearMotorDataForOrderListInput input, CancellationToken cancelToken)
        {
            // The voltage lookup uses only the order number, with the other product id parts
            // empty, as in the force-factor job.
            var motorVoltageData = _motorVoltageDeterminator.GetRelevantMotorVoltageData(new MotorBaseTypeId(new ProductId(input.LinearMotorProductDataId.OrderNumber, string.Empty, string.Empty)), input.ConverterDataProvider, cancelToken);
            if (motorVoltageData == null)
            {
                // Once the input has passed validation, the second flag is true even when the
                // lookup fails. Only the full result carries true in both final flags.
                return new GetLinearMotorDataForOrderListResult(false, true);
            }

            var motorProductData = _dbAdapterForLinearMotor.GetMotorByConditions(input.LinearMotorProductDataId, motorVoltageData.MotorTerminalVoltage, input.LinearMotorDimSpecs);
            cancelToken.ThrowIfCancellationRequested();

            // BasicData and OpData are both read below, so if either is missing the lookup ends
            // here.
            if (motorProductData?.BasicData == null || motorProductData?.OpData == null)
            {
                return new GetLinearMotorDataForOrderListResult(false, true);
            }

            return new GetLinearMotorDataForOrderListResult(motorProductData.BasicData.SeriesName, motorProductData.BasicData.Version,
                motorProductData.OpData.CoolingMethod, motorProductData.OpData.F_Rated, motorProductData.OpData.F_Max, true, true);
        }
    }

    #endregion public types
}
