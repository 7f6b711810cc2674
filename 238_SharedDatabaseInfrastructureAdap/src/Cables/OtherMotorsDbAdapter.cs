/*
 * Reads the order-number tables for other motors' power and signal connections. Each method gets a
 * fresh context from the injected provider and disposes it before returning, so no context is
 * shared between calls. Queries use AsNoTracking, so the rows they return are not tracked for
 * saving. The two lookup methods filter only on the values they are given and return one matching
 * order number.
 */
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.DomainModel.AlienMotor.Data;
using Shared.Database.Infrastructure.DbContext;
using Microsoft.EntityFrameworkCore;
using Shared.Motor.DomainModel.Enums.AlienMotor;

namespace Shared.Database.Infrastructure.Adapters.Cables
{
    public class OtherMotorsDbAdapter : IDBAdapterForOtherMotors
    {

        private readonly IDbContextProvider<SizerContext> _dbContextProvider;
        public OtherMotorsDbAdapter(IDbContextProvider<SizerContext> dbContextProvider)
        {
            _dbContextProvider = dbContextProvider;
        }

        /// <summary>
        /// Converts each row with ToSizerObject and returns them as a list. An empty table gives an
        /// empty list.
        /// </summary>
        public List<OrderNumbers4PowerConn> GetAllDatasets4PowerConn()
        {
            using var dbContext = _dbContextProvider.GetDbContext();
            return dbContext.PowerConnOrderNumbers4OtherMotors
                .AsNoTracking()
                .Select(x => x.ToSizerObject())
                .ToList();
        }

        public List<OrderNumbers4SignalConn> GetAllDatasets4SignalConn()
        {
            using var dbContext = _dbContextProvider.GetDbContext();
            return dbContext.SignalConnOrderNumbers4OtherMotors
                .AsNoTracking()
                .Select(x => x.ToSizerObject())
                .ToList();
        }

        public string GetMotorIdentifier4PowerConn(PowerCableVariant? variant, PowerCableConnector? connector, string cores)
        {
            using var dbContext = _dbContextProvider.GetDbContext();

            var query = dbContext.PowerConnOrderNumbers4OtherMotors.AsNoTracking();
            // A null variant, a null connector or null or empty cores adds no condition. With all
            // three unset, any row of the table can be the match.
            if (variant.HasValue)
                query = query.Where(x => x.ConnectionVariant == variant.Value.ToDbEnum());
            if (connector.HasValue)
                query = query.Where(x => x.ConnectorType == connector.Value.ToDbEnum());
            if (!string.IsNullOrEmpty(cores))
                query = query.Where(x => x.CoresDescription == cores);

            // No OrderBy comes before FirstOrDefault, so when several rows match, the query does
            // not fix which order number is returned. With no match, the result is null.
            return query.Select(x => x.OrderNumber)
                .FirstOrDefault();
        }

        public string GetMotorIdentifier4SignalConn(SignalType? type, SignalConnector? connector)
        {
            string id;
            // The order number is read inside the using block so that the query runs before the
            // context is disposed.
            using (var dbContext = _dbContextProvider.GetDbContext())
            {
                var query = dbContext.SignalConnOrderNumbers4OtherMotors.AsNoTracking();
                if (type.HasValue)
                    query = query.Where(x => x.EncoderType == type.Value.ToDbEnum());
                if (connector.HasValue)
                    query = query.Where(x => x.ConnectorType == connector.Value.ToDbEnum());

                id = query.Select(x => x.OrderNumber)
                      .FirstOrDefault();
            }
            return id;
        }
    }
}
