/*
 * Produces configuration-engine results for a motor and its converter as a pair, and separately
 * the motor's configuration consequences. GetConfigurationResults first builds the motor input and
 * queries the configurator. It then requires the motor's operational data to state an inverter
 * mounting. Only when the motor status is Ok does it build the converter input, pick the converter
 * order numbers from the mounting and the motor status, set the series ID in the converter
 * context, and query again. Clones share the configurator but clone both builders, and equality
 * and the hash look only at the builders.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;

public class DriveSystemConfigResultsProvider : EqualityComparerBase<DriveSystemConfigResultsProvider>, IDriveSystemConfigurationResultsProvider, IMotorConfigConsequenceProvider
{
    public DriveSystemConfigResultsProvider(IConfigurator configurator, IConfigInputBuilder configInputBuilderForMotor, IConfigInputBuilder configInputBuilderForConverter)
    {
        Configurator = configurator;
        ConfigInputBuilderForMotor = configInputBuilderForMotor;
        ConfigInputBuilderForConverter = configInputBuilderForConverter;
    }

    public IConfigurator Configurator { get; }
    public IConfigInputBuilder ConfigInputBuilderForMotor { get; }
    public IConfigInputBuilder ConfigInputBuilderForConverter { get; }

    /// <summary>
    /// Returns (motor, converter) results and checks cancellation after each configurator call. For
    /// example, when the motor status is not Ok, the converter is never queried and its status
    /// stays null when it is passed to CreateFrom.
    /// </summary>
    public (ConfigurationEngineServiceResult, ConfigurationEngineServiceResult) GetConfigurationResults(MotorProductData motorProductData, System.Threading.CancellationToken cancelToken)
    {
        ConfigInput? configInput4Motor = ConfigInputBuilderForMotor?.CreateConfigInput();
        IConfigurationStatus? configurationStatus4Motor = Configurator.GetStatus(configInput4Motor?.OrderNumbers, configInput4Motor?.ConfigContext, configInput4Motor?.CultureInfo, cancelToken);
        cancelToken.ThrowIfCancellationRequested();

        IConfigurationStatus? configurationStatus4Converter = null;
        // This check runs after the motor query but before its state is read. A missing
        // operational data object or a missing mounting therefore throws ArgumentNullException
        // even when the motor status is not Ok.
        if (!IsValueForConverterMountingAvailable(motorProductData))
        {
            throw new ArgumentNullException(nameof(motorProductData), "No inverter mounting available from operational data");
        }

        if (IsConfigurationResultStateOk(configurationStatus4Motor))
        {
            ConfigInput? configInput4Converter = ConfigInputBuilderForConverter?.CreateConfigInput();
            // The check above guarantees InverterMounting has a value here. The converter order
            // numbers come from the mounting, the converter input's own order numbers and the
            // motor status together.
            IOrderNumbers? converterOrderNumbers = CommonDriveSystemFunctions.GetInverterOrderNumbersToUse(motorProductData.OperationalData.InverterMounting!.Value, configInput4Converter?.OrderNumbers, configurationStatus4Motor);

            if (IsConverterConfigContextAvailable(configInput4Converter))
            {
                // Sets the SeriesID entry in the converter context dictionary to the motor's
                // series ID, replacing any entry under that key. This is skipped when the input,
                // the context or the dictionary is missing.
                configInput4Converter!.ConfigContext!.ContextDictionary[ConfigContextList.SeriesID] = motorProductData.OperationalData.FreqConvSeriesId!;
            }
            configurationStatus4Converter = Configurator.GetStatus(converterOrderNumbers, configInput4Converter?.ConfigContext, configInput4Converter?.CultureInfo, cancelToken);
            cancelToken.ThrowIfCancellationRequested();
        }

        return (ConfigurationEngineServiceResult.CreateFrom(configurationStatus4Motor), ConfigurationEngineServiceResult.CreateFrom(configurationStatus4Converter!));
    }

    /// <summary>
    /// Yields an empty string when there is no motor builder or when the builder returns null.
    /// </summary>
    public string MotorPrimaryOrderNumber => ConfigInputBuilderForMotor?.GetPrimaryOrderNumber() ?? string.Empty;

    /// <summary>
    /// Passes the configurator on by reference and clones only the builders. This Clone and the
    /// explicit interface Clone below build the same kind of copy.
    /// </summary>
    public IDriveSystemConfigurationResultsProvider Clone()
    {
        return new DriveSystemConfigResultsProvider(Configurator, ConfigInputBuilderForMotor?.Clone(), ConfigInputBuilderForConverter?.Clone());
    }

    /// <summary>
    /// Serves callers that hold the object as IMotorConfigConsequenceProvider.
    /// </summary>
    IMotorConfigConsequenceProvider ICloneable<IMotorConfigConsequenceProvider>.Clone()
    {
        return new DriveSystemConfigResultsProvider(Configurator, ConfigInputBuilderForMotor?.Clone(), ConfigInputBuilderForConverter?.Clone());
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        if (obj is not DriveSystemConfigResultsProvider other) return false;

        // The configurator is not compared, so two providers with equal builders are equal even
        // when their configurators differ.
        if (!EqualityComparer<IConfigInputBuilder>.Default.Equals(ConfigInputBuilderForMotor, other.ConfigInputBuilderForMotor)) return false;
        if (!EqualityComparer<IConfigInputBuilder>.Default.Equals(ConfigInputBuilderForConverter, other.ConfigInputBuilderForConverter)) return false;

        return true;
    }

    public override int GetHashCode()
    {
        // Hashes only the two builders, matching Equals.
        return HashCode.Combine(ConfigInputBuilderForMotor, ConfigInputBuilderForConverter);
    }

    /// <summary>
    /// Returns an empty dictionary when no motor input can be built. Otherwise it queries the
    /// configurator once for the motor and returns the primary consequence dictionary of that
    /// status. It never queries the converter and does not call ThrowIfCancellationRequested
    /// afterwards.
    /// </summary>
    public IDictionary<string, object> GetConfigurationConsequences(System.Threading.CancellationToken cancelToken)
    {
        ConfigInput? configInput4Motor = ConfigInputBuilderForMotor?.CreateConfigInput();
        if (configInput4Motor is not null)
        {
            IConfigurationStatus? configurationStatus4Motor = Configurator.GetStatus(configInput4Motor?.OrderNumbers, configInput4Motor?.ConfigContext, configInput4Motor?.CultureInfo, cancelToken);
            return configurationStatus4Motor.ConfigurationConsequence.PrimaryConsequenceDictionary;
        }
        return new Dictionary<string, object>();
    }

    /// <summary>
    /// A null status counts as not Ok, which makes GetConfigurationResults skip the converter
    /// query.
    /// </summary>
    private static bool IsConfigurationResultStateOk(IConfigurationStatus? configurationStatus4Motor)
    {
        if (configurationStatus4Motor == null) return false;
        return configurationStatus4Motor.ResultStatus.State == ResultState.Ok;
    }

    /// <summary>
    /// True only when both the operational data and its InverterMounting are present.
    /// </summary>
    private static bool IsValueForConverterMountingAvailable(MotorProductData motorProductData)
    {
        MotorOperationalData operationalData = motorProductData.OperationalData;
        return operationalData != null && operationalData.InverterMounting != null;
    }

    /// <summary>
    /// True only when the input, its ConfigContext and the context's dictionary all exist, so the
    /// SeriesID write has somewhere to go.
    /// </summary>
    private static bool IsConverterConfigContextAvailable(ConfigInput? converterInput) => converterInput?.ConfigContext?.ContextDictionary is not null;
}
