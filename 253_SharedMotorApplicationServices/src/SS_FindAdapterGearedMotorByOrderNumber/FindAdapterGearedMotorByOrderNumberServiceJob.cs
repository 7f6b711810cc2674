/*
 * Resolves a motor order number and a gearbox order number into one matching motor, gearbox and
 * adapter, configures both products and returns a result describing the combination. Execute
 * checks the input, loads candidate products from the database adapter, drops gearboxes without
 * adapters, works out voltage data, and lets two search helpers pick one motor and one
 * gearbox/adapter pair. It then asks the configurator for a gearbox configuration and then a motor
 * configuration. If neither reports an error, those are used; otherwise both are rebuilt with
 * StartConfiguration. On either path the adapter named by the gearbox configuration must fit the
 * motor's order number, or an empty result is returned.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Commons.Helpers;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.MotorVoltage;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;

namespace Shared.Motor.ApplicationServices.SS_FindAdapterGearedMotorByOrderNumber;

public class FindAdapterGearedMotorByOrderNumberServiceJob : ServiceJobExBase<FindAdapterGearedMotorByOrderNumberInput, FindAdapterGearedMotorByOrderNumberResult>
{
    /// <summary>
    /// Supplies motor, gearbox and adapter product data; it is also handed to the static
    /// GetSelectedAdapterProductAndFittingInfo, which has no access to instance fields.
    /// </summary>
    private readonly IDBAdapterForMotors _dbAdapterForMotor;
    /// <summary>
    /// Used in two modes: GetConfiguration for the first attempt and StartConfiguration for the
    /// fallback path in Execute.
    /// </summary>
    private readonly IConfigurator _configurator;
    private readonly IMotorVoltageDeterminator _motorVoltageDeterminator;

    /// <summary>
    /// Both dimension-spec checkers are only passed through to the motor and gearbox search
    /// helpers.
    /// </summary>
    private IMotorDimSpecChecks MotorDimSpecChecks { get; }
    private IGearboxDimSpecChecks GearboxDimSpecChecks { get; }

    public FindAdapterGearedMotorByOrderNumberServiceJob(IServiceInfrastructure serviceInfrastructure, IDBAdapterForMotors dbAdapterForMotor, IConfigurator configurator, IMotorDimSpecChecks motorDimSpecChecks, IGearboxDimSpecChecks gearboxDimSpecChecks, IMotorVoltageDeterminator motorVoltageDeterminator) : base(serviceInfrastructure)
    {
        _dbAdapterForMotor = dbAdapterForMotor;
        _configurator = configurator;
        MotorDimSpecChecks = motorDimSpecChecks;
        GearboxDimSpecChecks = gearboxDimSpecChecks;
        _motorVoltageDeterminator = motorVoltageDeterminator;
    }

    /// <summary>
    /// There are three kinds of result. Invalid input gives CreateEmptyAndInvalidInput. Any failed
    /// lookup, configuration error or non-fitting adapter gives CreateEmptyAndValidInput. A full
    /// result is built from either the GetConfiguration pair or the StartConfiguration pair.
    /// </summary>
    public override FindAdapterGearedMotorByOrderNumberResult Execute(FindAdapterGearedMotorByOrderNumberInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        // Only this check returns the invalid-input variant, so callers can tell malformed order
        // numbers apart from valid numbers that match no product.
        if (!CheckInputParameters(input))
        {
            return FindAdapterGearedMotorByOrderNumberResult.CreateEmptyAndInvalidInput();
        }

        var motorProductOptions = _dbAdapterForMotor.GetMotorsWithMatchingOrderNumber(input.OrderNumberInputs.Motor, input.PortfolioSettings, cancelToken);

        // Gearbox candidates are also filtered by the mounting position and by the lubricant type,
        // which is read from the motor dimension specs rather than the geared ones.
        var gearboxProductOptions = _dbAdapterForMotor.GetGearBoxesWithMatchingOrderNumber4AdapterGeared(input.OrderNumberInputs.Gearbox, input.PortfolioSettings, input.DimSpecs.GearedSpecificDimSpecs.MountingPosition, input.DimSpecs.MotorDimSpecs.GearLubricantType, cancelToken);
        
        cancelToken.ThrowIfCancellationRequested();

        // If either candidate list is empty, no combination is possible, so the adapter query and
        // the voltage work are skipped.
        if (motorProductOptions.Count <= 0 || gearboxProductOptions.Count <= 0)
        {
            return FindAdapterGearedMotorByOrderNumberResult.CreateEmptyAndValidInput();
        }

        // Distinct ensures each gearbox id is sent to the adapter query once, even if several
        // options share an id.
        var gearboxIds = gearboxProductOptions.Select(gb => gb.GeneralData.Id).Distinct().ToList();

        var adapters2Gearboxes = _dbAdapterForMotor.GetGearboxAdaptersMatchingToGearboxIDs(gearboxIds, cancelToken);

        // Removes gearboxes with no dictionary entry or an empty adapter list, so the gearbox
        // helper only sees gearboxes that can take an adapter.
        gearboxProductOptions.RemoveAll(gb => !adapters2Gearboxes.ContainsKey(gb.GeneralData.Id) || !adapters2Gearboxes[gb.GeneralData.Id].Any());

        // One series id per motor option, duplicates included; the voltage determinator receives
        // the list as it is.
        var seriesIds = motorProductOptions.Select(entry => entry.BasicData.SeriesId).ToList();
        // The null-conditional ToList turns a null result into null, and the following check
        // treats null the same as an empty list.
        IReadOnlyList<MotorVoltageData>? currentMotorVoltages = _motorVoltageDeterminator.CalculateAllRelevantMotorVoltageDataSets(seriesIds, input.ConverterDataProvider)?.ToList();

        if (currentMotorVoltages == null || !currentMotorVoltages.Any())
        {
            //Case supply voltage is set to 'high' or 'variable' -> current motor voltages are empty
            //get all relevant freq converter and fall back to max voltage compatibilities
            currentMotorVoltages = _motorVoltageDeterminator.CalculateMotorVoltageDataSetFromSupplyVoltage(seriesIds, input.ConverterDataProvider);
        }

        // Returns null when no option fits the short options, dimension specs and voltages; that
        // case is handled after the gearbox search.
        var motorProduct2Use = MotorOrderNumberSearchHelper.FindMotorProduct2Use(
                                                                               motorProductOptions,
                                                                               input.OrderNumberInputs.MotorShortOptions,
                                                                               input.DimSpecs.MotorDimSpecs,
                                                                               currentMotorVoltages, MotorDimSpecChecks       ,
                                                                               input.AxisDataForMotors);

        // The motor order number is passed as null when no motor was found, and the gearbox helper
        // still runs before the combined null check below.
        var (gearboxProduct2Use, adapterProduct2Use) = GearBoxMlfbSearchHelper.FindGearBoxAndAdapter2Use(
                                                                                    gearboxProductOptions,
                                                                                    input.OrderNumberInputs.GearboxShortOptions,
                                                                                    adapters2Gearboxes,
                                                                                    motorProduct2Use?.OrderNumberAndShortOptionsMerged.OrderNumber,
                                                                                    input.DimSpecs,
                                                                                    GearboxDimSpecChecks);

        // All three parts are needed; a motor without a gearbox, or a gearbox without an adapter,
        // gives an empty but valid result.
        if (motorProduct2Use == null || gearboxProduct2Use == null || adapterProduct2Use == null)
        {
            return FindAdapterGearedMotorByOrderNumberResult.CreateEmptyAndValidInput();
        }

        // Can be null when no voltage set matches the chosen motor's series; CreateMotorInfo then
        // stores -1 as the converter series id.
        var currentMotorVoltages4Motor = currentMotorVoltages.FirstOrDefault(v => v.MotorSeriesId == motorProduct2Use.BasicData.SeriesId);

        // Order numbers with their short options appended are built for the adapter and the
        // gearbox and placed in MotorProductDataId, so both config input builders get an id for
        // the whole motor/gearbox/adapter combination.
        var adapterOrderNumberWithShortOptionsAsString = new OrderNumberOperations(adapterProduct2Use.GeneralData.OrderNumber, OrderNumberOperations.SplitShortOptions(adapterProduct2Use.GeneralData.ShortOptions)).GetOrderNumberWithShortOptionsAsString();
        var gearboxOrderNumberWithShortOptionsAsString = new OrderNumberOperations(gearboxProduct2Use.GeneralData.OrderNumber, OrderNumberOperations.SplitShortOptions(gearboxProduct2Use.GeneralData.ShortOptions)).GetOrderNumberWithShortOptionsAsString();

        var motorProductDataId = new MotorProductDataId(motorProduct2Use.DataId.MotorBaseTypeId, motorProduct2Use.DataId.MotorConnection, gearboxOrderNumberWithShortOptionsAsString, adapterOrderNumberWithShortOptionsAsString);

        // The gearbox must be configured first: the motor call reads IsDriveTrain from the gearbox
        // configuration and returns null when the gearbox configuration is null.
        var gearboxConfiguration = CallGetConfiguration4Gearbox(input, motorProductDataId, gearboxProduct2Use, cancelToken);
        var motorConfiguration = CallGetConfiguration4Motor(input, motorProductDataId, motorProduct2Use, gearboxConfiguration, cancelToken);

        cancelToken.ThrowIfCancellationRequested();

        // The adapter finally reported comes from the gearbox configuration's
        // SelectedGearboxAdapterID consequence, not from adapterProduct2Use found by the search
        // helper.
        GearBoxAdapterProductData? selectedAdapterProduct = null;
        var gearboxShortDescription = string.Empty;

        var motorManufacturerInfo = input.AxisDataForMotors.GetMotorSeriesManufacturerInfo(motorProduct2Use.BasicData.SeriesId);
        // The gearbox SeriesId is cast to int for the manufacturer lookup, while the motor
        // SeriesId is used as it is.
        var gearboxManufacturerInfo = input.AxisDataForMotors.GetGearboxSeriesManufacturerInfo((int)gearboxProduct2Use.GeneralData.SeriesId);

        // A null configuration does not count as an error here (null?.State is null, not Error).
        // If the gearbox configuration is null, the adapter lookup below returns false and the
        // result is empty.
        if (gearboxConfiguration?.ResultStatus.State != ResultState.Error && motorConfiguration?.ResultStatus.State != ResultState.Error)
        {
            (selectedAdapterProduct, var adapterFitsToMotor) = GetSelectedAdapterProductAndFittingInfo(gearboxProduct2Use.GeneralData.Id, motorProduct2Use.OrderNumberAndShortOptionsMerged.OrderNumber, gearboxConfiguration, _dbAdapterForMotor, cancelToken);

            // An adapter that the configuration selected but that cannot be merged with the motor
            // order number ends the search without trying the StartConfiguration path.
            if (!adapterFitsToMotor)
            {
                return FindAdapterGearedMotorByOrderNumberResult.CreateEmptyAndValidInput();
            }

            // The gearbox short description is taken from the configuration's consequences, not
            // from the product data.
            gearboxShortDescription = CommonConfigurationConsequenceFunctions.GetStringLimit(gearboxConfiguration?.ConfigConsequence, ConfigurationConsequenceList.GearboxShortDescription);

            // The final flag is false on this GetConfiguration path and true on the
            // StartConfiguration path below.
            return new FindAdapterGearedMotorByOrderNumberResult(CreateMotorInfo(motorProduct2Use, gearboxProduct2Use, selectedAdapterProduct, currentMotorVoltages4Motor, motorManufacturerInfo, gearboxManufacturerInfo),
                                                                 CreateGearboxAndAdapterInfo(gearboxProduct2Use, selectedAdapterProduct, gearboxShortDescription),
                                                                 motorConfiguration,
                                                                 gearboxConfiguration,
                                                                 true,
                                                                 false);
        }

        //consider dependencies between gearbox and motor
        var gearboxConfiguration4StartConfiguration = CallStartConfiguration4Gearbox(input, motorProductDataId, gearboxProduct2Use, cancelToken);
        // Gearbox first again, because the motor start configuration takes IsDriveTrain from the
        // gearbox start configuration.
        var motorConfiguration4StartConfiguration = CallStartConfiguration4Motor(input, motorProductDataId, motorProduct2Use, gearboxConfiguration4StartConfiguration, cancelToken);

        cancelToken.ThrowIfCancellationRequested();

        // Unlike the branch above, this path only runs after an error, and it stops as soon as
        // either start configuration also reports an error. Null configurations pass this check.
        if ((gearboxConfiguration4StartConfiguration != null && gearboxConfiguration4StartConfiguration.ResultStatus.State == ResultState.Error) ||
            (motorConfiguration4StartConfiguration != null && motorConfiguration4StartConfiguration.ResultStatus.State == ResultState.Error))
        {
            return FindAdapterGearedMotorByOrderNumberResult.CreateEmptyAndValidInput();
        }

        (selectedAdapterProduct, var adapt4startConf2MotorFits) = GetSelectedAdapterProductAndFittingInfo(gearboxProduct2Use.GeneralData.Id, motorProduct2Use.OrderNumberAndShortOptionsMerged.OrderNumber, gearboxConfiguration4StartConfiguration, _dbAdapterForMotor, cancelToken);

        // Same fit rule as on the first path, applied to the adapter chosen by the start
        // configuration of the gearbox.
        if (!adapt4startConf2MotorFits)
        {
            return FindAdapterGearedMotorByOrderNumberResult.CreateEmptyAndValidInput();
        }

        cancelToken.ThrowIfCancellationRequested();

        // The description now comes from the start configuration, replacing the empty default set
        // before the first branch.
        gearboxShortDescription = CommonConfigurationConsequenceFunctions.GetStringLimit(gearboxConfiguration4StartConfiguration?.ConfigConsequence, ConfigurationConsequenceList.GearboxShortDescription);

        return new FindAdapterGearedMotorByOrderNumberResult(CreateMotorInfo(motorProduct2Use, gearboxProduct2Use, selectedAdapterProduct, currentMotorVoltages4Motor, motorManufacturerInfo, gearboxManufacturerInfo),
                                                             CreateGearboxAndAdapterInfo(gearboxProduct2Use, selectedAdapterProduct, gearboxShortDescription),
                                                             motorConfiguration4StartConfiguration,
                                                             gearboxConfiguration4StartConfiguration,
                                                             true,
                                                             true);
    }

    /// <summary>
    /// Builds a motor start configuration from the product's own order number and short options
    /// only, ignoring the short options the user typed. Returns null on any null argument or when
    /// the builder yields no config input.
    /// </summary>
    private IConfiguration? CallStartConfiguration4Motor(FindAdapterGearedMotorByOrderNumberInput input, MotorProductDataId motorProductDataId, MotorProductData motorProduct, IConfiguration? alternativeConfigGearbox, CancellationToken cancelToken)
    {
        if (input == null)
        {
            return null;
        }

        if (motorProductDataId == null)
        {
            return null;
        }

        if (motorProduct == null)
        {
            return null;
        }

        var configInputMotor = input.ConfigInputBuilder4Motor.CreateConfigInputForProduct(motorProductDataId);

        if (configInputMotor == null)
        {
            return null;
        }

        // The gearbox configuration may be null here; its IsDriveTrain consequence is still read
        // and written into the motor context.
        var isDriveTrain = CommonConfigurationConsequenceFunctions.GetBoolLimit(alternativeConfigGearbox?.ConfigConsequence, ConfigurationConsequenceList.IsDriveTrain);

        // Changes the config input's context before it reaches the configurator, so the motor
        // configuration sees the gearbox's drive-train state.
        UpdateIsDriveTrainValue(configInputMotor, isDriveTrain);

        var orderNumberOperations = new OrderNumberOperations(motorProduct.OrderNumberAndShortOptionsMerged.OrderNumber, OrderNumberOperations.SplitShortOptions(motorProduct.OrderNumberAndShortOptionsMerged.ShortOptions));
        // The same combined string is passed as the first and third argument, with null as the
        // second.
        var orderNumbersMotor = new OrderNumbers(orderNumberOperations.GetOrderNumberWithShortOptionsAsString(), null, orderNumberOperations.GetOrderNumberWithShortOptionsAsString());

        var config = _configurator.StartConfiguration(orderNumbersMotor, configInputMotor.ConfigContext, input.CultureInfo, cancelToken);

        return config;
    }

    /// <summary>
    /// Gearbox counterpart of the method above. It builds the order numbers from product data only
    /// and passes them to StartConfiguration with the gearbox config context.
    /// </summary>
    private IConfiguration? CallStartConfiguration4Gearbox(FindAdapterGearedMotorByOrderNumberInput input, MotorProductDataId motorProductDataId, GearBoxProductData gearBoxProduct, CancellationToken cancelToken)
    {
        if (input == null)
        {
            return null;
        }

        if (motorProductDataId == null)
        {
            return null;
        }

        if (gearBoxProduct == null)
        {
            return null;
        }   

        var orderNumberOperations = new OrderNumberOperations(gearBoxProduct.GeneralData.OrderNumber, OrderNumberOperations.SplitShortOptions(gearBoxProduct.GeneralData.ShortOptions));
        var orderNumbersGearbox = new OrderNumbers(orderNumberOperations.GetOrderNumberWithShortOptionsAsString(), null, orderNumberOperations.GetOrderNumberWithShortOptionsAsString());
        
        // The gearbox config input is created from the same MotorProductDataId as the motor one,
        // which carries the gearbox and adapter order numbers.
        var configInputGearbox = input.ConfigInputBuilder4Gearbox.CreateConfigInputForProduct(motorProductDataId);

        var config = _configurator.StartConfiguration(orderNumbersGearbox, configInputGearbox.ConfigContext, input.CultureInfo, cancelToken);

        return config;
    }

    /// <summary>
    /// Gets a motor configuration from order numbers that merge the user's input with the product's
    /// order number, short options and extension texts. Needs a non-null gearbox configuration for
    /// the IsDriveTrain value, and retries once with MotorBrakeRequired negated when only the motor
    /// fails.
    /// </summary>
    private IConfiguration? CallGetConfiguration4Motor(FindAdapterGearedMotorByOrderNumberInput input, MotorProductDataId motorProductDataId, MotorProductData motorProduct, IConfiguration? gearboxConfiguration, CancellationToken cancelToken)
    {
        if (input == null)
        {
            return null;
        }

        if (motorProductDataId == null)
        {
            return null;
        }

        if (motorProduct == null)
        {
            return null;
        }

        if (gearboxConfiguration == null)
        {
            return null;
        }

        var orderNumbersMotorUpdated = OrderNumberHelper.GetOrderNumbersFromInputAndProductData(input.OrderNumberInputs.Motor, input.OrderNumberInputs.MotorShortOptions, motorProduct.OrderNumberAndShortOptionsMerged.OrderNumber, OrderNumberOperations.SplitShortOptions(motorProduct.OrderNumberAndShortOptionsMerged.ShortOptions), motorProduct.OrderNumberAndShortOptionsMerged.ExtensionTexts);

        // Checks for cancellation after the order-number merge and before the config input is
        // built and the configurator is called.
        cancelToken.ThrowIfCancellationRequested();

        var configInputMotor = input.ConfigInputBuilder4Motor.CreateConfigInputForProduct(motorProductDataId);

        if (configInputMotor == null)
        {
            return null;
        }

        var isDriveTrain = CommonConfigurationConsequenceFunctions.GetBoolLimit(gearboxConfiguration.ConfigConsequence, ConfigurationConsequenceList.IsDriveTrain);

        UpdateIsDriveTrainValue(configInputMotor, isDriveTrain);

        var config = _configurator.GetConfiguration(orderNumbersMotorUpdated, configInputMotor.ConfigContext, input.CultureInfo, cancelToken);

        // The retry runs only when the motor configuration fails, the gearbox one does not, and
        // the context already holds MotorBrakeRequired as a bool. A missing key or a non-bool
        // value skips it.
        if (config.ResultStatus.State == ResultState.Error && gearboxConfiguration.ResultStatus.State != ResultState.Error
                                                          && configInputMotor.ConfigContext?.ContextDictionary?.ContainsKey(ConfigContextList.MotorBrakeRequired) == true
                                                          && configInputMotor.ConfigContext.ContextDictionary[ConfigContextList.MotorBrakeRequired] is bool motorBrakeRequired)
        {
            // Retry with the opposite value of MotorBrakeRequired
            var configContextWithNegatedMotorBrakeRequired = configInputMotor.ConfigContext.Clone();
            // For example, a stored true becomes false in the clone, so the configurator is asked
            // for the variant with the opposite brake requirement.
            configContextWithNegatedMotorBrakeRequired.ContextDictionary[ConfigContextList.MotorBrakeRequired] = !motorBrakeRequired;
            // The retry result replaces config even if it is also an error, and there is no
            // further attempt.
            config = _configurator.GetConfiguration(orderNumbersMotorUpdated, configContextWithNegatedMotorBrakeRequired, input.CultureInfo, cancelToken);
        }

        return config;
    }

    /// <summary>
    /// Gets the gearbox configuration from order numbers merged from the user input and product
    /// data; unlike the motor, no extension texts are passed (string.Empty).
    /// </summary>
    private IConfiguration? CallGetConfiguration4Gearbox(FindAdapterGearedMotorByOrderNumberInput input, MotorProductDataId motorProductDataId, GearBoxProductData gearboxProduct, CancellationToken cancelToken)
    {
        if (input == null)
        {
            return null;
        }

        if (motorProductDataId == null)
        {
            return null;
        }

        if (gearboxProduct == null)
        {
            return null;
        }

        var orderNumbersGearboxUpdated = OrderNumberHelper.GetOrderNumbersFromInputAndProductData(input.OrderNumberInputs.Gearbox, input.OrderNumberInputs.GearboxShortOptions, gearboxProduct.GeneralData.OrderNumber, OrderNumberOperations.SplitShortOptions(gearboxProduct.GeneralData.ShortOptions), string.Empty);

        var configInputGearbox = input.ConfigInputBuilder4Gearbox.CreateConfigInputForProduct(motorProductDataId);

        return _configurator.GetConfiguration(orderNumbersGearboxUpdated, configInputGearbox.ConfigContext, input.CultureInfo, cancelToken);
    }

    /// <summary>
    /// Returns the adapter selected by the gearbox configuration and whether it fits the motor. The
    /// flag is true only when the adapter is found and at least one of its matching entries can be
    /// merged with the motor order number. Any empty id, empty order number or null configuration
    /// gives (null, false).
    /// </summary>
    internal static (GearBoxAdapterProductData?, bool) GetSelectedAdapterProductAndFittingInfo(string gearboxId, string motorOrderNumber, IConfiguration? gearboxConfiguration, IDBAdapterForMotors dbAdapterForMotors, CancellationToken cancelToken)
    {
        GearBoxAdapterProductData? gearBoxAdapterProduct = null;

        if (string.IsNullOrEmpty(gearboxId))
        {
            return (null, false);
        }

        if (string.IsNullOrEmpty(motorOrderNumber))
        {
            return (null, false);
        }

        if (gearboxConfiguration == null)
        {
            return (null, false);
        }

        var selectedAdapterId = CommonConfigurationConsequenceFunctions.GetStringLimit(gearboxConfiguration?.ConfigConsequence, ConfigurationConsequenceList.SelectedGearboxAdapterID);

        // Without a SelectedGearboxAdapterID consequence there is nothing to look up, so the
        // result is not fitting.
        if (string.IsNullOrEmpty(selectedAdapterId))
        {
            return (null, false);
        }

        // Queries the database again for this single gearbox id, rather than reusing the adapter
        // dictionary loaded in Execute.
        var gearboxId2AdaptersDict = dbAdapterForMotors.GetGearboxAdaptersMatchingToGearboxIDs([gearboxId], cancelToken);

        if (gearboxId2AdaptersDict.ContainsKey(gearboxId))
        {
            // string.Equals is an ordinal, case-sensitive comparison, so the configured id must
            // match the adapter id exactly.
            gearBoxAdapterProduct = gearboxId2AdaptersDict[gearboxId].FirstOrDefault(adapter => string.Equals(adapter.GeneralData.Id, selectedAdapterId));
        }

        // A missing adapter or null MatchingData gives false through the null-coalescing operator,
        // as does an empty list, because Any finds nothing.
        return (gearBoxAdapterProduct, gearBoxAdapterProduct?.MatchingData?.Any(adapterMatchingData => OrderNumberOperations.IsMergeable(motorOrderNumber, adapterMatchingData.MatchArtnumMotor)) ?? false);
    }

    /// <summary>
    /// Overwrites IsDriveTrain if the key exists and adds it otherwise. If the input, its context
    /// or its dictionary is null, nothing is written.
    /// </summary>
    private static void UpdateIsDriveTrainValue(ConfigInput configInputMotor, bool isDriveTrain)
    {
        if (configInputMotor?.ConfigContext?.ContextDictionary?.ContainsKey(ConfigContextList.IsDriveTrain) == true)
        {
            configInputMotor.ConfigContext.ContextDictionary[ConfigContextList.IsDriveTrain] = isDriveTrain;
        }
        else
        {
            configInputMotor?.ConfigContext?.ContextDictionary?.Add(ConfigContextList.IsDriveTrain, isDriveTrain);
        }
    }

    /// <summary>
    /// NotNullWhen(true) lets Execute use input without null checks once this returns true. A null
    /// input or null OrderNumberInputs makes IsNullOrEmpty true, and the method returns false
    /// before anything is dereferenced.
    /// </summary>
    private static bool CheckInputParameters([NotNullWhen(true)] FindAdapterGearedMotorByOrderNumberInput? input)
    {
        // Both the motor and the gearbox order numbers must be non-empty and pass base-type
        // validation. The short options are not checked here.
        return !(string.IsNullOrEmpty(input?.OrderNumberInputs?.Motor)
                 || !OrderNumberOperations.IsBaseTypeOrderNumberValid(input.OrderNumberInputs.Motor)
                 || string.IsNullOrEmpty(input.OrderNumberInputs.Gearbox)
                 || !OrderNumberOperations.IsBaseTypeOrderNumberValid(input.OrderNumberInputs.Gearbox)
                );
    }

    /// <summary>
    /// Rebuilds the same MotorProductDataId as Execute, using the adapter passed in (the one
    /// selected by the configuration), and packs the motor's product data into a MotorInfo.
    /// </summary>
    private static MotorInfo CreateMotorInfo(MotorProductData motorProductData,
                                             GearBoxProductData gearboxProductData,
                                             GearBoxAdapterProductData adapterProductData,
                                             MotorVoltageData? voltageData,
                                             ManufacturerInfo motorManufacturerInfo,
                                             ManufacturerInfo gearboxManufacturerInfo)
    {
        var motorOrderNumberOperations = new OrderNumberOperations(motorProductData.OrderNumberAndShortOptionsMerged.OrderNumber, OrderNumberOperations.SplitShortOptions(motorProductData.OrderNumberAndShortOptionsMerged.ShortOptions));
        var adapterOrderNumber = new OrderNumberOperations(adapterProductData.GeneralData.OrderNumber, OrderNumberOperations.SplitShortOptions(adapterProductData.GeneralData.ShortOptions)).GetOrderNumberWithShortOptionsAsString();
        var gearboxOrderNumber = new OrderNumberOperations(gearboxProductData.GeneralData.OrderNumber, OrderNumberOperations.SplitShortOptions(gearboxProductData.GeneralData.ShortOptions)).GetOrderNumberWithShortOptionsAsString();
        var motorProductDataId = new MotorProductDataId(motorProductData.DataId.MotorBaseTypeId, motorProductData.DataId.MotorConnection, gearboxOrderNumber, adapterOrderNumber);

        // The base-type information gets the motor order number with its short options, null as
        // the fourth argument, and both manufacturer infos.
        return new MotorInfo(
            new MotorBasetypeInformation(motorProductDataId, motorOrderNumberOperations.GetOrderNumberWithShortOptionsAsString(), motorProductData.BasicData.SeriesName, null, motorManufacturerInfo, gearboxManufacturerInfo),
            motorProductData.BasicData.Type,
            motorProductData.BasicData.MotorTechnology,
            motorProductData.BasicData.SeriesName,
            motorProductData.BasicData.InternalMotorType,
            motorProductData.OperationalData.RatedPower,
            motorProductData.BasicData.NumberOfPoles,
            motorProductData.BasicData.CoolingMethod,
            motorProductData.BasicData.DeviceVersion,
            motorProductData.OperationalData.StallTorque,
            motorProductData.OperationalData.RatedSpeed,
            motorProductData.BasicData.ShaftHeight,
            voltageData?.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId ?? -1);
    }

    /// <summary>
    /// Combines gearbox type, ids, ratio and series description with the adapter's type and the
    /// short description read from the configuration.
    /// </summary>
    private static GearboxAndAdapterInfo CreateGearboxAndAdapterInfo(GearBoxProductData gearboxProductData, GearBoxAdapterProductData adapterProductData, string gearboxShortDescription)
    {
        return new GearboxAndAdapterInfo(
            gearboxProductData.GeneralData.Type,
            gearboxProductData.GeneralData.TypeId,
            gearboxProductData.GeneralData.TypeShort,
            gearboxProductData.MechanicalData.Ratio,
            adapterProductData.GeneralData.Type,
            gearboxProductData.GeneralData.SeriesDescription,
            gearboxShortDescription);
    }
}
