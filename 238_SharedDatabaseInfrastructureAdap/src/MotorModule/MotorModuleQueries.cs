using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Shared.Converter.DomainModel.Common;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;
using Shared.Database.Infrastructure.Adapters.Common;

namespace Shared.Database.Infrastructure.Adapters.MotorModule;

/// <summary>
/// Provides methods for querying motor module data based on specified portfolio selection settings.
/// </summary>
public static class MotorModuleQueries
{
    /// <summary>
    /// Applies basic portfolio selection settings to filter motor modules based on series.
    /// </summary>
    /// <param name="query">The base query to apply the filters to.</param>
    /// <param name="portfolioSelelectionSettings">The settings containing series IDs for filtering.</param>
    /// <returns>A query filtered by the specified series.</returns>
    public static IQueryable<MotorModuleDb> QueryPortfolioSelectionSettingsBasic(
        this IQueryable<MotorModuleDb> query,
       BasePortfolioSelectionSettings portfolioSelelectionSettings)
    {
        // A null settings object or a null Series list gives an empty result, not an unfiltered
        // one, so callers never see every series by default.
        return QuerySeriesId(portfolioSelelectionSettings: portfolioSelelectionSettings, query: query);
    }

    /// <summary>
    /// Filters the query by the series ID provided in the portfolio selection settings.
    /// </summary>
    /// <param name="query">The base query to apply the filter to.</param>
    /// <param name="portfolioSelelectionSettings">The settings containing series IDs for filtering.</param>
    /// <returns>A query filtered by the specified series, or an empty query if no series are provided.</returns>
    private static IQueryable<MotorModuleDb> QuerySeriesId(IQueryable<MotorModuleDb> query, BasePortfolioSelectionSettings portfolioSelelectionSettings)
    {
        // Determine if the portfolio selection settings contain valid series ID filters.
        return portfolioSelelectionSettings == null ||
               portfolioSelelectionSettings.Series == null
               ? Enumerable.Empty<MotorModuleDb>().AsQueryable()
               : query.Where(x => portfolioSelelectionSettings.Series.Contains(x.SeriesId));
    }

    /// <summary>
    /// Applies mode filtering to the query based on the specified control unit generation.
    /// Only returns modules that either have no ModeDb value (null) or match the specified control unit generation.
    /// </summary>
    /// <param name="query">The base query to apply the filters to.</param>
    /// <param name="controlUnitGeneration">The control unit generation used to filter the motor modules.</param>
    /// <returns>An IQueryable that includes only modules matching the control unit generation.</returns>
    public static IQueryable<MotorModuleDb> QueryMode(
        this IQueryable<MotorModuleDb> query,
        ControlUnitGeneration controlUnitGeneration)
    {
        // AsEnumerable ends server-side translation: every row of the incoming query is read into
        // memory here, and the Where below runs in C#. The returned AsQueryable wraps that
        // in-memory sequence, so later filters also run client-side.
        IEnumerable<MotorModuleDb> filteredQuery = query.AsEnumerable();

        if (controlUnitGeneration == ControlUnitGeneration.None)
        {
            // With no generation chosen, modules without a mode and G120 modules are both kept;
            // every other mode is dropped.
            filteredQuery = filteredQuery.Where(x => !x.Mode.HasValue || x.Mode == Database.Infrastructure.Enums.ModeDb.Gen2);
        }
        else
        {
            Database.Infrastructure.Enums.ModeDb? modeDbEnum = controlUnitGeneration.ToModeDbValue();
            // Modules with a null mode match every generation. If ToModeDbValue returns null, only
            // modules without a mode remain, because the comparison also runs in memory.
            filteredQuery = filteredQuery.Where(x => x.Mode == null || x.Mode == modeDbEnum);
        }
        return filteredQuery.AsQueryable();
    }

    /// <summary>
    /// Applies filtering criteria to the query based on the specified product filter settings.
    /// Filters products by series, rated power, rated current, and load type.
    /// </summary>
    /// <param name="query">The base query to apply the filters to.</param>
    /// <param name="productFilterSettings">The settings containing filter criteria for selection and range filters.</param>
    /// <returns>An IQueryable that includes only products matching the specified filter criteria.</returns>
    public static IQueryable<MotorModuleDb> QueryProductFilterSettings(this IQueryable<MotorModuleDb> query, ProductFilterSettings productFilterSettings)
    {
        // Apply single string filter
        List<string>? selectedSeries = productFilterSettings?.
            SelectionFilter?.
            FirstOrDefault(x => x.CriteriaId == "ID_ProductSeries")?.
            SelectedValues;

        if (selectedSeries != null)
        {
            // Only a missing criterion skips this filter. A criterion with an empty SelectedValues
            // list matches no module.
            query = query.Where(x => selectedSeries.Contains(x.SeriesName));
        }

        // Apply range filter on Power
        RangeFilterCriteria? ratedPowerCriterion = productFilterSettings?.
            RangeFilter?.
            FirstOrDefault(x => x.CriteriaId == "ID_Power");

        if (ratedPowerCriterion != null)
        {
            // MinValue is tested both against null and for HasValue, while the current checks
            // below only use HasValue. Each bound is applied on its own, so a criterion with only
            // a minimum leaves the upper end open.
            if (ratedPowerCriterion.MinValue != null && ratedPowerCriterion.MinValue.HasValue)
            {
                // Both bounds are inclusive. For example, Min 5.5 and Max 7.5 keep modules rated
                // at exactly 5.5 and 7.5.
                query = query.Where(x => x.RatedPower >= ratedPowerCriterion.MinValue.Value.Value);
            }

            if (ratedPowerCriterion.MaxValue != null && ratedPowerCriterion.MaxValue.HasValue)
            {
                query = query.Where(x => x.RatedPower <= ratedPowerCriterion.MaxValue.Value.Value);
            }
        }

        // Apply range filter on Current
        RangeFilterCriteria? ratedCurrentCriterion = productFilterSettings?.
            RangeFilter?.
            FirstOrDefault(x => x.CriteriaId == "ID_RatedCurrent");

        if (ratedCurrentCriterion != null)
        {
            if (ratedCurrentCriterion.MinValue.HasValue)
            {
                query = query.Where(x => x.RatedCurrent >= ratedCurrentCriterion.MinValue.Value.Value);
            }

            if (ratedCurrentCriterion.MaxValue.HasValue)
            {
                query = query.Where(x => x.RatedCurrent <= ratedCurrentCriterion.MaxValue.Value.Value);
            }
        }

        // Apply LoadType filter
        SelectionFilterCriteria? loadTypeCriterion = productFilterSettings?.
            SelectionFilter?.
            FirstOrDefault(x => x.CriteriaId == "ID_LoadType");

        // Only the first selected value is read, so a second selected load type has no effect. A
        // first value that matches none of the three IDs leaves the query unfiltered by load type.
        if (loadTypeCriterion != null)
        {
            // This filter queries the LoadType based on the selected values
            if (loadTypeCriterion.SelectedValues?.FirstOrDefault() == "ID_LoadType_C")
            {
                query = query.Where(x => x.LoadType.Equals(Shared.Database.Infrastructure.Enums.LoadTypeDb.C_Type));
            }
            if (loadTypeCriterion.SelectedValues?.FirstOrDefault() == "ID_LoadType_D")
            {
                query = query.Where(x => x.LoadType.Equals(Shared.Database.Infrastructure.Enums.LoadTypeDb.D_Type));
            }
            if (loadTypeCriterion.SelectedValues?.FirstOrDefault() == "ID_LoadType_Normal")
            {
                // The "Normal" selection maps to LoadTypeDb.Normal, so it keeps only modules with no
                // load type set.
                query = query.Where(x => x.LoadType.Equals(Shared.Database.Infrastructure.Enums.LoadTypeDb.Normal));
            }
        }

        // Exclude MotVar modules
        query = query.Where(x => x.TypeOfConstruction != Shared.Database.Infrastructure.Enums.TypeOfConstructionDb.Unknown);

        // The MotVar exclusion runs even when productFilterSettings is null, so those
        // constructions are never returned from this method.
        return query;
    }
}
