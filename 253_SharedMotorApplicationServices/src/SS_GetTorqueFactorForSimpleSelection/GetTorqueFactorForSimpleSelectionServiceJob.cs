/*
 * Computes a default load torque factor for one motor, which may have a gearbox and an adapter, at
 * a scaled rated speed. Execute validates the input and resolves the motor voltage information.
 * TryGatherRequiredProducts then loads the motor with its thermal parameters, the gearbox, the
 * adapter, optional systemic gearbox data and the rated point. Execute takes curve data and a
 * derater from GetThermalModelDependentComponents, adjusts the motor curves for the environment,
 * and asks a DefaultTorqueFactorProvider for the factor. An empty data ID, missing voltage
 * information or any product that cannot be loaded gives a factor of 1.0.
 */
using System;
using System.Threading;
using Shared.Common.DomainModel.Commons;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.ThermalParameterData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.LoadFactorCalculations;
using Shared.Motor.DomainServices.MotorVoltage;

namespace Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelection;

public class GetTorqueFactorForSimpleSelectionServiceJob : ServiceJobExBase<GetTorqueFactorForSimpleSelectionInput, GetTorqueFactorForSimpleSelectionResult>
{
    private readonly IDBAdapterForMotors _dbAdapterForMotor;

    private IDeraterFactoryProvider DeraterFactoryProvider { get; }

    private IMotorCurveDataProvider MotorCurveDataProvider { get; }

    private IRatedPointProvider RatedPointProvider { get; }

    private IMotorVoltageDeterminator MotorVoltageDeterminator { get; }

    private ISystemicDataAtGearboxProvider SystemicDataAtGearboxProvider { get; }

    public GetTorqueFactorForSimpleSelectionServiceJob(IServiceInfrastructure serviceInfrastructure, IDBAdapterForMotors dbAdapterForMotor, IDeraterFactoryProvider deraterFactoryProvider, IMotorCurveDataProvider motorCurveDataProvider,
        IMotorVoltageDeterminator motorVoltageDeterminator, IRatedPointProvider ratedPointProvider, ISystemicDataAtGearboxProvider systemicDataAtGearboxProvider) : base(serviceInfrastructure)
    {
        _dbAdapterForMotor = dbAdapterForMotor;
        DeraterFactoryProvider = deraterFactoryProvider;
        MotorCurveDataProvider = motorCurveDataProvider;
        RatedPointProvider = ratedPointProvider;
        MotorVoltageDeterminator = motorVoltageDeterminator;
        SystemicDataAtGearboxProvider = systemicDataAtGearboxProvider;
    }

    public override GetTorqueFactorForSimpleSelectionResult Execute(GetTorqueFactorForSimpleSelectionInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        // Starts as the neutral factor 1.0. It stays 1.0 when CheckInputParameters rejects the
        // data ID, and is replaced only after every stage has succeeded.
        GetTorqueFactorForSimpleSelectionResult result = new GetTorqueFactorForSimpleSelectionResult(1.0);

        if (CheckInputParameters(input))
        {
            IMotorOrDriveSystemVoltageInformation motorVoltageInfo = MotorVoltageDeterminator.GetRelevantMotorVoltageInformation(input.DataId.MotorBaseTypeId, input.ConverterDataProvider, cancelToken);

            // Without voltage information no motor can be looked up, so the fallback factor 1.0 is
            // returned.
            if (motorVoltageInfo == null)
            {
                return new GetTorqueFactorForSimpleSelectionResult(1.0);
            }

            // A missing motor, gearbox, adapter or required systemic data makes the gather step
            // return false. The job then answers with 1.0 instead of throwing.
            if (!TryGatherRequiredProducts(
                motorVoltageInfo, 
                input, 
                cancelToken, 
                out MotorProductDataWithThermalParameter motorProductDataWithThermalParam,
                out GearBoxProductData gearBoxProductData,
                out GearBoxAdapterProductData adapterProductData,
                out MotorRatedPoint motorRatedPoint))
            {
                return new GetTorqueFactorForSimpleSelectionResult(1.0);
            }

            // Cancellation is checked between the heavier stages, so a cancelled request stops
            // with OperationCanceledException before curve building starts.
            cancelToken.ThrowIfCancellationRequested();

            // define used motor voltage
            MotorVoltageData motorVoltageData = motorVoltageInfo.GetVoltageDataForDimensioning(motorProductDataWithThermalParam.MotorProductData?.OperationalData?.FreqConvSeriesId, input.ConverterDataProvider.GetRelevantConverterSeriesInfos());
            (IMotorCurveDataContent motorCurveDataContent, IDerater derater2Use) = GetThermalModelDependentComponents(input, 
                motorProductDataWithThermalParam, gearBoxProductData, motorVoltageData.MotorTerminalVoltage);
            // The derater chosen for the thermal model, the axis data and a new curve builder
            // factory together drive the environmental adjustment of the motor curves.
            IMotorEnvironmentalAdjustments motorEnvironmentalAdjustments = new MotorEnvironmentalAdjustments(new CurveBuilderFactory(),
                                                                                derater2Use, input.AxisDataForMotors);
            // Adjusts the motor data for the selected control mode and for the voltage data
            // resolved just above. That voltage data's drive-system flag is passed through
            // unchanged.
            MotorDataAdjusted motorDataAdjusted = motorEnvironmentalAdjustments.DetermineAdjustedMotorData(
                MotorDataForEnvironmentalAdjustments.InitMotorDataForEnvironmentalAdjustments(motorProductDataWithThermalParam.MotorProductData, motorCurveDataContent),
                                                                                motorCurveDataContent, motorVoltageData, input.MotorDimensioningSpecifications.SelectedControlMode,
                                                                                motorVoltageData.VoltageDataIsForDriveSystem);

            cancelToken.ThrowIfCancellationRequested();

            // build thermalParameter data
            IThermalModelSwitch thermalModelSwitch = new ThermalModelSwitch(motorProductDataWithThermalParam, gearBoxProductData);

            // An efficiency provider exists only when a gearbox was loaded. Its last argument is
            // the result of the thermal model switch, which is built from the same motor and
            // gearbox data.
            IGearBoxEtaProvider gearBoxEtaProvider = null;
            if (gearBoxProductData != null)
            {
                gearBoxEtaProvider = new GearBoxEtaCalculation(gearBoxProductData.GeneralData.TypeId,
                    gearBoxProductData.MechanicalData.Ratio, gearBoxProductData.MechanicalData.Eta,
                    gearBoxProductData.WormEtaData, thermalModelSwitch.UseThermalModel());
            }

            // The factor is derived from the adjusted continuous curve and the rated torque from
            // RatedPointProvider. The motor's maximum torque, the adapter's TorqueM1GbDependent
            // value, the gearbox and its efficiency provider also feed it. A missing adapter or
            // gearbox is passed as null.
            IDefaultTorqueFactorProvider defaultTorqueFactorProvider = new DefaultTorqueFactorProvider(
                motorDataAdjusted.MotorCurvesAdjusted.ContinuousCurveAccessor, motorRatedPoint.RatedTorque, motorProductDataWithThermalParam?.MotorProductData?.OperationalData?.MaxTorque?.Value,
                adapterProductData?.MechanicalData?.TorqueM1GbDependent, gearBoxProductData, gearBoxEtaProvider);
            // The speed queried is the rated speed of the rated point scaled by SpeedFactor. With
            // a rated speed of 1500 and a SpeedFactor of 0.5, the factor is read at 750.
            double loadTorqueFactor = defaultTorqueFactorProvider.GetDefaultTorqueFactorForSpeed(motorRatedPoint.RatedSpeed * input.SpeedFactor);

            // This last check makes a request cancelled during the factor computation throw rather
            // than return a result.
            cancelToken.ThrowIfCancellationRequested();

            result = new GetTorqueFactorForSimpleSelectionResult(loadTorqueFactor);
        }

        return result;
    }

    /// <summary>
    /// A missing data ID or an empty base type ID returns false, and Execute then answers 1.0. A
    /// valid ID with missing ambient conditions counts as a caller error and throws
    /// ArgumentException. The ID check runs first, so an empty ID never throws, even without
    /// ambient conditions.
    /// </summary>
    private static bool CheckInputParameters(GetTorqueFactorForSimpleSelectionInput input)
    {
        if (input.DataId?.IsBaseTypeDataIdNullOrEmpty() ?? true)
        {
            return false;
        }

        if (input.MotorPortfolioSettings?.AmbientConditions == null)
        {
            throw new ArgumentException("input");
        }

        return true;
    }

    /// <summary>
    /// Loads the needed products in a fixed order and stops at the first one that is missing. All
    /// outputs start as null. Some may already be filled when false is returned, and Execute
    /// ignores them in that case.
    /// </summary>
    private bool TryGatherRequiredProducts(IMotorOrDriveSystemVoltageInformation motorVoltageInfo, GetTorqueFactorForSimpleSelectionInput input, CancellationToken cancelToken,
        out MotorProductDataWithThermalParameter motorProductDataWithThermalParam, out GearBoxProductData gearBoxProductData, out GearBoxAdapterProductData adapterProductData,
        out MotorRatedPoint motorRatedPoint)
    {
        motorProductDataWithThermalParam = null;
        gearBoxProductData = null;
        adapterProductData = null;
        motorRatedPoint = null;

        // The motor lookup combines the resolved voltage information with the dimensioning
        // specifications, the motor solution and the standard supply system.
        MotorProductData motorProductData = MotorQueryHelper.FetchMotorProduct(_dbAdapterForMotor, input.DataId, motorVoltageInfo, input.MotorDimensioningSpecifications,
            input.MotorPortfolioSettings.MotorSolution, input.StdSupplySystem, cancelToken);

        // A motor without operational data has no rated speed or torque, so it is treated as not
        // found.
        if (motorProductData?.IsOperationalDataAvailable != true)
        {
            return false;
        }

        // Thermal parameters are looked up by the product ID of the motor's base type. They are
        // bundled with the motor data for the later curve data, derater and thermal model switch.
        MotorThermalParameterData thermalParameter = _dbAdapterForMotor.GetThermalParameter4Motor(motorProductData.DataId.MotorBaseTypeId.ProductId);
        motorProductDataWithThermalParam = new MotorProductDataWithThermalParameter(motorProductData, thermalParameter);

        // A gearbox is needed only when the data ID names one. If GearedSpecificDimSpecs is null,
        // no lookup happens, gearBoxProductData stays null and the method returns false.
        if (!string.IsNullOrEmpty(input.DataId.GearboxFullOrderNo))
        {
            if (input.GearedSpecificDimSpecs != null)
            {
                gearBoxProductData = _dbAdapterForMotor.GetGearBoxByFullOrderNo(input.DataId.GearboxFullOrderNo, input.GearedSpecificDimSpecs.MountingPosition, input.MotorDimensioningSpecifications.GearLubricantType);
            }

            if (gearBoxProductData == null)
            {
                return false;
            }
        }

        // A named adapter is looked up by its own order number together with the gearbox order
        // number, and it must exist or the method returns false.
        if (!string.IsNullOrEmpty(input.DataId.AdapterFullOrderNo))
        {
            adapterProductData = _dbAdapterForMotor.GetGearBoxAdapterByFullOrderNo(input.DataId.AdapterFullOrderNo, input.DataId.GearboxFullOrderNo);

            if (adapterProductData == null)
            {
                return false;
            }
        }

        // Voltage data is resolved here from the loaded motor's converter series because the
        // systemic lookup below needs its converter series ID. Execute repeats the same resolution
        // for its own use.
        MotorVoltageData motorVoltageData = motorVoltageInfo.GetVoltageDataForDimensioning(motorProductData.OperationalData.FreqConvSeriesId, input.ConverterDataProvider.GetRelevantConverterSeriesInfos());

        // Get systemic data
        SystemicDataAtGearboxInput systemicDataAtGearboxInput = null;
        // Systemic data is fetched only when the gearbox has a non-empty ID and the portfolio
        // flags the motor type as a planetary direct gearbox motor with systemic data. In that
        // case missing data is a failure; otherwise the systemic input stays null.
        if (!string.IsNullOrEmpty(gearBoxProductData?.GeneralData.Id) && input.MotorPortfolioSettings.GearboxPortfolio.MotorTypeIsPlanetaryDirectGearBoxMotorWithSystemicData)
        {
            (systemicDataAtGearboxInput, _) = SystemicDataAtGearboxProvider.GetSystemicDataAtGearbox(
                motorProductData.DataId.GetBaseTypeOrderNumber(), motorProductData.DataId.GetBaseTypeShortOptions(), gearBoxProductData.GeneralData.Id, gearBoxProductData.MechanicalData.Ratio, motorVoltageData.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId, 
                motorProductData.OperationalData.ReferenceVoltage.Value, input.MotorDimensioningSpecifications.GearLubricantType);
            if (systemicDataAtGearboxInput == null)
            {
                return false;
            }
        }

        // The rated point gets the motor's own rated speed and torque together with the systemic
        // RatedSpeedN1 and RatedTorqueM1 values, which are null when no systemic data was fetched.
        // It also gets the same portfolio flag.
        motorRatedPoint = RatedPointProvider.GetMotorRatedPoint(
            motorProductData.OperationalData.RatedSpeed.Value, 
            motorProductData.OperationalData.RatedTorque.Value,
            systemicDataAtGearboxInput?.RatedSpeedN1.Value,
            systemicDataAtGearboxInput?.RatedTorqueM1.Value,
            input.MotorPortfolioSettings.GearboxPortfolio.MotorTypeIsPlanetaryDirectGearBoxMotorWithSystemicData);

        return true;
    }
     
    /// <summary>
    /// Chooses curve data and a derater from the motor, its thermal parameters and the optional
    /// gearbox. The curve data also depends on the standard supply system, the ambient temperature
    /// and the terminal voltage that Execute passes in.
    /// </summary>
    private (IMotorCurveDataContent motorCurveDataContent, IDerater derater2Use) GetThermalModelDependentComponents(GetTorqueFactorForSimpleSelectionInput input,
        MotorProductDataWithThermalParameter motorProductDataWithThermalParameter, GearBoxProductData gearBoxProductData,double terminalVoltage)
    {
        // get curve data provider to use -- check, if gear is given
        IMotorCurveDataContent motorCurveDataContent = MotorCurveDataHelper.GetMotorCurveData(MotorCurveDataProvider, motorProductDataWithThermalParameter, gearBoxProductData,
            input.StdSupplySystem, (double)input.MotorPortfolioSettings.AmbientConditions.CommonConditions.AmbientTemperature, terminalVoltage);
        // The derater takes the full ambient conditions, which CheckInputParameters has already
        // ensured are present.
        IDerater derater2Use = DeraterFactoryHelper.GetDerater2Use(DeraterFactoryProvider, motorProductDataWithThermalParameter, gearBoxProductData,
            input.MotorPortfolioSettings.AmbientConditions);

        return (motorCurveDataContent, derater2Use);
    }
}
