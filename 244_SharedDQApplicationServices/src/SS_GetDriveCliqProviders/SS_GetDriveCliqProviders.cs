/*
 * Builds the list of DriveCliq providers for a request. A single-axis entry becomes one provider
 * keyed by FreqConvId only when its frequency converter configuration reports a selected control
 * unit. Every multi-axis entry becomes one provider keyed by CuId, with the DQ hub allowed.
 * JobFunction checks the input and then drains the two lazy generators into one list, with
 * single-axis results first. The configurator answers the control-unit question, and the portfolio
 * database answers whether a DQ hub is allowed for a series.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqProviders.Input;
using Shared.DQ.DomainModel;
using Siemens.Sizer.ConfigurationEngineInterface;
using System.Diagnostics.CodeAnalysis;

namespace Shared.DQ.ApplicationServices.SS_GetDriveCliqProviders;

public sealed class SS_GetDriveCliqProviders(
    IServiceInfrastructure serviceInfrastructure,
    IConfigurator? configurator,
    IDBAdapterForPortfolioSelection dbAdapterForPortfolioSelection,
    IFeatureToggleState featureToggleState)
    : ServiceBase<GetDriveCliqProvidersInput, GetDriveCliqProvidersResult>(serviceInfrastructure, taskPriority: TaskPriority.High, maxRequestCacheSize: MaxRequestTableSize),
        ISS_GetDriveCliqProviders
{
    private const int MaxRequestTableSize = 15;

    private readonly IConfigurator? _configurator = configurator;
    private readonly IDBAdapterForPortfolioSelection _dbAdapterForPortfolioSelection = dbAdapterForPortfolioSelection;
    private readonly IFeatureToggleState _featureToggleState = featureToggleState;

    /// <summary>
    ///     Executes the service logic to get a list of DriveCliq providers.
    /// </summary>
    protected override GetDriveCliqProvidersResult JobFunction(
        GetDriveCliqProvidersInput input,
        CancelableProgress<int> progress,
        CancellationToken cancelToken)
    {
        // A null input, or a collection set to null through init, returns an empty result instead
        // of throwing.
        if (!CheckInput(input))
        {
            return new GetDriveCliqProvidersResult();
        }

        var providers = new List<DQProviderInfo>();

        // Both generators are lazy, so every configurator and database call, and any
        // OperationCanceledException, happens inside these AddRange calls. The single-axis
        // providers always come before the multi-axis ones in the list.
        providers.AddRange(GetSingleAxisProviders(input.SingleAxisInputs, cancelToken));
        providers.AddRange(GetMultiAxisProviders(input.MultiAxisInputs, cancelToken));

        return new GetDriveCliqProvidersResult { Providers = providers };
    }

    /// <summary>
    ///     Provides information about devices under the specified drive axis.
    /// </summary>
    private IEnumerable<DQProviderInfo> GetSingleAxisProviders(
        IEnumerable<SingleAxisInput> singleAxisInputs,
        CancellationToken cancelToken)
    {
        foreach (SingleAxisInput singleAxisInput in singleAxisInputs)
        {
            // Entries without a selected control unit are skipped. For example, three axes where
            // one lacks a config builder yield two providers. If no configurator was injected,
            // every single-axis entry is skipped.
            if (!HasSelectedControlUnit(singleAxisInput, cancelToken))
            {
                continue;
            }

            cancelToken.ThrowIfCancellationRequested();

            // A missing series id gives false without a database call; otherwise the database
            // decides for that series.
            bool isDQHubAllowed = singleAxisInput.FreqConvSeriesId is { } seriesId
                                  && _dbAdapterForPortfolioSelection.IsDQHubAllowedForSeriesId(seriesId);

            yield return new DQProviderInfo
            {
                DeviceId = singleAxisInput.FreqConvId,
                ProjectRepresentationPath = singleAxisInput.AxisProjectPath,
                IsDQHubAllowed = isDQHubAllowed,
            };
        }
    }

    private static IEnumerable<DQProviderInfo> GetMultiAxisProviders(
        IEnumerable<MultiAxisInput> multiAxisInputs,
        CancellationToken cancelToken)
    {
        foreach (MultiAxisInput multiAxisInput in multiAxisInputs)
        {
            // This loop makes no configurator or database check: each multi-axis entry maps to a
            // provider with the hub allowed, and only cancellation stops the loop.
            cancelToken.ThrowIfCancellationRequested();

            yield return new DQProviderInfo
            {
                DeviceId = multiAxisInput.CuId,
                ProjectRepresentationPath = multiAxisInput.CuProjectRepresentationPath,
                IsDQHubAllowed = true,
            };
        }
    }

    private bool HasSelectedControlUnit(SingleAxisInput input, CancellationToken cancelToken)
    {
        // A missing builder, or a builder that returns null config input, counts as no selected
        // control unit.
        ConfigInput? configInput = input.FreqConvConfigInputBuilder?.CreateConfigInput();

        if (configInput is null)
        {
            return false;
        }

        // The null-conditional chain yields null when no configurator is injected. A null or empty
        // Selected_CU limit string means no control unit is chosen.
        string? status = _configurator
            ?.GetStatus(configInput.OrderNumbers, configInput.ConfigContext, configInput.CultureInfo, cancelToken)
            .ConfigurationConsequence
            .GetStringLimit(ConfigurationConsequenceList.Selected_CU);

        return !string.IsNullOrEmpty(status);
    }

    /// <summary>
    /// NotNullWhen(true) tells the compiler that input is non-null after a true result, so
    /// JobFunction can read its collections without warnings.
    /// </summary>
    private static bool CheckInput([NotNullWhen(true)] GetDriveCliqProvidersInput? input)
    {
        return input is not null
               && input.SingleAxisInputs is not null
               && input.MultiAxisInputs is not null;
    }
}
