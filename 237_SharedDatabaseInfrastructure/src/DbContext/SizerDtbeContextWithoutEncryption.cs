/*
 * An EF Core context over the SQLite database that takes its connection from a shared pool and
 * hands it back when it is disposed. The connection is requested with string.Empty as the
 * ingredient, so it matches only pooled connections opened with that same empty value.
 */
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Siemens.Sizer.Logging.Interfaces;

namespace Shared.Database.Infrastructure.DbContext;

/// <inheritdoc />
public sealed class SizerDtbeContextWithoutEncryption : SizerDtbeContextBase
{
    private readonly string _dbPath;
    private readonly bool _readOnly;
    private readonly ILoggerFactory _loggerFactory;
    /// <summary>
    /// This logger is passed to the pool, which uses it when it has to open an extra connection
    /// beyond its limit.
    /// </summary>
    private readonly ISizerLogger _logger;
    private readonly ISqliteConnectionPool _sqliteConnectionPool;

    public SizerDtbeContextWithoutEncryption(string dbPath, bool readOnly, ILoggerFactory loggerFactory,
        ISizerLogger logger, ISqliteConnectionPool sqliteConnectionPool)
    {
        _dbPath = dbPath;
        _readOnly = readOnly;
        _loggerFactory = loggerFactory;
        _logger = logger;
        _sqliteConnectionPool = sqliteConnectionPool;
    }

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        // The pool matches idle connections by path, read-only flag and ingredient, so this
        // connection is reused only from that matching bucket.
        var connection = _sqliteConnectionPool.GetConnection(_dbPath, _readOnly, string.Empty, _logger);

        // Sensitive data logging includes parameter values in EF Core log output whenever a logger
        // factory is set.
        optionsBuilder
            .EnableSensitiveDataLogging()
            .UseLoggerFactory(_loggerFactory)
            .UseSqlite(connection);
    }

    public override void Dispose()
    {
        // The connection must be read before base.Dispose, because EF Core throws
        // ObjectDisposedException when Database is accessed on a disposed context.
        var connection = this.Database.GetDbConnection();

        base.Dispose();

        // The connection returns to the pool instead of being closed, so the next context can
        // reuse it.
        _sqliteConnectionPool.ReleaseConnection(connection as SqliteConnection);
    }

    /// <summary>
    /// As Dispose, for an asynchronous dispose.
    /// </summary>
    public override async ValueTask DisposeAsync()
    {
        // The connection is captured before disposal for the same reason as in Dispose.
        var connection = this.Database.GetDbConnection();

        await base.DisposeAsync();

        _sqliteConnectionPool.ReleaseConnection(connection as SqliteConnection);
    }
}
