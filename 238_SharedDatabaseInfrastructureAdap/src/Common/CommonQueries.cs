/*
 * Reads sizing data through Entity Framework: auxiliary current consumption rows and a power stack
 * row matched by order number and short options, plus series names mapped to their series ids for
 * motors and gearboxes. Each method takes its context or queryable from the caller and shares no
 * state with the others.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Database.Infrastructure.Compare;
using Shared.Database.Infrastructure.DbContext;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;
using Shared.Database.Infrastructure.Entities.Motor;
using Shared.Database.Infrastructure.Enums.Extensions;
using Siemens.Sizer.Significance;

namespace Shared.Database.Infrastructure.Adapters.Common
{
    internal static class CommonQueries
    {
        #region DataFetching

        public static List<AuxCurrentConsumption> GetAuxCurrentConsumptions(IQueryable<AuxCurrentConsumptionDb> queryable,
            string orderNumber,
            string shortOptions)
        {
            var result = new List<AuxCurrentConsumption>();
            // A null source gives an empty list, not null.
            if (queryable == null) return result;

            // filter at DB side (translatable)
            var queryResult = queryable.Where(x =>
                SizerDbFunctions.MatchOrderNumbersWithDot(orderNumber, x.OrderNumber) &&
                SizerDbFunctions.MatchShortOptionsExtended(shortOptions, x.ShortOptions, string.Empty));

            // Enumerating runs the query; each matching row becomes one AuxCurrentConsumption.
            foreach (var item in queryResult)
            {
                result.Add(new AuxCurrentConsumption(
                    item.Type.ToDbString(),
                    (SZDouble?)item.RatedCurrent,
                    (SZDouble)item.MaxCurrent));
            }

            return result;
        }

        public static List<SeriesInformation>? GetDistinctMotorSeriesInformation(SizerContext context)
        {
            // If the set is null the method returns null, not an empty list. AsEnumerable loads
            // the rows, so grouping runs in memory: rows (A,1), (A,2) and (B,3) give A with ids
            // [1,2] and B with [3].
            var query = context.DistinctMotorSeriesInfo?.AsNoTracking()?.AsEnumerable();
            return query
                ?.GroupBy(x => x.SeriesName, x => x.SeriesId,
                    (series, id) => new SeriesInformation(series, id.ToList()))
                .ToList();
        }

        public static List<SeriesInformation>? GetDistinctGearboxSeriesInformation(SizerContext context)
        {
            var query = context.DistinctGearboxSeriesInfo?.AsNoTracking()?.AsEnumerable();
            return query
                ?.GroupBy(x => x.SeriesName, x => x.SeriesId,
                    (series, id) => new SeriesInformation(series, id.ToList()))
                .ToList();
        }

        public static PowerStackDataDb? GetPowerStackData(this SizerDtbeContext context,
            string orderNumber, string shortOptions, int seriesId, MotorTechnology motorTechnology,
            double supplyVoltage)
        {
            if (string.IsNullOrEmpty(orderNumber)) return null;

            // A null series, motor technology or voltage bound acts as a wildcard. For example, a
            // supply voltage of 400 matches a row with minimum 380 and no maximum.
            var query = context.PowerStackData.AsNoTracking()
                .Where(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumber, x.OrderNumber) &&
                            SizerDbFunctions.MatchShortOptionsExtended(shortOptions, x.ShortOptions, string.Empty) &&
                            (x.SeriesId == seriesId || x.SeriesId == null) &&
                            ((int?)x.MotorTechnology == (int?)motorTechnology.ToDbEnum() ||
                             x.MotorTechnology == null) &&
                            (x.SupplyVoltageMin <= supplyVoltage || x.SupplyVoltageMin == null) &&
                            (x.SupplyVoltageMax >= supplyVoltage || x.SupplyVoltageMax == null));

            // The query has no ordering, so when several rows match, the database decides which
            // one comes first.
            return query.FirstOrDefault();
        }

        #endregion

    }
}
