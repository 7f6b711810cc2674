/*
 * Provides a second EF Core context over SQLite whose model holds only the entities configured
 * through IEncryptedConfiguration classes. SizerDtbeContextBase owns the three sets and the model
 * building, while the sealed SizerDtbeContext adds connection handling. Its first use takes a
 * connection from the pool, passing _ingredient along with path and read-only flag. Dispose or
 * DisposeAsync hands that connection back after the base context is disposed.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Sqlite.Infrastructure.Internal;
using Shared.Database.Infrastructure.Compare;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;
using Shared.Database.Infrastructure.Entities.Motor;
using Siemens.Sizer.Logging.Interfaces;
using System;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using Shared.Database.Infrastructure.DbContext.Configurations;
using Microsoft.Extensions.Logging;

namespace Shared.Database.Infrastructure.DbContext
{
    public sealed class SizerDtbeContext : SizerDtbeContextBase
    {
        #region private

        private readonly string _dbPath;
        private readonly bool _readOnly;
        /// <summary>
        /// Forwarded unchanged to the pool as the third GetConnection argument, the slot where
        /// SizerContext passes an empty string.
        /// </summary>
        private readonly string _ingredient;
        private readonly ILoggerFactory _loggerFactory;
        private readonly ISizerLogger _logger;
        private readonly ISqliteConnectionPool _sqliteConnectionPool;

        public SizerDtbeContext(string dbPath, bool readOnly, string ingredient, ILoggerFactory loggerFactory,
            ISizerLogger logger, ISqliteConnectionPool sqliteConnectionPool)
        {
            _dbPath = dbPath;
            _readOnly = readOnly;
            _ingredient = ingredient;
            _loggerFactory = loggerFactory;
            _logger = logger;
            _sqliteConnectionPool = sqliteConnectionPool;

        }

        #endregion

        #region SQLite.EF

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // Runs once per instance, so each context holds one pooled connection until it is
            // disposed.
            var sqliteConnection = _sqliteConnectionPool.GetConnection(_dbPath, _readOnly, _ingredient, _logger);

            optionsBuilder
                .EnableSensitiveDataLogging()
                .UseLoggerFactory(_loggerFactory)
                .UseSqlite(sqliteConnection, o =>
                {
                    var options = o as RelationalDbContextOptionsBuilder<SqliteDbContextOptionsBuilder, SqliteOptionsExtension>;
                    options?.TranslateParameterizedCollectionsToConstants();
                });
        }

        public override void Dispose()
        {
            // Read before base.Dispose because Database can't be used afterwards; the context was
            // given this connection and will not dispose it, so the pool gets it back below.
            DbConnection conn = Database.GetDbConnection();
            base.Dispose();
            _sqliteConnectionPool.ReleaseConnection(conn as Microsoft.Data.Sqlite.SqliteConnection);
        }

        public override async System.Threading.Tasks.ValueTask DisposeAsync()
        {
            // As Dispose, for an asynchronous dispose.
            DbConnection conn = Database.GetDbConnection();
            await base.DisposeAsync();
            _sqliteConnectionPool.ReleaseConnection(conn as Microsoft.Data.Sqlite.SqliteConnection);
        }

        #endregion
    }

    /// <summary>
    /// Has no OnConfiguring, so a derived class must supply the connection, as SizerDtbeContext
    /// does.
    /// </summary>
    public abstract class SizerDtbeContextBase : Microsoft.EntityFrameworkCore.DbContext
    {
        #region DbSets
        public DbSet<MotorThermalParameterDb> MotorThermalParameter { get; set; } = null!;
        public DbSet<GearboxThermalParameterDb> GearboxThermalParameter { get; set; } = null!;
        public DbSet<PowerStackDataDb> PowerStackData { get; set; } = null!;
        #endregion DbSets

        protected SizerDtbeContextBase()
        {
        }

        /// <summary>
        /// The predicate is the inverse of the one in SizerContext, so no configuration class is
        /// applied to both models.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            //Configure only the entities whose configurations are encrypted configs.
            modelBuilder.ApplyConfigurationsFromAssembly(Assembly.GetExecutingAssembly(),
                t => t.GetInterfaces().Contains(typeof(IEncryptedConfiguration)));
            
            SizerDbFunctions.RegisterModelDbFunctions(modelBuilder);
        }
    }
}
