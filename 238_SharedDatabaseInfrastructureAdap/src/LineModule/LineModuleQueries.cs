/*
 * Narrows a LineModuleDb query with product filter settings: series names from the
 * "ID_ProductSeries" selection, inclusive rated power bounds from "ID_RatedPower", then
 * TypeOfConstruction 4 kept alone or left out. The two-argument overload passes false, so it drops
 * type 4 rows.
 */
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;

namespace Shared.Database.Infrastructure.Adapters.LineModule;

public static class LineModuleQueries
{
    public static IQueryable<LineModuleDb> QueryProductFilterSettings(
        IQueryable<LineModuleDb> query,
        ProductFilterSettings? productFilterSettings)
    {
        return QueryProductFilterSettings(query, productFilterSettings, false);
    }

    public static IQueryable<LineModuleDb> QueryProductFilterSettings(
        IQueryable<LineModuleDb> query,
        ProductFilterSettings? productFilterSettings, bool isForCombi)
    {
       //Add a variable to avoid dependencies
        var productSeries = productFilterSettings?.SelectionFilter?
            .FirstOrDefault(x => x.CriteriaId == "ID_ProductSeries")?.SelectedValues;

        // With no series criterion the series is not filtered, but an empty SelectedValues list
        // matches no rows.
        if (productSeries is not null)
        {
            query = query.Where(x => productSeries.Contains(x.SeriesName));
        }
        RangeFilterCriteria? ratedPowerCriterion = productFilterSettings?.RangeFilter?
            .FirstOrDefault(x => x.CriteriaId == "ID_RatedPower");

        if (ratedPowerCriterion is not null)
        {
            // Each bound is optional; MinValue 5 and MaxValue 10 keep RatedPower from 5 through
            // 10.
            if (ratedPowerCriterion.MinValue.HasValue)
            {
                query = query.Where(x => x.RatedPower >= (double)ratedPowerCriterion.MinValue.Value);
            }

            if (ratedPowerCriterion.MaxValue.HasValue)
            {
                query = query.Where(x => x.RatedPower <= (double)ratedPowerCriterion.MaxValue.Value);
            }
        }

        // This runs even when the settings are null.
        query = isForCombi ? query.Where(x => (int)x.TypeOfConstruction == 4) : query.Where(x => (int)x.TypeOfConstruction != 4);
        return query;
    }
}
