/*
 * Creates SizerDtbeContext instances from settings fixed at construction: database path,
 * ingredient, read-only flag, logging and a shared connection pool. Each GetDbContext call returns
 * a new context, and the caller must dispose it. The first two constructors take an explicit path.
 * The third resolves the path next to this assembly and always uses read-only mode.
 */
using Microsoft.Extensions.Logging;
using Siemens.Sizer.Logging.Interfaces;

namespace Shared.Database.Infrastructure.DbContext;

/// <inheritdoc />
public class SizerDtbeContextProvider : IDbContextProvider<SizerDtbeContext>
{
    private readonly string _dbPath;
    private readonly string _ingredient;
    private readonly bool _readOnly;
    private readonly ILoggerFactory _loggerFactory;
    private readonly ISqliteConnectionPool _sqliteConnectionPool;
    /// <summary>
    /// This logger is set only by the third constructor; the other constructors leave it null.
    /// </summary>
    private readonly ISizerLogger _logger;

    /// <summary>
    /// This constructor does not set _logger, so contexts created through it receive a null
    /// ISizerLogger.
    /// </summary>
    public SizerDtbeContextProvider(string dbPath, string ingredient,
        ILoggerFactory loggerFactory,
        ISqliteConnectionPool sqliteConnectionPool, bool readOnly = true)
    {
        _dbPath = dbPath;
        _ingredient = ingredient;
        _readOnly = readOnly;
        _loggerFactory = loggerFactory;
        this._sqliteConnectionPool = sqliteConnectionPool;
    }

    /// <summary>
    /// This overload passes a null logger factory, so contexts get no EF Core logger factory.
    /// </summary>
    public SizerDtbeContextProvider(string dbPath, string ingredient,
        ISqliteConnectionPool sqliteConnectionPool, bool readOnly = true)
        : this(dbPath, ingredient, (ILoggerFactory)null!, sqliteConnectionPool, readOnly)
    {
    }

    /// <summary>
    /// This constructor leaves _loggerFactory null. It gets the logger from sizerLogging under this
    /// class's name.
    /// </summary>
    public SizerDtbeContextProvider(string ingredient, ISizerLogging sizerLogging,
        ISqliteConnectionPool sqliteConnectionPool)
    {
        // The path comes from the DtbeDbPath setting and is combined with the directory of this
        // assembly.
        _dbPath = GetSqLiteDbPath();
        // Wir setzen diesen Wert harcoded, weil wir aktuell weder im Rechenkern noch im Webservice
        // schreibende Operationen gegen die Datenbank benötigen
        // Wir brauchen aber den Wert in einigen QSizer C++ Anwendungen.
        // Deswegen nicht entfernen.
        _readOnly = true;
        _ingredient = ingredient;
        _logger = sizerLogging.GetLogger(nameof(SizerDtbeContextProvider));
        _sqliteConnectionPool = sqliteConnectionPool;
    }

    /// <inheritdoc />
    public SizerDtbeContext GetDbContext()
    {
        // A new context is created on each call, and all of these contexts share the same
        // connection pool.
        return new SizerDtbeContext(
            _dbPath, _readOnly, _ingredient, _loggerFactory, _logger, _sqliteConnectionPool);
    }

    private string GetSqLiteDbPath()
    {
        var directoryPath = Path.GetDirectoryName(typeof(SizerDtbeContextProvider).Assembly.Location);
        var dbPath = Path.Combine(directoryPath!,
            Properties.Db.Default.DtbeDbPath);
        // Path.Combine never returns null here, so the null-forgiving operator only silences the
        // compiler warning.
        return dbPath!;
    }
}
