/*
 * Re-reads a selected motor base type from the product databases and returns fresh display
 * information for it. Execute checks the input first, then takes the terminal voltage of the
 * converter series. It branches on the motor solution: linear motors are looked up through the
 * linear-motor adapter, and all other motors through the rotary adapter, which also resolves any
 * gearbox and adapter. Both branches build a MotorBasetypeInformation with a combined order-number
 * string and manufacturer info from the axis data. A failed check or an empty database lookup
 * yields a result whose information is null rather than an exception. The cancellation token is
 * checked between the database phases.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.ProductDataLinear;
using Shared.Motor.DomainServices.Interfaces.Database;
using System.Threading;

namespace Shared.Motor.ApplicationServices.SS_GetUpdatedSelectedMotorBaseType
{
    /// <summary>
    ///     Does the actual job.
    /// </summary>
    public class GetUpdatedSelectedMotorBaseTypeServiceJob : ServiceJobExBase<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult>
    {
        /// <summary>
        /// Rotary motor, gearbox and gearbox-adapter data all come from this adapter.
        /// </summary>
        private readonly IDBAdapterForMotors _dbAdapterForMotors;

        /// <summary>
        /// Used only by the linear branch.
        /// </summary>
        private readonly IDBAdapterForLinearMotors _dbAdapterForLinearMotors;

        public GetUpdatedSelectedMotorBaseTypeServiceJob(IServiceInfrastructure serviceInfrastructure, IDBAdapterForMotors dbAdapterForMotors, IDBAdapterForLinearMotors dbAdapterForLinearMotors)
            : base(serviceInfrastructure)
        {
            _dbAdapterForMotors = dbAdapterForMotors;
            _dbAdapterForLinearMotors = dbAdapterForLinearMotors;
        }

        /// <inheritdoc />
        public override GetUpdatedSelectedMotorBaseTypeResult Execute(GetUpdatedSelectedMotorBaseTypeInput input,
            CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // Reported once at the start; no further progress values are sent after it.
            const double progressStart = 1;

            progress?.Report((int)progressStart, cancelToken);
            // Default answer: the result with null information is returned on every early exit
            // below.
            var result = new GetUpdatedSelectedMotorBaseTypeResult(null);

            // Without a product id or converter provider the lookups below cannot run, so the job
            // stops with the empty result.
            if (!CheckInputParameters(input))
                return result;

            // Both branches filter the database by this voltage, taken from the converter series
            // the caller assumed or selected.
            var terminalVoltage = input.ConverterDataProvider.GetVoltagesForConverterSeriesId(input.AssumedOrSelectedFreqConvSeriesId).TerminalVoltage;

            var motorBaseTypeInformation = input.MotorPortfolioSettings.MotorSolution == MotorSolution.Linear ?
                GetLinearMotorBaseType(input, terminalVoltage, cancelToken) :
                GetRotaryMotorBaseType(input, terminalVoltage, cancelToken);
            // A failed lookup in either branch surfaces as null and leaves the empty result in
            // place.
            if (motorBaseTypeInformation == null)
                return result;

            result = new GetUpdatedSelectedMotorBaseTypeResult(motorBaseTypeInformation);
            return result;
        }

        private MotorBasetypeInformation GetLinearMotorBaseType(GetUpdatedSelectedMotorBaseTypeInput input, double terminalVoltage, CancellationToken cancelToken)
        {
            // The linear lookup keys only on the base type order number taken from the input id;
            // connection, gearbox and adapter are not used.
            var linearMotorProductDataId = new LinearMotorProductDataId(input.MotorProductDataId.GetBaseTypeOrderNumber());

            // Returns null when no linear motor matches the order number, voltage and linear
            // specs, which ends this branch.
            var linearMotorProductData = _dbAdapterForLinearMotors.GetMotorByConditions(linearMotorProductDataId, terminalVoltage, input.LinearMotorDimensioningSpecifications);
            if (linearMotorProductData == null)
                return null;

            var motorBaseTypeId = new MotorBaseTypeId(linearMotorProductData.ProductId);
            // Linear motors carry no connection here, so the default enum value is used. The
            // gearbox and adapter order numbers below are empty strings.
            var connection = default(Connection);
            var orderNumber = linearMotorProductData.ProductId.OrderNumber;
            var shortOptions = linearMotorProductData.ProductId.ShortOptions;
            var seriesName = linearMotorProductData.BasicData.SeriesName;

            // Throws OperationCanceledException if cancellation arrived during the database call,
            // before more objects are built.
            cancelToken.ThrowIfCancellationRequested();
            var motorProductDataId = new MotorProductDataId(motorBaseTypeId, connection, string.Empty, string.Empty);
            // Joins the motor order number with its split short options into one display string.
            var orderNumberOperations = new OrderNumberOperations(orderNumber, OrderNumberOperations.SplitShortOptions(shortOptions));
            var motorSeriesManufacturer = input.AxisDataForMotors.GetMotorSeriesManufacturerInfo(linearMotorProductData.BasicData.SeriesId);

            cancelToken.ThrowIfCancellationRequested();
            // The inverter mounting is left at its default and the gearbox manufacturer is null,
            // because linear motors have neither.
            var motorBaseTypeInfo = new MotorBasetypeInformation(motorProductDataId, orderNumberOperations.GetOrderNumberWithShortOptionsAsString(),
                seriesName, default, motorSeriesManufacturer, null);

            return motorBaseTypeInfo;
        }

        private MotorBasetypeInformation GetRotaryMotorBaseType(GetUpdatedSelectedMotorBaseTypeInput input, double terminalVoltage, CancellationToken cancelToken)
        {
            MotorProductData motorProductData;

            // Motor types identified by connection need the connection and supply system in the
            // query; other types use the shorter overload without them.
            if (input.MotorPortfolioSettings.MotorSolution.MapToType().IdentifyByConnection())
            {
                motorProductData = _dbAdapterForMotors.GetMotorByConditions(input.MotorProductDataId.MotorBaseTypeId, terminalVoltage, input.MotorProductDataId.MotorConnection,
                    input.AssumedOrSelectedFreqConvSeriesId, input.MotorDimensioningSpecifications, input.MotorPortfolioSettings.MotorSolution,
                    input.StandardSupplySystem, cancelToken);
                if (motorProductData == null)
                    return null;
            }
            else
            {
                motorProductData = _dbAdapterForMotors.GetMotorByConditions(input.MotorProductDataId.MotorBaseTypeId, terminalVoltage,
                    input.AssumedOrSelectedFreqConvSeriesId, input.MotorDimensioningSpecifications, input.MotorPortfolioSettings.MotorSolution, cancelToken);
                if (motorProductData == null)
                    return null;
            }

            cancelToken.ThrowIfCancellationRequested();

            GearBoxGeneralData gearBoxGeneralData = null;
            // Gearbox data is fetched only when the id names a gearbox, using the lubricant type
            // from the dimensioning specs. Otherwise it stays null.
            if (!string.IsNullOrEmpty(input.MotorProductDataId.GearboxFullOrderNo))
            {
                gearBoxGeneralData = _dbAdapterForMotors.GetGearBoxGeneralData(input.MotorProductDataId.GearboxFullOrderNo,
                    input.MotorDimensioningSpecifications.GearLubricantType);
            }

            GearBoxAdapterProductData gearBoxAdapterProductData = null;
            // The adapter is looked up by its own order number together with the gearbox order
            // number.
            if (!string.IsNullOrEmpty(input.MotorProductDataId.AdapterFullOrderNo))
            {
                gearBoxAdapterProductData = _dbAdapterForMotors.GetGearBoxAdapterByFullOrderNo(input.MotorProductDataId.AdapterFullOrderNo,
                    input.MotorProductDataId.GearboxFullOrderNo);
            }

            cancelToken.ThrowIfCancellationRequested();

            // Built even when no gearbox was found, by passing the null order number and options
            // through the null-conditional chain.
            var gearboxShortOrderWithShortOptions = new OrderNumberOperations(gearBoxGeneralData?.OrderNumber,
                OrderNumberOperations.SplitShortOptions(gearBoxGeneralData?.ShortOptions)).GetOrderNumberWithShortOptionsAsString();

            var adapterShortOrderWithShortOptions = new OrderNumberOperations(gearBoxAdapterProductData?.GeneralData?.OrderNumber,
                OrderNumberOperations.SplitShortOptions(gearBoxAdapterProductData?.GeneralData?.ShortOptions)).GetOrderNumberWithShortOptionsAsString();

            // The returned id keeps the database's base type and connection but replaces the
            // gearbox and adapter parts with their short order strings with options.
            var motorProductDataId = new MotorProductDataId(motorProductData.DataId.MotorBaseTypeId, motorProductData.DataId.MotorConnection,
                gearboxShortOrderWithShortOptions, adapterShortOrderWithShortOptions);

            var completeOrderNumberOperations = new OrderNumberOperations(motorProductData.OrderNumberAndShortOptionsMerged.OrderNumber,
                OrderNumberOperations.SplitShortOptions(motorProductData.OrderNumberAndShortOptionsMerged.ShortOptions));

            // Only an existing gearbox is merged, so a motor without a gearbox keeps its own order
            // number alone.
            if (gearBoxGeneralData != null)
            {
                var gearboxOrderNumberOperations = new OrderNumberOperations(gearBoxGeneralData?.OrderNumber,
                    OrderNumberOperations.SplitShortOptions(gearBoxGeneralData?.ShortOptions));
                completeOrderNumberOperations.Merge(gearboxOrderNumberOperations);
            }

            var motorSeriesManufacturer = input.AxisDataForMotors.GetMotorSeriesManufacturerInfo(motorProductData.BasicData.SeriesId);
            // With no gearbox, -1 is passed as the series id.
            var gearboxSeriesManufacturer = input.AxisDataForMotors.GetGearboxSeriesManufacturerInfo((int)(gearBoxGeneralData?.SeriesId ?? -1));

            cancelToken.ThrowIfCancellationRequested();
            var motorBaseTypeInfo = new MotorBasetypeInformation(motorProductDataId, completeOrderNumberOperations.GetOrderNumberWithShortOptionsAsString(),
                motorProductData.BasicData.SeriesName, motorProductData.OperationalData?.InverterMounting, motorSeriesManufacturer, gearboxSeriesManufacturer);

            return motorBaseTypeInfo;
        }

        /// <summary>
        /// Only the product id and converter provider are checked here.
        /// </summary>
        private bool CheckInputParameters(GetUpdatedSelectedMotorBaseTypeInput input)
        {
            if (input.MotorProductDataId == null)
                return false;

            if (input.ConverterDataProvider == null)
                return false;

            return true;
        }
    }
}
