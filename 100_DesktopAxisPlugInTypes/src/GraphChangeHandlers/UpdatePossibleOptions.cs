/*
 * Marks a frequency converter series option as checked on an axis after a converter product
 * migration that involves series selection. It finds the first series option listing the new
 * series id and, if that option is unchecked, sets it. It then writes the whole series option list
 * back to the axis group as a JSON string.
 */
using System;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Newtonsoft.Json;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Axis.PlugIn.Types.GraphChangeHandlers;

public sealed class UpdatePossibleOptions(
    IReadOnlyProject project) :
    IGraphChangeHandler<FreqConvProductMigrated>
{
    private readonly IReadOnlyProject _project = project;

    #region IGraphChangeHandler Members

    /// <inheritdoc />
    public void Handle(FreqConvProductMigrated graphChange)
    {
        ArgumentNullException.ThrowIfNull(graphChange);
        if (!graphChange.WithSeriesSelection)
        {
            return;
        }

        var axis = _project.GetAxis(graphChange.AxisId);
        if (axis == null)
        {
            return;
        }

        var portfolioSelectionData = axis.GetPortfolioSelectionData();
        var option = portfolioSelectionData.FrequencyConverterSeries
            .FirstOrDefault(s => s.SeriesIds.Contains(graphChange.NewSeriesId));
        // Nothing is written when no option lists the new series or the option is already checked,
        // which avoids a redundant store.
        if (option == null || option.IsChecked)
        {
            return;
        }

        option.IsChecked = true;
        var axisG = graphChange.Graph.GetGroup(axis.Id);
        // The full list is serialized with BaseListSerializer for PossibleOptionBase and stored
        // under "FrequencyConverterOptions", replacing the previous string.
        var frequencyConverterOptionsJson = JsonConvert.SerializeObject(
            portfolioSelectionData.FrequencyConverterSeries,
            new BaseListSerializer<PossibleOptionBase>());
        SerializationHelperCommons.StoreString(
            axisG,
            "FrequencyConverterOptions",
            frequencyConverterOptionsJson);
    }

    #endregion
}
