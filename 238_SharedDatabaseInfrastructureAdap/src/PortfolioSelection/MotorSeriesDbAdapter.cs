/*
 * Reads per-series calculation settings and a Siemens flag from the motor series table for
 * portfolio selection. Each method opens its own context from the injected provider, runs one
 * no-tracking query filtered by series id, and disposes the context before returning, so the
 * adapter keeps no state between calls.
 */
using System.Linq;
using Shared.Database.Infrastructure.DbContext;
using Shared.Database.Infrastructure.Entities.PortfolioSelection;
using Shared.Database.Infrastructure.Enums;
using Microsoft.EntityFrameworkCore;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Database.Infrastructure.Adapters.Common;
using Shared.Motor.DomainModel.Enums;

namespace Shared.Database.Infrastructure.Adapters.PortfolioSelection
{
    public class MotorSeriesDbAdapter : IDBAdapterForMotorSeries
    {
        private readonly IDbContextProvider<SizerContext> _dbContextProvider;

        public MotorSeriesDbAdapter(IDbContextProvider<SizerContext> dbContextProvider)
        {
            _dbContextProvider = dbContextProvider;
        }

        /// <summary>
        /// Allowed only when the stored handling is NoLimitation or CalculateButRestrictedUse; if
        /// no row matches, FirstOrDefault yields the enum's default value, which is then compared
        /// the same way.
        /// </summary>
        public bool IsCurrentCalculationAllowed(int seriesId)
        {
            var result = true;

            using (var context = _dbContextProvider.GetDbContext())
            {
                var currentCalculationHandlingDb = context.PortSelMotorSeries
                    .AsNoTracking()
                    .QueryMotorSeriesId(seriesId)
                    .Select(x => x.CurrentCalculationHandling)
                    .FirstOrDefault();

                result = currentCalculationHandlingDb == CurrentCalculationHandlingDb.NoLimitation ||
                         currentCalculationHandlingDb == CurrentCalculationHandlingDb.CalculateButRestrictedUse;
            }

            return result;
        }

        public CurrentCalculationStrategy GetCurrentCalculationStrategy(int seriesId)
        {
            using (var context = _dbContextProvider.GetDbContext())
            {
                // ToSizerEnum converts the stored value to the domain strategy; when no row
                // matches, the enum's default value is converted instead.
                return context.PortSelMotorSeries
                    .AsNoTracking()
                    .QueryMotorSeriesId(seriesId)
                    .Select(x => x.CurrentCalculationHandling)
                    .FirstOrDefault()
                    .ToSizerEnum();
            }
        }

        public bool IsSiemensMotor(int seriesId)
        {
            var result = true;

            using (var context = _dbContextProvider.GetDbContext())
            {
                // All returns true on an empty sequence, so a series id with no rows reports true;
                // otherwise every matching row must be flagged.
                result = context.PortSelMotorSeries
                    .AsNoTracking()
                    .QueryMotorSeriesId(seriesId)
                    .Select(x => x.IsSiemens)
                    .All(x => x);
            }

            return result;
        }
    }
}
