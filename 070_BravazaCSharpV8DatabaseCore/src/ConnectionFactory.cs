/*
 * Creates ADO.NET connections for four registered providers, sending Sqlite through a dedicated
 * SqliteConnectionFactory and every other provider through its DbProviderFactory. Before a
 * connection is built from a connection string, the Password value is passed to
 * PasswordProtection.TryDecrypt with this instance's seed and replaced by the plain text when that
 * succeeds. The Open variants wrap the create methods and dispose a connection that fails to open
 * before rethrowing.
 */
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Data.Sqlite;
using MySqlConnector;
using Npgsql;
using Microsoft.Data.SqlClient;

namespace Bravaza.CSharpV8.Database.Core;

public sealed class ConnectionFactory
{
    private const string _baseSeed = "<BASE_SEED>";

    private readonly SqliteConnectionFactory _sqliteConnectionFactory;
    private readonly string _seed;

    /// <summary>
    /// Runs once before the type is first used, registering each provider under the invariant name
    /// later passed to DbProviderFactories.GetFactory; a name not registered here makes GetFactory
    /// throw ArgumentException.
    /// </summary>
    static ConnectionFactory()
    {
        DbProviderFactories.RegisterFactory("Microsoft.Data.Sqlite", SqliteFactory.Instance);
        DbProviderFactories.RegisterFactory("Microsoft.Data.SqlClient", SqlClientFactory.Instance);
        DbProviderFactories.RegisterFactory("MySqlConnector", MySqlConnectorFactory.Instance);
        DbProviderFactories.RegisterFactory("Npgsql", NpgsqlFactory.Instance);
    }

    public ConnectionFactory(string? userSeed = null)
    {
        _sqliteConnectionFactory = new SqliteConnectionFactory();
        // A null userSeed adds nothing, because string concatenation treats null as empty.
        _seed = _baseSeed + userSeed;
    }

    public void ClearAllPools() => _sqliteConnectionFactory.ClearAllPools();
    /// <summary>
    /// File-based Sqlite connections skip password decryption entirely.
    /// </summary>
    public DbConnection CreateConnectionFromFile(
        string file,
        bool readOnly,
        bool inMemory = false
    ) => _sqliteConnectionFactory.CreateConnectionFromFile(file, readOnly, inMemory);

    public DbConnection CreateOpenConnectionFromFile(
        string file,
        bool readOnly,
        bool inMemory = false
    )
    {
        DbConnection? connection = null;
        try
        {
            connection = CreateConnectionFromFile(file, readOnly, inMemory);
            connection.Open();
        }
        catch (DbException)
        {
            // Disposes a connection that was created but failed to open, then rethrows the
            // original DbException.
            connection?.Dispose();
            throw;
        }
        return connection;
    }

    public DbConnection CreateConnection(
        string provider,
        string connectionString,
        bool inMemory = false
    )
    {
        DbConnection? connection = null;
        try
        {
            var factory = DbProviderFactories.GetFactory(provider);
            // Decryption runs before the Sqlite branch, so both paths receive the plain password.
            connectionString = GetDecryptedConnectionString(factory, connectionString);
            if (provider == "Microsoft.Data.Sqlite")
            {
                connection = _sqliteConnectionFactory.CreateConnection(connectionString, inMemory);
            }
            else
            {
                connection = factory.CreateConnection() ?? throw new DatabaseException("failed to create database connection: " + provider);
                connection.ConnectionString = connectionString;
            }
            return connection;
        }
        catch
        {
            // Catches every exception type, so the connection is disposed even when assigning
            // ConnectionString throws a non-database error.
            connection?.Dispose();
            throw;
        }
    }
    public DbConnection CreateOpenConnection(
        string provider,
        string connectionString,
        bool inMemory = false
    )
    {
        DbConnection? connection = null;
        try
        {
            connection = CreateConnection(provider, connectionString, inMemory);
            connection.Open();
        }
        catch (DbException)
        {
            connection?.Dispose();
            throw;
        }
        return connection;
    }

    /// <summary>
    /// Sqlite is opened directly; any other provider is opened against its server, and a failure
    /// returns false.
    /// </summary>
    public bool TestConnection(
        string provider,
        string connectionString
    )
    {
        try
        {
            if (provider == "Microsoft.Data.Sqlite")
            {
                var factory = DbProviderFactories.GetFactory(provider);
                connectionString = GetDecryptedConnectionString(factory, connectionString);
                // ReadWriteCreate makes a missing database file get created rather than fail, and
                // disabling pooling means the test leaves no pooled handle behind.
                SqliteConnectionStringBuilder builder = new(connectionString)
                {
                    Mode = SqliteOpenMode.ReadWriteCreate,
                    Pooling = false,
                };
                connectionString = builder.ToString();
                using var connection = _sqliteConnectionFactory.CreateConnection(connectionString, false);
                connection.Open();
            }
            else
            {
                using var connection = CreateOpenConnection(provider, connectionString);
            }
        }
        catch (DbException)
        {
            // Only DbException maps to false; an unregistered provider name or any other exception
            // still propagates.
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns the input unchanged when there is no builder, no Password key, an empty value or a
    /// failed decrypt; otherwise the rebuilt string can differ in key order and formatting from the
    /// input.
    /// </summary>
    private string GetDecryptedConnectionString(DbProviderFactory factory, string connectionString)
    {
        var builder = factory.CreateConnectionStringBuilder();
        if (builder is null)
        {
            return connectionString;
        }

        builder.ConnectionString = connectionString;
        if (builder.TryGetValue("Password", out var passwordObj))
        {
            string? encoded = passwordObj.ToString();
            if (!string.IsNullOrEmpty(encoded) && PasswordProtection.TryDecrypt(encoded, _seed, out string? plain))
            {
                builder.Remove("Password");
                builder.Add("Password", plain);
                return builder.ToString();
            }
        }
        return connectionString;
    }
}
