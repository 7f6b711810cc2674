/*
 * Builds the details-and-options data printed for a drive system. It starts from the default data
 * of an empty configuration. If the axis has a motor that is selected and found in the database,
 * it requests that motor's configuration and appends its option order numbers. When that
 * configuration is valid and names a frequency converter, it requests the converter's
 * configuration and appends the converter's options too. The shared services, logger and axis come
 * from the DriveSystemDataInitializer base. Early exits before the first request return the
 * default data, while a configuration request that yields no configuration returns null.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.UI.Backend;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Printing.DataCollector.DriveSystemData;

/// <summary>
/// Collects configuration data and details and options.
/// </summary>
public class DriveSystemConfigurationData : DriveSystemDataInitializer, IConfigurationData
{
    /// <summary>
    /// One service serves both requests in CollectDetailsAndOptions, first for the motor and then
    /// for the converter.
    /// </summary>
    private IServiceBase<GetConfigurationInput, GetConfigurationResult> GetConfiguration { get; }

    /// <summary>
    /// Initializes a new instance of <see cref="DriveSystemConfigurationData"/>.
    /// </summary>
    /// <param name="detailsService">The get drive system details service.</param>
    /// <param name="brakingResistorFactory">The braking resistor factory.</param>
    /// <param name="converterDataProviderForDriveSystemFactory">The converter data provider for drive system.</param>
    /// <param name="configResultsProviderFactory">The configuration results provider factory.</param>
    /// <param name="loadDataProviderFactory">The load data provider factory.</param>
    /// <param name="axisDataForMotorFactory">The axis data for motor factory.</param>
    /// <param name="formatHelper">The format helper.</param>
    /// <param name="logger">The logger.</param>
    /// <param name="axis">The axis.</param>
    /// <param name="getConfiguration">The get configuration service.</param>
    /// <param name="configInputBuilderFactory">The configuration input builder factory.</param>
    public DriveSystemConfigurationData(IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult> detailsService, IDriveSystemBrakingResistorFactory brakingResistorFactory, IConverterDataProviderForDriveSystemFactory converterDataProviderForDriveSystemFactory, IConfigurationResultsProviderFactory configResultsProviderFactory, ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory, IAxisDataForMotorFactory axisDataForMotorFactory, IFormatHelper formatHelper, ISizerLogging logger, IReadOnlyAxis axis, IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration, IConfigInputBuilderFactory configInputBuilderFactory)
        : base(detailsService, brakingResistorFactory, converterDataProviderForDriveSystemFactory, configResultsProviderFactory, loadDataProviderFactory, axisDataForMotorFactory, formatHelper, logger, axis, configInputBuilderFactory)
    {
        // Every other dependency goes to the base class; only this service is kept here.
        GetConfiguration = getConfiguration;
    }

    /// <summary>
    /// Fills and returns the <see cref="DetailsAndOptionsData"/> data part of this collector.
    /// </summary>
    /// <returns>The <see cref="DetailsAndOptionsData"/> object of this collector.</returns>
    public DetailsAndOptionsData CollectDetailsAndOptions()
    {
        // Every early exit before the first configuration request returns this default object
        // unchanged.
        DetailsAndOptionsData detailsAndOptionsData = new EmptyConfigurationData(FormatHelper).CollectDetailsAndOptions();

        // A null Axis gives a null motor here, so the method returns the default data.
        IReadOnlyMotor motorToConfigureWith = Axis?.GetMotor();

        if (motorToConfigureWith == null)
            return detailsAndOptionsData;

        // Only a motor or drive system that is selected and available in the database can be
        // configured.
        bool canConfigureMotor = motorToConfigureWith.IsMotorOrDriveSystemSelectedAndAvailableInDatabase();

        if (!canConfigureMotor)
            return detailsAndOptionsData;

        // A single factory is built with the current culture from FormatHelper and used for both
        // the motor input and the converter input.
        GetDriveSystemConfigurationInputFactory driveSystemConfigurationInputFactory = new(Axis, motorToConfigureWith, ConfigInputBuilderFactory, FormatHelper.GetCurrentCulture());

        GetConfigurationInput inputData = driveSystemConfigurationInputFactory.GetDriveSystemMotorInputData();

        if (inputData == null)
            return detailsAndOptionsData;

        // A null GetConfiguration also gives a null result, which leads to the warning and a null
        // return below.
        GetConfigurationResult result = GetConfiguration?.RequestSync(inputData);
        if (result?.Configuration == null)
        {
            Logger?.Warning("Could not parse details and options. Configuration's result is NULL");
            // Callers get null here, not the default data, so they must handle a null return.
            return null;
        }

        // Motor options are appended first, and any converter options follow them in OptionWMlfbs.
        List<Option> optionMlfbs = ConfigurationHelper.GetOptionMlfbsFromOptionCollection(result.Configuration, FormatHelper);
        detailsAndOptionsData.OptionWMlfbs.AddRange(optionMlfbs);

        // A missing ResultStatus, or any state other than Valid, skips the converter request and
        // returns the motor options alone.
        if (result.Configuration.ResultStatus?.State == ResultState.Valid)
        {
            string converterMlfb = string.Empty;
            // The FrequencyConverter entry must be a string. Any other value becomes null through
            // "as" and is skipped by the IsNullOrEmpty check.
            if (result.Configuration.ConfigConsequence.PrimaryConsequenceDictionary.TryGetValue(ConfigurationConsequenceList.FrequencyConverter, out object o))
                converterMlfb = o as string;
            if (!string.IsNullOrEmpty(converterMlfb))
            {
                GetConfigurationInput converterConfigurationInput = driveSystemConfigurationInputFactory.GetDriveSystemConverterInputData(converterMlfb);

                // Returning null here drops the motor options already added to
                // detailsAndOptionsData.
                if (converterConfigurationInput == null)
                    return null;

                GetConfigurationResult converterConfigurationResult = GetConfiguration?.RequestSync(converterConfigurationInput);

                if (converterConfigurationResult?.Configuration == null)
                {
                    Logger?.Warning("Could not parse details and options. Configuration's result is NULL");
                    return null;
                }

                List<Option> converterOptionMlfbs = ConfigurationHelper.GetOptionMlfbsFromOptionCollection(converterConfigurationResult.Configuration, FormatHelper);
                detailsAndOptionsData.OptionWMlfbs.AddRange(converterOptionMlfbs);
            }
        }

        return detailsAndOptionsData;
    }
}
