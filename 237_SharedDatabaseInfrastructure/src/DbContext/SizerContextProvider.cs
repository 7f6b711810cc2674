/*
 * Creates SizerContext instances that all share one database path, read-only flag, logger factory,
 * logger and connection pool. Each GetDbContext call returns a new context, which takes its own
 * pooled connection once used and must be disposed by the caller to return it.
 */
using Microsoft.Extensions.Logging;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Database.Infrastructure.Properties;

namespace Shared.Database.Infrastructure.DbContext
{
    public class SizerContextProvider : IDbContextProvider<SizerContext>
    {
        private readonly string _dbPath;
        private readonly bool _readOnly;
        private readonly ILoggerFactory _loggerFactory;
        private readonly ISizerLogger _logger;
        private readonly ISqliteConnectionPool _sqliteConnectionPool;


        /// <summary>
        /// DI resolved constructor
        /// </summary>
        public SizerContextProvider(string dbPath, ILoggerFactory loggerFactory, ISqliteConnectionPool sqliteConnectionPool, bool readOnly = true)
        {
            _dbPath = dbPath;
            _readOnly = readOnly;
            _loggerFactory = loggerFactory;
            _sqliteConnectionPool = sqliteConnectionPool;
        }

        /// <summary>
        /// Only for DI differentiation
        /// </summary>
        public SizerContextProvider(string dbPath, ISqliteConnectionPool sqliteConnectionPool, bool readOnly = true) : this(dbPath, null, sqliteConnectionPool, readOnly)
        {

        }

        /// <summary>
        /// for mock
        /// </summary>
        public SizerContextProvider(ISizerLogging sizerLogging, ISqliteConnectionPool sqliteConnectionPool)
        {
            // Builds the path from the folder of this assembly joined with Db.Default.DbPath, and
            // fixes read-only to true.
            _dbPath = GetSqLiteDbPath();
            _readOnly = true;

            _logger = sizerLogging.GetLogger(nameof(SizerContextProvider));
            _sqliteConnectionPool = sqliteConnectionPool;
        }

        public SizerContext GetDbContext()
        {
            // Nothing is cached: two calls give two independent contexts, each holding its own
            // pooled connection once used.
            return new SizerContext(_dbPath, _readOnly, _loggerFactory, _logger, _sqliteConnectionPool);

        }

        private string GetSqLiteDbPath()
        {
            var dataPath = Path.GetDirectoryName(typeof(SizerContextProvider).Assembly.Location);
            return Path.Combine(dataPath!, Db.Default.DbPath);
        }

    }
}
