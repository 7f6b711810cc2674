/*
 * Turns a complete drive system order number into integrated motor and converter data. The order
 * number is looked up in the motor database to find the motor and converter order numbers with
 * their short options, and each part is then resolved on its own. For the motor, voltage
 * information is determined first and used both to fetch the product data through MotorQueryHelper
 * and to choose the voltage for building a max curve and a continuous curve. At each step a
 * missing input gives null, or a pair of nulls, instead of an exception.
 */
namespace Shared.Motor.ApplicationServices.Common
{
    using Shared.Common.DomainModel.Commons;
    using Shared.Common.DomainModel.Commons.Curves;
    using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
    using Shared.Motor.DomainModel.Curves;
    using Shared.Motor.DomainModel.Enums;
    using Shared.Motor.DomainModel.ProductData;
    using Shared.Motor.DomainModel.VoltageData;
    using Shared.Motor.DomainServices.CurveBuilding;
    using Shared.Motor.DomainServices.Curves;
    using Shared.Motor.DomainServices.EnvironmentalAdjustments;
    using Shared.Motor.DomainServices.Interfaces;
    using Shared.Motor.DomainServices.Interfaces.Database;
    using Shared.Motor.DomainServices.MotorVoltage;
    using System.Threading;

    /// <summary>
    /// One instance holds the database adapter, curve data provider, derater factory provider and a
    /// cancellation token fixed at construction, so every call made through it uses that one token.
    /// </summary>
    public class IntegratedComponentsHelper
    {
        private readonly IDBAdapterForMotors _dbAdapterForMotors;
        private readonly IMotorCurveDataProvider _motorCurveDataProvider;
        private readonly IDeraterFactoryProvider _deraterFactoryProvider;
        /// <summary>
        /// Used for the voltage and motor product queries; the converter lookup and the curve
        /// building do not receive it.
        /// </summary>
        private readonly CancellationToken _cancelToken;

        public IntegratedComponentsHelper(
            IDBAdapterForMotors dbAdapterForMotors,
            IMotorCurveDataProvider motorCurveDataProvider,
            IDeraterFactoryProvider deraterFactoryProvider,
            CancellationToken cancelToken)
        {
            _dbAdapterForMotors = dbAdapterForMotors;
            _motorCurveDataProvider = motorCurveDataProvider;
            _deraterFactoryProvider = deraterFactoryProvider;
            _cancelToken = cancelToken;
        }

        public IntegratedComponentsData GetIntegratedComponentsData(
            string completeSystemOrderNumber,
            IMotorVoltageDeterminator voltageDeterminator,
            IConverterDataProvider converterDataProvider,
            Connection connection,
            PortfolioAndDimSpecSettings portfolioAndDimSpecs,
            double maxCurveSpeed)
        {
            // A null or empty order number returns data with both parts null and makes no database
            // call.
            if(string.IsNullOrEmpty(completeSystemOrderNumber))
            {
                return new IntegratedComponentsData(null, null);
            }

            // If this returns null, the null-conditional arguments pass null order numbers, and
            // both methods below then return null.
            var driveSystemComponentsInfo = _dbAdapterForMotors.GetDriveSystemComponentsInfo(completeSystemOrderNumber);

            var integratedMotorData = GetIntegratedMotorData(
                driveSystemComponentsInfo?.OrderNumberMotor,
                driveSystemComponentsInfo?.ShortOptionsMotor,
                voltageDeterminator,
                converterDataProvider,
                connection,
                portfolioAndDimSpecs,
                maxCurveSpeed);

            var integratedConverterData = GetIntegratedConverterData(
                driveSystemComponentsInfo?.OrderNumberFc,
                driveSystemComponentsInfo?.ShortOptionsFc,
                converterDataProvider);

            return new IntegratedComponentsData(integratedMotorData, integratedConverterData);
        }

        internal IntegratedMotorData GetIntegratedMotorData(
            string orderNumber,
            string shortOptions,
            IMotorVoltageDeterminator voltageDeterminator,
            IConverterDataProvider converterDataProvider,
            Connection connection,
            PortfolioAndDimSpecSettings portfolioAndDimSpecs,
            double maxCurveSpeed)
        {
            // Without a motor order number no voltage or product query is made.
            if(string.IsNullOrEmpty(orderNumber))
            {
                return null;
            }

            // The product id gets an empty third part, and the product data id gets the connection
            // plus two empty strings.
            var motorBaseTypeId = new MotorBaseTypeId(new ProductId(orderNumber, shortOptions, string.Empty));
            var motorProductDataId = new MotorProductDataId(motorBaseTypeId, connection, string.Empty, string.Empty);

            // The voltage information is used twice: as a condition of the product query and later
            // to pick the terminal voltage for the curves.
            var motorVoltageInfo = voltageDeterminator.GetRelevantMotorVoltageInformation(
                motorBaseTypeId,
                converterDataProvider,
                _cancelToken);
            var motorProductData = MotorQueryHelper.FetchMotorProduct(
                _dbAdapterForMotors,
                motorProductDataId,
                motorVoltageInfo,
                portfolioAndDimSpecs.MotorDimensioningSpecifications,
                portfolioAndDimSpecs.MotorPortfolioSelectionSettings.MotorSolution,
                portfolioAndDimSpecs.DataToDetermineMotorVoltages.StandardSupplySystem,
                _cancelToken);

            // A product found without operational data still gives null, the same as no product at
            // all.
            if(motorProductData?.OperationalData != null)
            {
                var (curvePos, curveNeg) = GetMotorCurves(motorProductData, portfolioAndDimSpecs, motorVoltageInfo, converterDataProvider, maxCurveSpeed);

                // A missing MaxTorque is replaced by a value built from zero; all other values are
                // taken as they are.
                return new IntegratedMotorData(
                    motorProductData.OperationalData.RatedPower,
                    motorProductData.OperationalData.RatedTorque,
                    motorProductData.OperationalData.MaxTorque ?? new(0),
                    motorProductData.OperationalData.RatedSpeed,
                    motorProductData.OperationalData.MaxSpeed,
                    motorProductData.OperationalData.RatedCurrent,
                    motorProductData.OperationalData.MaxCurrent,
                    curvePos,
                    curveNeg);
            }

            return null;
        }

        internal IntegratedConverterData GetIntegratedConverterData(
            string orderNumber,
            string shortOptions,
            IConverterDataProvider converterDataProvider)
        {
            if(string.IsNullOrEmpty(orderNumber))
            {
                return null;
            }

            // The short options are split and then joined back onto the order number, so the
            // provider is looked up by one combined string.
            var orderNumberOperations = new OrderNumberOperations(orderNumber, OrderNumberOperations.SplitShortOptions(shortOptions));

            return converterDataProvider.GetIntegratedConverterData(orderNumberOperations.GetOrderNumberWithShortOptionsAsString());
        }

        internal (ICurve2DAccessor curvePos, ICurve2DAccessor curveNeg) GetMotorCurves(
            MotorProductData motorProductData,
            PortfolioAndDimSpecSettings portfolioAndDimSpecs,
            IMotorOrDriveSystemVoltageInformation motorVoltageInfo,
            IConverterDataProvider converterDataProvider,
            double maxCurveSpeed)
        {
            // Curves are built only when operational data and curve data both exist; otherwise
            // both curves are null.
            if(!motorProductData.IsOperationalDataAvailable)
            {
                return (null, null);
            }

            if(motorProductData.Curves == null)
            {
                return (null, null);
            }

            // The voltage is chosen by the motor's converter series id against the converter
            // series the provider reports as relevant; when none matches, no curves are built.
            var motorVoltageData = motorVoltageInfo.GetVoltageDataForDimensioning(
                motorProductData.OperationalData.FreqConvSeriesId,
                converterDataProvider.GetRelevantConverterSeriesInfos());

            if(motorVoltageData == null)
            {
                return (null, null);
            }

            // No thermal parameter is given, and the next two helpers also get null for their
            // second argument.
            var motorProductDataWithThermalParameter = new MotorProductDataWithThermalParameter(motorProductData, null);

            // The ambient temperature is cast to double, and the terminal voltage chosen above is
            // used both here and by both curve builders.
            var motorCurveDataWrapper = MotorCurveDataHelper.GetMotorCurveData(
                _motorCurveDataProvider,
                motorProductDataWithThermalParameter,
                null,
                portfolioAndDimSpecs.DataToDetermineMotorVoltages.StandardSupplySystem,
                (double)(portfolioAndDimSpecs.MotorPortfolioSelectionSettings.AmbientConditions.CommonConditions.AmbientTemperature),
                motorVoltageData.MotorTerminalVoltage);

            var derater = DeraterFactoryHelper.GetDerater2Use(
                _deraterFactoryProvider,
                motorProductDataWithThermalParameter,
                null,
                portfolioAndDimSpecs.MotorPortfolioSelectionSettings.AmbientConditions);

            var curveBuilderFactory = new CurveBuilderFactory();

            // The max curve covers speeds from 0 to maxCurveSpeed and is built first, because the
            // continuous curve below depends on it.
            var maxCurve = curveBuilderFactory.Create4Max(
                motorCurveDataWrapper,
                motorProductData.BasicData.MotorTechnology,
                motorCurveDataWrapper.HasSecondaryCurveData(),
                motorVoltageData.MotorTerminalVoltage)
                .Build(0,
                maxCurveSpeed,
                null);

            // The continuous curve uses the max curve's first falling point and the derater, and
            // is then limited in Y against the max curve.
            var neverExceedCurve = curveBuilderFactory.Create4Continuous(
                motorCurveDataWrapper,
                motorProductData.BasicData.MotorTechnology,
                motorCurveDataWrapper.HasSecondaryCurveData(),
                motorVoltageData.MotorTerminalVoltage)
                .Build(0,
                maxCurveSpeed,
                maxCurve.GetFirstFallingPointX(),
                derater)
                .LimitYToOtherCurve(maxCurve);

            // The first element, named curvePos, holds the continuous curve; the second, named
            // curveNeg, holds the max curve.
            return (neverExceedCurve, maxCurve);
        }
    }
}
