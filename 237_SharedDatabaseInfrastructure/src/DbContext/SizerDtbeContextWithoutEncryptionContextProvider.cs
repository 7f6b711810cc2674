/*
 * Creates SizerDtbeContextWithoutEncryption instances that share one connection pool and use a
 * fixed path and read-only flag. Each GetDbContext call creates a new context, which the caller
 * disposes to return its connection to the pool. The first two constructors take the path
 * explicitly. The third resolves it from the DbPath setting, relative to the assembly that
 * contains SizerContextProvider, and forces read-only mode.
 */
using Microsoft.Extensions.Logging;
using Siemens.Sizer.Logging.Interfaces;

namespace Shared.Database.Infrastructure.DbContext;

/// <inheritdoc />
public class SizerDtbeContextWithoutEncryptionContextProvider : IDbContextProvider<SizerDtbeContextWithoutEncryption>
{
    private readonly string _dbPath;
    private readonly bool _readOnly;
    private readonly ILoggerFactory _loggerFactory;
    /// <summary>
    /// This logger is set only by the third constructor; contexts from the other constructors
    /// receive a null logger.
    /// </summary>
    private readonly ISizerLogger _logger;
    private readonly ISqliteConnectionPool _sqliteConnectionPool;

    /// <summary>
    /// This constructor leaves _logger null.
    /// </summary>
    public SizerDtbeContextWithoutEncryptionContextProvider(string dbPath,
        ILoggerFactory loggerFactory,
        ISqliteConnectionPool sqliteConnectionPool, bool readOnly = true)
    {
        _dbPath = dbPath;
        _readOnly = readOnly;
        _loggerFactory = loggerFactory;
        this._sqliteConnectionPool = sqliteConnectionPool;
    }

    /// <summary>
    /// This overload supplies a null logger factory, so EF Core logging stays off.
    /// </summary>
    public SizerDtbeContextWithoutEncryptionContextProvider(string dbPath,
        ISqliteConnectionPool sqliteConnectionPool, bool readOnly = true)
        : this(dbPath, (ILoggerFactory)null!, sqliteConnectionPool, readOnly)
    {
    }

    /// <summary>
    /// Unlike the other constructors, this one sets _logger and leaves _loggerFactory null.
    /// </summary>
    public SizerDtbeContextWithoutEncryptionContextProvider(ISizerLogging sizerLogging,
        ISqliteConnectionPool sqliteConnectionPool)
    {
        _dbPath = GetSqLiteDbPath();
        // Wir setzen diesen Wert harcoded, weil wir aktuell weder im Rechenkern noch im Webservice
        // schreibende Operationen gegen die Datenbank benötigen
        // Wir brauchen aber den Wert in einigen QSizer C++ Anwendungen.
        // Deswegen nicht entfernen.
        _readOnly = true;
        // The logger is requested under the name "SizerContextProvider", not this class's name.
        _logger = sizerLogging.GetLogger("SizerContextProvider");
        _sqliteConnectionPool = sqliteConnectionPool;
    }

    /// <inheritdoc />
    public SizerDtbeContextWithoutEncryption GetDbContext()
    {
        // A new context is created on each call; disposing it hands its connection back to
        // _sqliteConnectionPool.
        return new SizerDtbeContextWithoutEncryption(
            _dbPath, _readOnly, _loggerFactory, _logger, _sqliteConnectionPool);
    }

    private string GetSqLiteDbPath()
    {
        // The directory comes from the assembly of SizerContextProvider, and the DbPath setting is
        // combined onto it.
        var directoryPath = Path.GetDirectoryName(typeof(SizerContextProvider).Assembly.Location);
        var dbPath = Path.Combine(directoryPath!,
            Properties.Db.Default.DbPath);
        return dbPath!;
    }

}
