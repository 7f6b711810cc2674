/*
 * Base class for providers that turn the current converter configuration into a permissible cable
 * length for a fixed line voltage. GetPermissibleCableLengthInternal builds a ConfigInput from the
 * builder and asks the configurator for a status. It extracts the configuration consequences from
 * that status and maps their filter and output codes to enums. It then hands everything to the
 * derived class's GetPermissibleCableLength and wraps the integer result in an SZDouble.
 */
namespace Shared.Converter.DomainServices.Common.PermissibleLengthProvider;

using System.Collections.Generic;
using System.Threading;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainServices.Common.ConfigurationConsequences;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Significance;

public abstract class PermissibleCableLengthProvider : EqualityComparerBase<PermissibleCableLengthProvider>
{
    protected IConfigurator Configurator { get; }

    protected IConfigInputBuilder ConfigInputBuilder { get; }

    protected int LineVoltage { get; }

    protected PermissibleCableLengthProvider(IConfigurator configurator, IConfigInputBuilder configInput, int lineVoltage)
    {
        this.Configurator = configurator;
        this.ConfigInputBuilder = configInput;
        this.LineVoltage = lineVoltage;
    }

    /// <summary>
    /// Derived classes return null when no length applies; GetPermissibleCableLengthInternal passes
    /// that null on as a null SZDouble.
    /// </summary>
    protected abstract int? GetPermissibleCableLength(OrderNumberOperations orderNumberOperations, int lineVoltage, InternalFilterTypes internalFilter, ExternalFilterTypes externalFilter, IList<OutputOptions> outputOptions, bool isShielded);

    protected SZDouble? GetPermissibleCableLengthInternal(bool isShielded)
    {
        Precondition.IsNotNull(this.Configurator);
        // A null builder or a null input gives a null result before the configurator is queried.
        ConfigInput data = this.ConfigInputBuilder?.CreateConfigInput();
        if (data == null)
        {
            return default(SZDouble?);
        }

        // May be null when the configurator returns no status; the lines below then fall back to
        // defaults.
        var converterConfigurationConsequences = this.ConverterConfigurationConsequences(data);
        var orderNumberOperations = new OrderNumberOperations(data.OrderNumbers?.PrimaryOrderNumber);
        // With no consequences, both filter codes fall back to 0 and are cast to whatever enum
        // member has value 0.
        var internalFilter = (InternalFilterTypes)(converterConfigurationConsequences?.InternalFilterType ?? 0);
        var externalFilter = (ExternalFilterTypes)(converterConfigurationConsequences?.ExternalFilterType ?? 0);
        // The list always holds the output reactor or filter option first; VPM is appended only
        // when SelectedVpm is true, so null consequences add nothing.
        var outputOptions = new List<OutputOptions>
        {
            (OutputOptions)(converterConfigurationConsequences?.OutputReactorOrFilterType ?? 0),
        };

        if (converterConfigurationConsequences?.SelectedVpm == true)
        {
            outputOptions.Add(OutputOptions.VPM);
        }

        int? output = this.GetPermissibleCableLength(orderNumberOperations, this.LineVoltage, internalFilter, externalFilter, outputOptions, isShielded);
        if (!output.HasValue)
        {
            return default(SZDouble?);
        }

        return new SZDouble(output.Value);
    }

    private ConverterConfigurationConsequences ConverterConfigurationConsequences(ConfigInput input)
    {
        // CancellationToken.None means this status query cannot be cancelled from here; null parts
        // of the input are passed through unchanged.
        IConfigurationStatus status = this.Configurator.GetStatus(input?.OrderNumbers, input?.ConfigContext, input?.CultureInfo, CancellationToken.None);

        if (status == null)
        {
            return null;
        }

        ConverterConfigurationConsequences extractConverter = ExtractConverterConfigurationConsequences.ExtractDimensioningData(status?.ConfigurationConsequence);

        return extractConverter;
    }
}
