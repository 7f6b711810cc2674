/*
 * Checks whether one given motor, gearbox and gearbox adapter fit together and can carry the load
 * described in the input, and returns their combined dimensioning statuses. Execute runs one fixed
 * chain: check the input, gather motor voltage data, load the motor, gearbox and adapter, pick the
 * brake and thermal model, check the gearbox and adapter against the loads, build motor curves and
 * derating, run the geared motor checks, and pack everything into the result. Any missing product
 * or data ends the chain early with a result built by one of four private status helpers. The only
 * shared state is the set of injected services, and cancellation is checked between the stages.
 */
using Shared.Axis.DomainModel;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Interfaces;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.ThermalParameterData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.BrakeCalculations;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.GearedMotorStrategyImplementation;
using Shared.Motor.DomainServices.GearboxAdapterCalculations;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.MotorVoltage;
using Shared.Motor.DomainServices.SpeedUtilizationCalculations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainServices.Curves;
using Siemens.Sizer.Significance;

namespace Shared.Motor.ApplicationServices.VS_ValidateAdapterGearedMotor;

/// <summary>
/// Functional service to validate
/// </summary>
public class ValidateAdapterGearedMotorServiceJob : ServiceJobExBase<ValidateAdapterGearedMotorInput, ValidateAdapterGearedMotorResult>
{
    #region Ctor

    /// <summary>
    /// creating empty service job
    /// </summary>
    /// <param name="serviceInfrastructure"></param>
    /// <param name="dbAdapterForMotor"></param>
    /// <param name="dbAdapterForMotorSeries"></param>
    /// <param name="dbAdapterForSysConstraints"></param>
    /// <param name="gearboxChecksFactory"></param>
    /// <param name="motorCurveDataProvider"></param>
    /// <param name="deraterFactoryProvider"></param>
    /// <param name="motorDimSpecChecks"></param>
    /// <param name="gearboxDimSpecChecks"></param>
    /// <param name="motorVoltageDeterminator"></param>
    public ValidateAdapterGearedMotorServiceJob(IServiceInfrastructure serviceInfrastructure, 
        IDBAdapterForMotors dbAdapterForMotor,
        IDBAdapterForMotorSeries dbAdapterForMotorSeries,
        IDBAdapterForSysConstr dbAdapterForSysConstraints,
        IGearboxChecksFactory gearboxChecksFactory,
        IMotorCurveDataProvider motorCurveDataProvider,
        IDeraterFactoryProvider deraterFactoryProvider,
        IMotorDimSpecChecks motorDimSpecChecks,
        IGearboxDimSpecChecks gearboxDimSpecChecks,
        IMotorVoltageDeterminator motorVoltageDeterminator
    )
        : base(serviceInfrastructure)
    {
        // The injected services are stored without null checks, so a null one only fails later,
        // when Execute first uses it.
        DbAdapterForMotor = dbAdapterForMotor;
        DbAdapterForMotorSeries = dbAdapterForMotorSeries;
        DbAdapterForSysConstraints = dbAdapterForSysConstraints;
        GearboxChecksFactory = gearboxChecksFactory;
        MotorCurveDataProvider = motorCurveDataProvider;
        DeraterFactoryProvider = deraterFactoryProvider;
        MotorDimSpecChecks = motorDimSpecChecks;
        GearboxDimSpecChecks = gearboxDimSpecChecks;
        MotorVoltageDeterminator = motorVoltageDeterminator;
    }

    #endregion

    #region Properties
    #region Concrete implementations of ServiceJobBase
    /// <summary>
    /// Provides access to the motor database
    /// </summary>
    public IDBAdapterForMotors DbAdapterForMotor { get; }

    /// <summary>
    /// Provides access to the motor series database
    /// </summary>
    public IDBAdapterForMotorSeries DbAdapterForMotorSeries { get; }

    /// <summary>
    /// Provides access to system constraints (frequency converter - motor combination data)
    /// </summary>
    public IDBAdapterForSysConstr DbAdapterForSysConstraints { get; }

    /// <summary>
    /// Gets the gearbox checks factory.
    /// </summary>
    /// <value>
    /// The gearbox checks factory.
    /// </value>
    public IGearboxChecksFactory GearboxChecksFactory { get; }


    /// <summary>
    /// Used only through MotorCurveDataHelper.GetMotorCurveData; a null curve result there ends
    /// validation as product-not-in-database.
    /// </summary>
    public IMotorCurveDataProvider MotorCurveDataProvider { get; }
    

    /// <summary>
    /// Passed to DeraterFactoryHelper.GetDerater2Use, and the derater it yields goes into the motor
    /// environmental adjustments.
    /// </summary>
    public IDeraterFactoryProvider DeraterFactoryProvider { get; }
    

    /// <summary>
    /// Handed to the geared motor checks as their motor dimensioning specification checker.
    /// </summary>
    public IMotorDimSpecChecks MotorDimSpecChecks { get; }


    /// <summary>
    /// Handed to the gearbox check as its dimensioning specification checker.
    /// </summary>
    public IGearboxDimSpecChecks GearboxDimSpecChecks { get; }


    /// <summary>
    /// Queried first in Execute; every later motor lookup depends on the voltage information it
    /// returns.
    /// </summary>
    public IMotorVoltageDeterminator MotorVoltageDeterminator { get; }

    #endregion
    #endregion Properties

    #region Member methods
    #region Concrete implementations of ServiceJobBase
    /// <summary>
    /// Executes the job.
    /// </summary>
    /// <param name="input">The job input</param>
    /// <param name="progress">Interface for progress report</param>
    /// <param name="cancelToken">Token for cancellation of task</param>
    /// <returns>job output</returns>
    public override ValidateAdapterGearedMotorResult Execute(ValidateAdapterGearedMotorInput input, CancelableProgress<int> progress,
        CancellationToken cancelToken)
    {
        //gearbox along with adapter has to fit!! this validation will only find what fits

        int progressInfo = 1;
        // Progress is reported once, with the value 1, before any work starts.
        progress?.Report(progressInfo, cancelToken);
        cancelToken.ThrowIfCancellationRequested();

        // This empty result is what the caller gets when CheckInputParameters returns false,
        // because the whole validation is skipped.
        var returnResult = ValidateAdapterGearedMotorResult.CreateWithEmptyValues();

        if (CheckInputParameters(input))
        {
            // The voltage candidates depend on the motor base type and on the converter data
            // provider from the input.
            IMotorOrDriveSystemVoltageInformation motorVoltageInformation =
                MotorVoltageDeterminator.GetRelevantMotorVoltageInformation(input.DataId.MotorBaseTypeId, input.AuxiliaryInterfaces.ConverterDataProvider, cancelToken);

            // A null object, a null list or an empty list all count as no product data.
            if (motorVoltageInformation == null || motorVoltageInformation.PossibleMotorVoltageData == null || motorVoltageInformation.PossibleMotorVoltageData.Count == 0)
            {
                SizerLogger?.Info("VS_ValidateAdapterGearedMotor-- No valid motor voltage data could be gathered");
                return ReturnWithProductNotInDBValidationError();
            }

            // All() is true for an empty sequence, so this test relies on the non-empty check
            // above; it fails only when no candidate has a converter series name.
            if (motorVoltageInformation.PossibleMotorVoltageData.All(x => string.IsNullOrEmpty(x.AssumedOrSelectedFreqConvSeriesInfo?.SeriesName)))
            {
                SizerLogger?.Info("VS_ValidateGearedMotor-- No freq conv data could be gathered for the assumed freq conv series id");
                return ReturnWithAssumedFreConvSeriousIdNotAvailableValidationError();
            }

            // Passes if at least one candidate has a DC link voltage that is not NaN.
            if (motorVoltageInformation.PossibleMotorVoltageData.All(x => double.IsNaN(x.DcLinkVoltage)))
            {
                SizerLogger?.Info("VS_ValidateGearedMotor-- No freq conv data could be gathered for the assumed freq conv series id");
                return ReturnWithDCLinkVoltageDataNotAvailableValidationError();
            }


            //  get motor - the motor is supposed to fit into the gearbox
            MotorProductData motorProductData = DbAdapterForMotor.GetMotorByConditions(input.DataId.MotorBaseTypeId,
                motorVoltageInformation,
                input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications,
                input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSolution,
                cancelToken);

            // The motor lookup combines the base type, the voltage candidates, the dimensioning
            // specifications and the motor solution, so a mismatch in any of them gives null here.
            if (motorProductData == null)
            {
                SizerLogger?.Info("VS_ValidateAdapterGearedMotor-- No valid motor product data could be found");
                return ReturnWithProductNotInDBValidationError();
            }

            // Operational data is required from here on, because rated torque, speed, frequency
            // and connection are read from it.
            if (motorProductData.IsOperationalDataAvailable is false)
            {
                SizerLogger?.Info("VS_ValidateAdapterGearedMotor-- No valid motor operational data could be found");
                return ReturnWithOperationalDataNotAvailable();
            }

            // get the selected frequency converter
            int? selectedFreqConverterSeriesId = input.AuxiliaryInterfaces.ConverterDataProvider.GetConverterSeriesIdForCombination();

            // Returns an empty list when the converter provider has no series for the combination.
            List<MotorFreqConvCombinationData> motorFreqConvCombinations = GetMotorFreqConvCombinations(motorProductData, selectedFreqConverterSeriesId);

            // The voltage used for dimensioning is chosen by the motor's own converter series ID
            // among the relevant converter series infos.
            MotorVoltageData voltageData2Use =
                motorVoltageInformation.GetVoltageDataForDimensioning(motorProductData.OperationalData.FreqConvSeriesId, input.AuxiliaryInterfaces.ConverterDataProvider.GetRelevantConverterSeriesInfos());

            // load current map, if needed
            List<Motor.DomainModel.CurrentMap.CurrentPointInCurrentMap> currentMap = null;
            // The current map is loaded only for motors whose current calculation method is
            // CurrentMap; otherwise it stays null when passed to MotorResultsCalculator.
            if (motorProductData.BasicData.CurrentCalculationMethod == CurrentCalculationMethod.CurrentMap)
            {
                currentMap = DbAdapterForMotor.GetCurrentMap4Motor(motorProductData.OrderNumberAndShortOptionsMerged.OrderNumber, motorProductData.OrderNumberAndShortOptionsMerged.ShortOptions,
                    motorProductData.OperationalData.Connection, (int)motorProductData.OperationalData.Frequency.Value,
                    voltageData2Use.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId);
            }

            // Cancellation is checked between database lookups, so a cancelled job stops before
            // the next query.
            cancelToken.ThrowIfCancellationRequested();

            // get the gearbox - the motor is supposed to fit into the gearbox
            GearBoxProductData gearboxData = DbAdapterForMotor.GetGearBoxByFullOrderNo(input.DataId.GearboxFullOrderNo, input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs.MountingPosition, input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.GearLubricantType);
            // The gearbox lookup uses the full order number, the mounting position and the
            // lubricant type, so all three must match a database entry.
            if (gearboxData == null)
            {
                SizerLogger?.Info("VS_ValidateAdapterGearedMotor-- No valid gearbox product data could be found");
                return ReturnWithProductNotInDBValidationError();
            }

            cancelToken.ThrowIfCancellationRequested();
            

            // These stay null when the input has no configuration results provider; the adapter
            // then stays null and the null-adapter check below ends validation.
            ConfigurationEngineServiceResult motorConfigurationResult = null;
            ConfigurationEngineServiceResult gearBoxConfigurationResult = null;
            MotorConfigurationConsequences consequences4GearBox = null;
            MotorConfigurationConsequences consequences4AdapteredGearBox = null;
            GearBoxAdapterProductData gearboxAdapterProductData = null;
            string motorPrimaryOrderNumber = null;
          
            if (input.ConfigurationResultsProvider != null)
            {
                (gearBoxConfigurationResult, motorConfigurationResult) = input.ConfigurationResultsProvider.GetConfigurationResults(cancelToken);
                // The same primary order number is passed on to the geared motor checks as
                // configuration data.
                motorPrimaryOrderNumber = input.ConfigurationResultsProvider.MotorPrimaryOrderNumber;

                // The gearbox configuration's consequences supply the selected adapter ID and
                // later feed the adapter calculation.
                consequences4GearBox =
                    ExtractMotorConfigurationConsequences.ExtractConsequences(gearBoxConfigurationResult.PrimaryConsequenceDictionary);

                // The dictionary is keyed by gearbox ID, and only this gearbox's ID is requested.
                var gearboxAdaptersToGearboxes = DbAdapterForMotor.GetGearboxAdaptersMatchingToGearboxIDs(new List<string>() { gearboxData.GeneralData.Id }, cancelToken);

                // A missing adapter ID is only logged here; the adapter lookup is then skipped, so
                // validation ends at the null-adapter check.
                if (string.IsNullOrEmpty (consequences4GearBox?.SelectedGearboxAdapterID))
                {
                    SizerLogger?.Info("VS_ValidateAdapterGearedMotor -- No adapter id set in config consequences!!");
                }

                // The ContainsKey guard keeps the indexer below from throwing when no adapters
                // match this gearbox.
                if (gearboxAdaptersToGearboxes.ContainsKey(gearboxData.GeneralData.Id))
                {
                    if (!string.IsNullOrEmpty(consequences4GearBox?.SelectedGearboxAdapterID))
                    {
                        // string.Equals without a comparer is ordinal and case sensitive, so "AB1"
                        // does not match "ab1" and the result stays null.
                        gearboxAdapterProductData = gearboxAdaptersToGearboxes[gearboxData.GeneralData.Id].FirstOrDefault(gba => string.Equals(gba.GeneralData.Id, consequences4GearBox.SelectedGearboxAdapterID));
                    }

                }

                // The motor configuration's consequences are used for brake selection and passed
                // on as configuration data to the geared motor checks.
                consequences4AdapteredGearBox =
                   ExtractMotorConfigurationConsequences.ExtractConsequences(motorConfigurationResult.PrimaryConsequenceDictionary);
            }

            // The adapter is picked only by the configuration's selected adapter ID; the adapter
            // order number appears only in the log text.
            if (gearboxAdapterProductData is null)
            {
                SizerLogger?.Info($"VS_ValidateAdapterGearedMotor -- No valid gearbox adapter combination found for gearbox id: {input.DataId.GearboxFullOrderNo} and adapter id: {input.DataId.AdapterFullOrderNo}");
                return ReturnWithProductNotInDBValidationError();
            }
            cancelToken.ThrowIfCancellationRequested();

            // The brake comes from the motor configuration consequences and may be null;
            // IsBrakeAvailable below decides whether null is acceptable.
            MechanicalBrakeProductData brake = MechanicalBrakesHelper.GetMechanicalBrakeRequiredByConfig(
                DbAdapterForMotor, consequences4AdapteredGearBox, input.LogAction);

            // thermal simulation switch
            var thermalMotor = DbAdapterForMotor.GetThermalParameter4Motor(motorProductData.DataId.MotorBaseTypeId.ProductId);
            // The thermal parameters are joined with the product data, so the thermal switch and
            // curve building see both.
            MotorProductDataWithThermalParameter motorProductDataWithThermal = new MotorProductDataWithThermalParameter(motorProductData, thermalMotor);
            // This flag changes how loads are derived and whether the motor is treated as a servo
            // with functional safety in the result.
            bool useThermalModelForGearedMotor = ThermalModelSwitch.UseThermalModel(motorProductDataWithThermal, gearboxData);
           
            // The loads are derived from the motor's rated torque and speed together with the
            // gearbox, the adapter and the thermal model choice.
            var allLoadsAtStage = input.LoadRelatedData.LoadDataProvider.GetMostAsymmetricLoadData(
                motorProductData.OperationalData.RatedTorque.Value,
                motorProductData.OperationalData.RatedSpeed.Value,
                gearboxData, gearboxAdapterProductData, useThermalModelForGearedMotor);

            //  check if this gearbox with adapter can work with this load
            var gearboxChecksResult = GearboxChecksFactory.GetGearboxCheck(input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs, input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings, input.LoadRelatedData.LoadDataProvider)
                .CheckGearbox(gearboxData, allLoadsAtStage,
                    gearBoxConfigurationResult.PrimaryConsequenceDictionary,
                    motorProductData.BasicData.CoolingMethod,
                    motorProductData.IsOperationalDataAvailable ? motorProductData.OperationalData.RatedPower : new SZDouble( 0),
                    motorProductData.BasicData.ShaftHeight,
                    new FilterApplicatorEmpty(),
                    new PortfolioSettingsChecks(),
                    GearboxDimSpecChecks,
                    new AdapterInfoForGearboxCheck(gearboxAdapterProductData.GeneralData.Type, gearboxAdapterProductData.GeneralData.ShortOptions),
                    useThermalModelForGearedMotor);

            // The gearbox check uses the gearbox configuration's consequences and the adapter type
            // and short options; the adapter calculation follows only after it.
            cancelToken.ThrowIfCancellationRequested();

            // The adapter is dimensioned against the loads the gearbox check computed at its
            // input, so this step must follow the gearbox check.
            var gearboxAdapterResultsCalculator = GearboxAdapterResultsCalculator.CalculateAdapterResults(new CalculateAdapterInput(
                gearboxAdapterProductData, gearboxChecksResult.LoadsOnGearboxInput, consequences4GearBox));

            // Bundles the adapter with its status, results and loads so the geared motor checks
            // receive them as one object.
            var adapterGearboxCalcResults =
                new GearboxAdapterWithResults(gearboxAdapterProductData,
                    gearboxAdapterResultsCalculator.DimensioningStatus,
                    gearboxAdapterResultsCalculator.DimensioningResults,
                    gearboxAdapterResultsCalculator.LoadsOnAdapterInput,
                    consequences4GearBox);


            // An empty BrakeId means no brake is wanted, which counts as available. A non-empty ID
            // needs a found brake. A null ID or null consequences give false. For example, BrakeId
            // "" gives true, "B1" with brake null gives false, and null gives false.
            bool IsBrakeAvailable(){
                if(consequences4AdapteredGearBox?.BrakeId == string.Empty)
                {
                    return true;
                }
                if(consequences4AdapteredGearBox?.BrakeId?.Length > 0)
                {
                    return brake != null;
                }
                return false;
            }

            bool isBrakeAvailable = IsBrakeAvailable();

            // Curves are built for the given supply system, ambient temperature and terminal
            // voltage of the chosen voltage data.
            var motorCurveData = MotorCurveDataHelper.GetMotorCurveData(MotorCurveDataProvider, motorProductDataWithThermal, gearboxData, 
                                        input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages.StandardSupplySystem,
                                        (double)input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions.CommonConditions.AmbientTemperature,
                                        voltageData2Use.MotorTerminalVoltage);
            
            // Missing curve data is reported as product-not-in-database, using the same log text
            // as the adapter failure.
            if (motorCurveData is null)
            {
                SizerLogger?.Info($"VS_ValidateAdapterGearedMotor -- No valid gearbox adapter combination found for gearbox id: {input.DataId.GearboxFullOrderNo} and adapter id: {input.DataId.AdapterFullOrderNo}");
                return ReturnWithProductNotInDBValidationError();
            }

            // not really an environmental adjustmnet, but this is the way...
            IDerater derater = DeraterFactoryHelper.GetDerater2Use(DeraterFactoryProvider, motorProductDataWithThermal,
                gearboxData, input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions);

            // Whether currents may be calculated is decided per motor series.
            bool currentCalculationAllowed = DbAdapterForMotorSeries.IsCurrentCalculationAllowed(motorProductData.BasicData.SeriesId);

            // Speed utilization and time curves use empty implementations, no load data provider
            // is given, and the current map is null unless it was loaded above.
            IMotorResultsCalculator motorResultsCalculator = new MotorResultsCalculator(
                new MotorEnvironmentalAdjustments(new CurveBuilderFactory(), derater, input.AuxiliaryInterfaces.AxisData), currentCalculationAllowed,
                new EmptySpeedUtilizationCalculator(), currentMap, null, new TimeCurveBuilderEmpty(),
                new MotorEncoderSafetyChecks(
                    DbAdapterForMotor,
                    input.ConfigurationResultsProvider?.MotorPrimaryOrderNumber,
                    input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.SafetySettings.SafetyActualValueSensing,
                    input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.SafetySettings.SafetyIntegrityLevel),
                loadDataProvider: null);
            // Only an explicit Yes for BrakeRequired turns on the emergency check passed to the
            // geared motor checks.
            bool useBrakeForGearedMotor =
                input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.BrakeRequired.GetValueOrDefault() == BrakeRequired.Yes;

            cancelToken.ThrowIfCancellationRequested();

            // Combines the dimensioning context, the product data with curves, the auxiliary
            // checkers and the configuration data into one geared motor check; its GearedMotorData
            // feeds every field of the result.
            var gearedMotorChecks = GearedMotorChecks.CalculateSingleAdapterGearedMotorData(
                new GearedMotorDimensioningContext(
                    input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings,
                    input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs,
                    input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications,
                    null, // no filter settings available at canopen used ValidateAdapterGearedMotor
                    voltageData2Use,
                    allLoadsAtStage,
                    motorFreqConvCombinations),
                new GearedMotorChecks.GearedMotorDataAndCurves(
                    gearboxChecksResult,
                    adapterGearboxCalcResults,
                    motorProductData, 
                    motorProductData.OperationalData.RatedTorque.Value,
                    null,
                    brake,
                    (motorCurveData, null, null)),             
                new GearedMotorChecks.AuxiliaryInterfaces(
                     new PortfolioSettingsChecks(),
                     MotorDimSpecChecks,
                     input.AuxiliaryInterfaces.CheckMotorConverterCombination, 
                     new FilterApplicatorEmpty(),
                     motorResultsCalculator,
                     input.AuxiliaryInterfaces.ConverterDataProvider,
                     input.AuxiliaryInterfaces.AxisData),
                 new GearedMotorChecks.ConfigurationData(
                    true,
                    consequences4AdapteredGearBox,
                    null,
                    motorPrimaryOrderNumber
                 ),
                 isBrakeAvailable,
                 isMechanicalSystemAvailable: input.LoadRelatedData.LoadDataProvider.IsMechanicalSystemAvailableForMechanicalBrake,
                 withEmergencyCheck: useBrakeForGearedMotor);

            //Determine status
            cancelToken.ThrowIfCancellationRequested();
            // All motor, gearbox and adapter statuses in the result come from this object.
            var data = gearedMotorChecks.GearedMotorData;

            MotorCurrentsForLoads motorCurrentListListForLoads =
                data.MotorCompleteDimensioningData.MotorCurrents;

            double workspeedAsOutputSpeedOfGearboxAdapter = Convert.ToDouble(gearboxAdapterResultsCalculator.LoadsOnAdapterInput?.GetMaxWorkSpeed());

            // The default operating point is based on the motor's operational data and on the
            // highest work speed at the adapter output.
            DefaultVPM defaultVPM = SimpleChecks.CalculateDefaultVPM(motorProductData.OperationalData,
                workspeedAsOutputSpeedOfGearboxAdapter, input.AuxiliaryInterfaces.ConverterDataProvider);

            // True only when the motor solution is treated as a servo and the thermal model is not
            // used.
            bool bVsIsServoWithPermissibleFuncSafety = input.PortfolioAndDimSpecSettings
               .MotorPortfolioSelectionSettings.MotorSolution.IsTreatedAsServo()
               && !useThermalModelForGearedMotor;

            // The result carries both configuration results unchanged, next to the statuses and
            // values calculated above.
            returnResult = new ValidateAdapterGearedMotorResult(
                    data.MotorCompleteDimensioningData.DimensioningStatus,
                    motorConfigurationResult,
                    gearBoxConfigurationResult,
                    data.GearBoxDimensioningStatus,
                    data.AdapterDimensioningStatus,
                    motorCurrentListListForLoads,
                    data.MotorCompleteDimensioningData.ProductData.OperationalData.StallCurrent,
                    data.MotorCompleteDimensioningData.RequiredOutputFrequency,
                    data.MotorCompleteDimensioningData.SumOfInternalInertia.Value,
                    data.OK_GearboxAndAdapterFitMotor,
                    data.OkServiceFactor,
                    data.MotorCompleteDimensioningData.ElectricalBrakingChecksResult,
                    data.MotorCompleteDimensioningData.MechanicalBrakeDimensioningData.MechanicalBrakeCheckStatus,
                    defaultVPM,
                    bVsIsServoWithPermissibleFuncSafety, data.GearBoxData);
            
        }
        // Reached with either the full result or, after a failed input check, the empty one; every
        // other failure returns earlier.
        return returnResult;
    }

    /// <summary>
    /// Returns the motor–converter system constraints for the motor's series and the selected
    /// converter series.
    /// </summary>
    private List<MotorFreqConvCombinationData> GetMotorFreqConvCombinations(MotorProductData motorProductData, int? selectedFcSeriesId)
    {
        // With no selected converter series or no motor, an empty list with capacity 0 is returned
        // instead of querying constraints.
        if (!selectedFcSeriesId.HasValue || motorProductData == null)
        {
            return new List<MotorFreqConvCombinationData>(0);
        }

        return DbAdapterForSysConstraints.GetSystemConstraintsForRotaryMotorFrequencyConverterCombination(
            motorProductData.BasicData.SeriesId, selectedFcSeriesId.Value);

    }

    /// <summary>
    /// Returns a result for the case where no voltage candidate has a converter series name.
    /// </summary>
    private static ValidateAdapterGearedMotorResult ReturnWithAssumedFreConvSeriousIdNotAvailableValidationError()
    {
        //things already known about dimensioning status
        MotorOrGearboxDimensioningStatusEnvironment statusEnvironment = new MotorOrGearboxDimensioningStatusEnvironment(ValidationResult.Ok, ValidationResult.Ok);
        // All partial statuses are Ok; the final three arguments are Error, Ok and Unknown.
        MotorDimensioningStatusMains statusMains = new MotorDimensioningStatusMains(ValidationResult.Ok, ValidationResult.Ok, ValidationResult.Ok);
        MotorDimensioningStatusConstraints statusConstraints = new MotorDimensioningStatusConstraints(ValidationResult.Ok);
        MotorDimensioningStatusLoadMotor statusLoadMotor = new MotorDimensioningStatusLoadMotor(ValidationResult.Ok);
        MotorDimensioningStatusPortfolioSettings statusPortfolio = new MotorDimensioningStatusPortfolioSettings(ValidationResult.Ok);
        MotorDimensioningStatusDimensioningSpecs statusDimSpecs = new MotorDimensioningStatusDimensioningSpecs(ValidationResult.Ok);
        var dimStatus = new MotorDimensioningStatus(statusEnvironment, statusMains, statusConstraints, statusLoadMotor, statusPortfolio, statusDimSpecs,
            ValidationResult.Error, ValidationResult.Ok, ValidationResult.Unknown);

        //create result
        return ValidateAdapterGearedMotorResult.CreateWithDimStatus(dimStatus);
    }

    /// <summary>
    /// Returns a result for the case where every voltage candidate's DC link voltage is NaN.
    /// </summary>
    private static ValidateAdapterGearedMotorResult ReturnWithDCLinkVoltageDataNotAvailableValidationError()
    {
        //things already known about dimensioning status
        MotorOrGearboxDimensioningStatusEnvironment statusEnvironment = new MotorOrGearboxDimensioningStatusEnvironment(ValidationResult.Ok, ValidationResult.Ok);
        // Unlike the converter series case, the third mains value is Unknown and the last final
        // argument is Error instead of Unknown.
        MotorDimensioningStatusMains statusMains = new MotorDimensioningStatusMains(ValidationResult.Ok, ValidationResult.Ok, ValidationResult.Unknown);
        MotorDimensioningStatusConstraints statusConstraints = new MotorDimensioningStatusConstraints(ValidationResult.Ok);
        MotorDimensioningStatusLoadMotor statusLoadMotor = new MotorDimensioningStatusLoadMotor(ValidationResult.Ok);
        MotorDimensioningStatusPortfolioSettings statusPortfolio = new MotorDimensioningStatusPortfolioSettings(ValidationResult.Ok);
        MotorDimensioningStatusDimensioningSpecs statusDimSpecs = new MotorDimensioningStatusDimensioningSpecs(ValidationResult.Ok);
        var dimStatus = new MotorDimensioningStatus(statusEnvironment, statusMains, statusConstraints, statusLoadMotor, statusPortfolio, statusDimSpecs,
            ValidationResult.Error, ValidationResult.Ok, ValidationResult.Error);

        //create result
        return ValidateAdapterGearedMotorResult.CreateWithDimStatus(dimStatus);
    }

    /// <summary>
    /// Used for every missing product or data lookup; the partial statuses use parameterless
    /// constructors, and the final three arguments are Unknown, Unknown and Ok.
    /// </summary>
    private static ValidateAdapterGearedMotorResult ReturnWithProductNotInDBValidationError()
    {
        //things already known about dimensioning status
        var dimStatus = new MotorDimensioningStatus(new MotorOrGearboxDimensioningStatusEnvironment(), new MotorDimensioningStatusMains(), new MotorDimensioningStatusConstraints(), new MotorDimensioningStatusLoadMotor(), new MotorDimensioningStatusPortfolioSettings(), new MotorDimensioningStatusDimensioningSpecs(),
            ValidationResult.Unknown, ValidationResult.Unknown, ValidationResult.Ok);

        //create result
        return ValidateAdapterGearedMotorResult.CreateWithDimStatus(dimStatus);
    }

    /// <summary>
    /// Same partial statuses as the converter series case, but the final three arguments are Error,
    /// Unknown and Ok.
    /// </summary>
    private static ValidateAdapterGearedMotorResult ReturnWithOperationalDataNotAvailable()
    {
        //things already known about dimensioning status
        MotorOrGearboxDimensioningStatusEnvironment statusEnvironment = new MotorOrGearboxDimensioningStatusEnvironment(ValidationResult.Ok, ValidationResult.Ok);
        MotorDimensioningStatusMains statusMains = new MotorDimensioningStatusMains(ValidationResult.Ok, ValidationResult.Ok, ValidationResult.Ok);
        MotorDimensioningStatusConstraints statusConstraints = new MotorDimensioningStatusConstraints(ValidationResult.Ok);
        MotorDimensioningStatusLoadMotor statusLoadMotor = new MotorDimensioningStatusLoadMotor(ValidationResult.Ok);
        MotorDimensioningStatusPortfolioSettings statusPortfolio = new MotorDimensioningStatusPortfolioSettings(ValidationResult.Ok);
        MotorDimensioningStatusDimensioningSpecs statusDimSpecs = new MotorDimensioningStatusDimensioningSpecs(ValidationResult.Ok);
        var dimStatus = new MotorDimensioningStatus(statusEnvironment, statusMains, statusConstraints, statusLoadMotor, statusPortfolio, statusDimSpecs,
            ValidationResult.Error, ValidationResult.Unknown, ValidationResult.Ok);

        //create result
        return ValidateAdapterGearedMotorResult.CreateWithDimStatus(dimStatus);
    }

    /// <summary>
    /// Checks the input parameters.
    /// </summary>
    /// <param name="input">The input.</param>
    /// <returns>True if ok, false if the motor base type order number is missing.</returns>
    /// <exception cref="ArgumentNullException">Ambient conditions, motor dimensioning specifications or geared specific dimensioning specifications are missing</exception>
    private static bool CheckInputParameters(ValidateAdapterGearedMotorInput input)
    {
        //cannot proceed if basetype ordernumber is not available
        if (input.DataId?.IsBaseTypeDataIdNullOrEmpty() ?? true)
        {
            // A null DataId also ends up here through the null-coalescing default of true.
            return false;
        }

        // The base type order number from DataId is compared with the configuration's motor
        // primary order number.
        CommonFunctions.ThrowOnBaseTypeAndArticleMismatch(input.DataId.GetBaseTypeOrderNumber(), input.ConfigurationResultsProvider.MotorPrimaryOrderNumber);

        //input check required for ambient conditions
        if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions is null)
        {
            // Missing ambient conditions throw instead of returning false, because the later
            // derating and curve steps read them.
            throw new ArgumentNullException("input");
        }
        //input check required for BrakeRequired and MountingPosition
        if (input.PortfolioAndDimSpecSettings?.MotorDimensioningSpecifications is null ||
            input.PortfolioAndDimSpecSettings?.GearedSpecificDimSpecs is null)
        {
            // The dimensioning specifications and geared specific specifications are both read
            // throughout Execute, so either one missing ends the job with an exception.
            throw new ArgumentNullException("input");
        }


        // True lets Execute run the full validation.
        return true;
    }
    #endregion
    #endregion Member methods
}
