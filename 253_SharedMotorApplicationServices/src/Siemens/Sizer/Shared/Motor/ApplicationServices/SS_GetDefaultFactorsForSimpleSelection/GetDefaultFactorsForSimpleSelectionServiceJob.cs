/*
 * Calculates default speed and torque factors for a simple motor selection. Execute checks the
 * input and determines the motor voltage. It then gathers the motor, optional gearbox, adapter and
 * rated-point data, builds environmentally adjusted curves and picks one of two speed-factor
 * strategies. The torque factor is read at the resulting speed. For extra-low-voltage brushless
 * motors, both factors are then scaled down step by step until speed utilization is at most 100
 * percent. Most failed lookups end in neutral factors of 1.0, while missing ambient conditions or
 * dimensioning specifications throw.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Siemens.Sizer.Significance;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.DomainModel;
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.DomainModel.CurrentMap;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.CurrentCalculations;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.LoadFactorCalculations;
using Shared.Motor.DomainServices.MotorVoltage;
using Shared.Motor.DomainServices.SpeedUtilizationCalculations;

#endregion

namespace Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection
{
    public class GetDefaultFactorsForSimpleSelectionServiceJob : ServiceJobExBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult>
    {
        private readonly IDBAdapterForMotors _dbAdapterForMotor;
        private readonly IDBAdapterForMotorSeries _dbAdapterForMotorSeries;
        /// <summary>
        /// Caps the speed-utilization loop at ten passes. If utilization is still above 100 percent
        /// after the tenth pass, the factors scaled in that pass are returned without another
        /// check.
        /// </summary>
        internal const int Iterations = 10;
        private IDeraterFactoryProvider DeraterFactoryProvider { get; }
        private IMotorCurveDataProvider MotorCurveDataProvider { get; }
        private IRatedPointProvider RatedPointProvider { get; }
        private IMotorVoltageDeterminator MotorVoltageDeterminator { get; }
        private ISystemicDataAtGearboxProvider SystemicDataAtGearboxProvider { get; }
        private ISpeedUtilizationCalculatorFactory SpeedUtilizationFactory { get; }

        public GetDefaultFactorsForSimpleSelectionServiceJob(IServiceInfrastructure serviceInfrastructure, IDBAdapterForMotors dbAdapterForMotor, IDBAdapterForMotorSeries dbAdapterForMotorSeries, IDeraterFactoryProvider deraterFactoryProvider, IMotorCurveDataProvider motorCurveDataProvider, IMotorVoltageDeterminator motorVoltageDeterminator, IRatedPointProvider ratedPointProvider, ISystemicDataAtGearboxProvider systemicDataAtGearboxProvider, ISpeedUtilizationCalculatorFactory speedUtilizationFactory)
            : base(serviceInfrastructure)
        {
            _dbAdapterForMotor = dbAdapterForMotor;
            _dbAdapterForMotorSeries = dbAdapterForMotorSeries;
            DeraterFactoryProvider = deraterFactoryProvider;
            MotorCurveDataProvider = motorCurveDataProvider;
            RatedPointProvider = ratedPointProvider;
            SystemicDataAtGearboxProvider = systemicDataAtGearboxProvider;
            MotorVoltageDeterminator = motorVoltageDeterminator;
            SpeedUtilizationFactory = speedUtilizationFactory;
        }

        public override GetDefaultFactorsForSimpleSelectionResult Execute(GetDefaultFactorsForSimpleSelectionInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // Neutral factors of 1.0 are the answer whenever no better data can be found, for
            // example when the input has no base-type id.
            var result = new GetDefaultFactorsForSimpleSelectionResult(1.0, 1.0, 1.0, 1.0);

            if (!CheckInputParameters(input))
            {
                return result;
            }

            // Voltage information has to come first, because the product lookup and the voltage
            // data used for dimensioning are both derived from it.
            var motorVoltageInfo = MotorVoltageDeterminator.GetRelevantMotorVoltageInformation(input.DataId.MotorBaseTypeId, input.AuxiliaryInterfaces.ConverterDataProvider, cancelToken);
            if (motorVoltageInfo == null)
            {
                return new GetDefaultFactorsForSimpleSelectionResult(1.0, 1.0, 1.0, 1.0);
            }

            MotorProductDataWithThermalParameter motorProductDataWithThermalParameter;
            GearBoxProductData? gearBoxProductData;
            GearBoxAdapterProductData? adapterProductData;
            MotorRatedPoint motorRatedPoint;
            // On false some out values may already be set, but they are discarded here and the
            // neutral result is returned.
            if (!TryGatherRequiredProducts(motorVoltageInfo, input, cancelToken, out motorProductDataWithThermalParameter, out gearBoxProductData, out adapterProductData, out motorRatedPoint))
            {
                return new GetDefaultFactorsForSimpleSelectionResult(1.0, 1.0, 1.0, 1.0);
            }

            // This repeats the voltage calculation made inside TryGatherRequiredProducts with the
            // same arguments. Its terminal voltage feeds the curve data, and the whole object
            // feeds the environmental adjustment and the extra-low-voltage step.
            var motorVoltageData = motorVoltageInfo.GetVoltageDataForDimensioning(motorProductDataWithThermalParameter.MotorProductData?.OperationalData?.FreqConvSeriesId, input.AuxiliaryInterfaces.ConverterDataProvider.GetRelevantConverterSeriesInfos());
            // The curve data depends on the supply system, ambient temperature and terminal
            // voltage. The derater depends on the ambient conditions, the motor and the gearbox.
            var (motorCurveDataContent, derater) = GetThermalModelDependentComponents(input, motorProductDataWithThermalParameter, gearBoxProductData, adapterProductData, motorVoltageData.MotorTerminalVoltage);

            cancelToken.ThrowIfCancellationRequested();

            // The adjusted data supplies the continuous curve and the adjusted rated speed that
            // both speed-factor strategies read. It also goes to the current calculator in the
            // extra-low-voltage step.
            var adjustedData = new MotorEnvironmentalAdjustments(new CurveBuilderFactory(), derater, input.AuxiliaryInterfaces.AxisData).
                                                DetermineAdjustedMotorData(MotorDataForEnvironmentalAdjustments.InitMotorDataForEnvironmentalAdjustments(motorProductDataWithThermalParameter.MotorProductData, motorCurveDataContent), motorCurveDataContent, motorVoltageData, input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.SelectedControlMode, motorVoltageData.VoltageDataIsForDriveSystem);

            cancelToken.ThrowIfCancellationRequested();

            // The same switch decides the gearbox efficiency calculation and the choice of
            // speed-factor strategy below.
            var thermalModelSwitch = new ThermalModelSwitch(motorProductDataWithThermalParameter, gearBoxProductData);
            IGearBoxEtaProvider? gearBoxEta = null;
            // Without a gearbox the efficiency provider stays null and is passed on as null to the
            // torque factor provider.
            if (gearBoxProductData != null)
            {
                gearBoxEta = new GearBoxEtaCalculation(gearBoxProductData.GeneralData.TypeId, gearBoxProductData.MechanicalData.Ratio, gearBoxProductData.MechanicalData.Eta, gearBoxProductData.WormEtaData, thermalModelSwitch.UseThermalModel());
            }

            var continuousCurveAccessor = adjustedData.MotorCurvesAdjusted.ContinuousCurveAccessor;
            var ratedTorque = motorRatedPoint.RatedTorque;
            // The torque factor provider is queried with a motor speed rather than a factor. It is
            // reused in the speed-utilization loop, so its inputs must stay unchanged after this
            // point.
            IDefaultTorqueFactorProvider torqueFactorProvider = new DefaultTorqueFactorProvider(continuousCurveAccessor, ratedTorque, motorProductDataWithThermalParameter.MotorProductData.OperationalData.MaxTorque?.Value, adapterProductData?.MechanicalData?.TorqueM1GbDependent, gearBoxProductData, gearBoxEta);

            IDefaultSpeedFactorProvider speedFactorProvider;

            // Worked example: with the thermal model on, a planetary direct gearbox motor at 40
            // degrees yields false, so rated-speed derating is used. The same motor at 45 degrees
            // yields true, so the point with maximum power is used.
            var useSpeedWithMaxPowerInCurve = UseSpeedWithMaxPowerInCurve(
                input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.GearboxPortfolio.MotorTypeIsPlanetaryDirectGearBoxMotor,
                input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions.CommonConditions.AmbientTemperature,
                thermalModelSwitch);

            if (useSpeedWithMaxPowerInCurve)
            {
                // Under fatigue-strength rating, the gearbox input speed limit is the reference
                // output speed times the ratio, e.g. 150 × 20 = 3000. Otherwise it is the
                // gearbox's InputSpeedMax. Without a gearbox the null-conditional chain makes it
                // null.
                var maxGearboxInputSpeed =
                    input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs?.GearBoxRating == GearBoxRating.FatigueStrength
                        ? gearBoxProductData?.MechanicalData?.ReferenceOutputSpeed?.Value *
                          gearBoxProductData?.MechanicalData?.Ratio
                        : gearBoxProductData?.MechanicalData?.InputSpeedMax.Value;
                speedFactorProvider = new DefaultSpeedFactorProviderUsingPointWithMaxPower(
                    continuousCurveAccessor,
                    motorRatedPoint.RatedSpeed,
                    motorProductDataWithThermalParameter.MotorProductData.OperationalData.MaxSpeed.Value,
                    maxGearboxInputSpeed);
            }
            else
            {
                // Gets the same gearbox speed limit as the branch above, computed inline. This
                // strategy also uses the adjusted rated speed, the horizontal correction factor of
                // the continuous curve and the motor technology.
                speedFactorProvider = new DefaultSpeedFactorProviderUsingRatedSpeedDerating(
                    motorRatedPoint.RatedSpeed,
                    adjustedData.RatedSpeedAdjusted,
                    adjustedData.MotorCurvesAdjusted.CorrectionFactorHorizontal4ContinuousCurve,
                    motorProductDataWithThermalParameter.MotorProductData.BasicData.MotorTechnology,
                    motorProductDataWithThermalParameter.MotorProductData.OperationalData.MaxSpeed.Value,
                    input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs?.GearBoxRating ==
                    GearBoxRating.FatigueStrength
                        ? gearBoxProductData?.MechanicalData?.ReferenceOutputSpeed?.Value *
                          gearBoxProductData?.MechanicalData?.Ratio
                        : gearBoxProductData?.MechanicalData?.InputSpeedMax.Value);
            }

            cancelToken.ThrowIfCancellationRequested();

            var defaultSpeedFactor = speedFactorProvider.GetDefaultSpeedFactor();
            // The torque factor is taken at the scaled speed: with a rated speed of 3000 and a
            // speed factor of 1.2, it is read at 3600.
            var defaultTorqueFactor = torqueFactorProvider.GetDefaultTorqueFactorForSpeed(motorRatedPoint.RatedSpeed * defaultSpeedFactor);

            (defaultSpeedFactor, defaultTorqueFactor) = AdjustFactorsForElv(defaultSpeedFactor, defaultTorqueFactor, input, motorProductDataWithThermalParameter.MotorProductData, motorVoltageData, motorCurveDataContent, adjustedData, motorRatedPoint, torqueFactorProvider);

            // Both factors pass through RoundToSigDigitsFloor with three significant digits, and
            // only the first element of the returned tuple is kept.
            var speedFactor4Result = Siemens.Sizer.Significance.Significance.RoundToSigDigitsFloor(defaultSpeedFactor, 3).Item1;
            var torqueFactor4Result = Siemens.Sizer.Significance.Significance.RoundToSigDigitsFloor(defaultTorqueFactor, 3).Item1;

            // The same speed and torque pair fills both factor pairs of the result.
            result = new GetDefaultFactorsForSimpleSelectionResult(speedFactor4Result, torqueFactor4Result, speedFactor4Result, torqueFactor4Result);
            return result;
        }

        /// <summary>
        /// Returns true only when the thermal model is in use and the motor is either not a
        /// planetary direct gearbox motor or the ambient temperature is not exactly 40. A null
        /// switch counts as no thermal model, so the result is false.
        /// </summary>
        internal static bool UseSpeedWithMaxPowerInCurve(bool isPlanetary, int ambientTemp, IThermalModelSwitch thermalSwitch)
        {
            var isThermalModel = thermalSwitch?.UseThermalModel() ?? false;
            var motorOtherThanPlanetary = !isPlanetary;
            var isNotDefaultAmbTemp = ambientTemp != 40;
            return isThermalModel && (motorOtherThanPlanetary || isNotDefaultAmbTemp);
        }

        /// <summary>
        /// Returns false for a missing or empty base-type id, which gives the neutral result. It
        /// throws ArgumentNullException when the ambient conditions or the dimensioning
        /// specifications are absent.
        /// </summary>
        private static bool CheckInputParameters(GetDefaultFactorsForSimpleSelectionInput input)
        {
            if (input.DataId?.IsBaseTypeDataIdNullOrEmpty() ?? true)
            {
                return false;
            }

            // The null-conditional means a missing MotorPortfolioSelectionSettings also throws
            // here.
            if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings?.AmbientConditions == null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            if (input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications == null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            return true;
        }

        /// <summary>
        /// Looks up in order the motor product, its thermal parameters, the gearbox, the adapter,
        /// the systemic gearbox data and the rated point. Each lookup after the motor is made only
        /// when its order number or condition applies. Any lookup that is required but comes back
        /// empty ends with false. The out values are reset to null first so that every path assigns
        /// them.
        /// </summary>
        private bool TryGatherRequiredProducts(IMotorOrDriveSystemVoltageInformation motorVoltageInfo, GetDefaultFactorsForSimpleSelectionInput input, CancellationToken cancelToken, out MotorProductDataWithThermalParameter motorProductDataWithThermalParam, out GearBoxProductData? gearBoxProductData, out GearBoxAdapterProductData? adapterProductData, out MotorRatedPoint motorRatedPoint)
        {
            motorProductDataWithThermalParam = null;
            gearBoxProductData = null;
            adapterProductData = null;
            motorRatedPoint = null;

            var motorProductData = MotorQueryHelper.FetchMotorProduct(_dbAdapterForMotor, input.DataId, motorVoltageInfo, input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications, input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSolution, input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages.StandardSupplySystem, cancelToken);
            // The comparison with true covers both a null product and a product without
            // operational data.
            if (motorProductData?.IsOperationalDataAvailable != true)
            {
                return false;
            }

            // Thermal parameters are looked up by the product id of the motor's base type and
            // paired with the product.
            var thermalData = _dbAdapterForMotor.GetThermalParameter4Motor(motorProductData.DataId.MotorBaseTypeId.ProductId);
            motorProductDataWithThermalParam = new MotorProductDataWithThermalParameter(motorProductData, thermalData);

            // A gearbox is required only when the input names one. If GearedSpecificDimSpecs is
            // null, no lookup is made and the null check below returns false.
            if (!string.IsNullOrEmpty(input.DataId.GearboxFullOrderNo))
            {
                if (input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs != null)
                {
                    gearBoxProductData = _dbAdapterForMotor.GetGearBoxByFullOrderNo(input.DataId.GearboxFullOrderNo, input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs.MountingPosition, input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.GearLubricantType);
                }

                if (gearBoxProductData == null)
                {
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(input.DataId.AdapterFullOrderNo))
            {
                // The adapter is looked up together with the gearbox order number, which may be
                // empty when no gearbox was named.
                adapterProductData = _dbAdapterForMotor.GetGearBoxAdapterByFullOrderNo(input.DataId.AdapterFullOrderNo, input.DataId.GearboxFullOrderNo);
                if (adapterProductData == null)
                {
                    return false;
                }
            }

            var motorVoltageData = motorVoltageInfo.GetVoltageDataForDimensioning(motorProductData.OperationalData.FreqConvSeriesId, input.AuxiliaryInterfaces.ConverterDataProvider.GetRelevantConverterSeriesInfos());

            SystemicDataAtGearboxInput systemicDataAtGearbox = null;
            // Systemic data is fetched only for a gearbox with a non-empty id when the portfolio
            // flags a planetary direct gearbox motor with systemic data. In that case missing data
            // is a failure.
            if (!string.IsNullOrEmpty(gearBoxProductData?.GeneralData.Id) && input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.GearboxPortfolio.MotorTypeIsPlanetaryDirectGearBoxMotorWithSystemicData)
            {
                systemicDataAtGearbox = SystemicDataAtGearboxProvider.GetSystemicDataAtGearbox(motorProductData.DataId.GetBaseTypeOrderNumber(), motorProductData.DataId.GetBaseTypeShortOptions(), gearBoxProductData.GeneralData.Id, gearBoxProductData.MechanicalData.Ratio, motorVoltageData.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId, motorProductData.OperationalData.ReferenceVoltage.Value,
                    input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.GearLubricantType).Item1;
                if (systemicDataAtGearbox == null)
                {
                    return false;
                }
            }

            // The provider receives the motor's own rated speed and torque, the systemic N1 and M1
            // values (null without systemic data) and the systemic-data flag.
            motorRatedPoint = RatedPointProvider.GetMotorRatedPoint(motorProductData.OperationalData.RatedSpeed.Value, motorProductData.OperationalData.RatedTorque.Value,
                systemicDataAtGearbox?.RatedSpeedN1.Value, systemicDataAtGearbox?.RatedTorqueM1.Value,
                input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.GearboxPortfolio.MotorTypeIsPlanetaryDirectGearBoxMotorWithSystemicData);
            return true;
        }

        /// <summary>
        /// Builds the curve data and the derater from the same motor, gearbox and ambient settings,
        /// so both reflect the same conditions.
        /// </summary>
        private (IMotorCurveDataContent, IDerater) GetThermalModelDependentComponents(GetDefaultFactorsForSimpleSelectionInput input, MotorProductDataWithThermalParameter motorProductDataWithThermalParameter, GearBoxProductData gearBoxProductData, GearBoxAdapterProductData? adapterProductData, double terminalVoltage)
        {
            var motorCurveDataContent = MotorCurveDataHelper.GetMotorCurveData(MotorCurveDataProvider, motorProductDataWithThermalParameter, gearBoxProductData, input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages.StandardSupplySystem, input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions.CommonConditions.AmbientTemperature, terminalVoltage);
            var derater = DeraterFactoryHelper.GetDerater2Use(DeraterFactoryProvider, motorProductDataWithThermalParameter, gearBoxProductData, input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions);
            return (motorCurveDataContent, derater);
        }

        /// <summary>
        /// Changes the factors only for ExtraLowVoltageBrushless motors whose series allows current
        /// calculation. When the motor uses the current-map method, a non-empty current map is also
        /// required. In every other case the factors come back unchanged.
        /// </summary>
        internal (double SpeedFactor, double TorqueFactor) AdjustFactorsForElv(
            double speedFactor, double torqueFactor,
            GetDefaultFactorsForSimpleSelectionInput input,
            MotorProductData motorProductData,
            MotorVoltageData motorVoltageData,
            IMotorCurveDataContent motorCurveDataContent,
            MotorDataAdjusted adjustedData,
            MotorRatedPoint motorRatedPoint,
            IDefaultTorqueFactorProvider torqueFactorProvider)
        {
            if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSolution != MotorSolution.ExtraLowVoltageBrushless)
            {
                return (speedFactor, torqueFactor);
            }

            if (!_dbAdapterForMotorSeries.IsCurrentCalculationAllowed(motorProductData.BasicData.SeriesId))
            {
                return (speedFactor, torqueFactor);
            }

            List<CurrentPointInCurrentMap> motorCurrentMap = null;

            if (CurrentCalculationMethod.CurrentMap == motorProductData.BasicData.CurrentCalculationMethod)
            {
                // The frequency is cast to int, so a fractional value is truncated, e.g. 50.0
                // becomes 50.
                motorCurrentMap = _dbAdapterForMotor.GetCurrentMap4Motor(motorProductData.OrderNumberAndShortOptionsMerged.OrderNumber, motorProductData.OrderNumberAndShortOptionsMerged.ShortOptions, motorProductData.OperationalData.Connection, (int)motorProductData.OperationalData.Frequency.Value, motorVoltageData.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId);
                if (motorCurrentMap == null || motorCurrentMap.Count == 0)
                {
                    return (speedFactor, torqueFactor);
                }
            }

            // Cable length and default resistance per meter are passed as nullable values; the
            // cable info provider comes from the input.
            PowerCableData4SpeedUtilization powerCableData = new PowerCableData4SpeedUtilization(input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications?.AssumedOrSelectedMotorCableLength?.Value, motorProductData.OperationalData.DefaultResistancePerMeter?.Value, input.AuxiliaryInterfaces.PowerCableInfoProvider);
            var speedUtilizationCalculator = SpeedUtilizationFactory.CreateCalculator(input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSolution, motorProductData.BasicData.MotorTechnology, input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.IsConverterIntegrated, motorVoltageData.MotorTerminalVoltage, motorProductData.OperationalData.MaxSpeed.Value, motorCurveDataContent, powerCableData);

            // The current map stays null unless the motor uses the current-map method.
            var currentCalculator = CurrentCalculator.CreateCurrentCalculatorForOneSegment(motorVoltageData.DcLinkVoltage, motorVoltageData.MotorTerminalVoltage, motorProductData, adjustedData, motorCurrentMap);

            (speedFactor, torqueFactor) = AdjustFactorsForSpeedUtilization(speedFactor, torqueFactor, motorRatedPoint, torqueFactorProvider, speedUtilizationCalculator, currentCalculator);
            return (speedFactor, torqueFactor);
        }

        /// <summary>
        /// Each pass builds a simple-selection load from the rated point and the current factors
        /// and measures its speed utilization. If utilization is above 100 percent, the speed
        /// factor is scaled down in proportion and the torque factor is read again at the new
        /// speed.
        /// </summary>
        internal static (double SpeedFactor, double TorqueFactor) AdjustFactorsForSpeedUtilization(double speedFactor, double torqueFactor, MotorRatedPoint motorRatedPoint, IDefaultTorqueFactorProvider torqueFactorProvider, ISpeedUtilizationCalculator speedUtilizationCalculator, ICurrentCalculatorForOneSegment currentCalculator)
        {
            for (int i = 0; i < Iterations; i++)
            {
                // The same speed and torque pair fills both factor pairs of the load.
                AllLoadsAtStage loads4SpeedUtilization = new AllLoadsAtStage(LoadCreatorForSimpleSelection.CreateSimpleSelectionLoadWithFactors(motorRatedPoint.RatedTorque, motorRatedPoint.RatedSpeed, null, null, new LoadFactorsForSimpleSelection(new SZDouble(speedFactor), new SZDouble(torqueFactor), new SZDouble(speedFactor), new SZDouble(torqueFactor)), false));
                var speedUtilization = speedUtilizationCalculator.GetSpeedUtilization(currentCalculator, loads4SpeedUtilization);
                // Stops when utilization cannot be determined or is at most 100 percent, using the
                // tolerance-aware comparison rather than plain <=.
                if (!speedUtilization.HasValue || Siemens.Sizer.Significance.Compare.Double.IsLowerOrEqual((double)speedUtilization, 100.0))
                {
                    break;
                }

                // Worked example: at 125 percent utilization, the factor is multiplied by 100/125
                // = 0.8, so 1.5 becomes 1.2. The torque factor is then read at rated speed times
                // 1.2.
                speedFactor *= 100 / (double)speedUtilization;
                torqueFactor = torqueFactorProvider.GetDefaultTorqueFactorForSpeed(motorRatedPoint.RatedSpeed * speedFactor);
            }

            return (speedFactor, torqueFactor);
        }
    }
}
