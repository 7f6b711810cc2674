using System.Data.Common;

namespace Bravaza.CSharpV8.Database.Core
{
    /// <summary>
    /// Represents an entry in the database pool.
    /// </summary>
    public sealed class DatabasePoolEntry : IDisposable
    {
        private const int _defaultPoolSize = 64;
        
        private readonly Stack<DatabasePoolConnection> _connections = [];
        /// <summary>
        /// Identity token for the current generation; compared by reference, never by value.
        /// </summary>
        private object _origin = new();

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabasePoolEntry"/> class.
        /// </summary>
        /// <param name="id">The connection identifier.</param>
        /// <param name="provider">The connection provider.</param>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="inMemory">Whether to use an in-memory database.</param>
        /// <param name="enableCache">Whether to enable caching for subsequent queries.</param>
        /// <param name="poolSize">The number of connections to pool.</param>
        /// <param name="connectionFactory">The factory that creates the connections.</param>
        public DatabasePoolEntry(
            string id, 
            string provider, 
            string connectionString,
            bool inMemory,
            bool enableCache,
            int poolSize,
            ConnectionFactory connectionFactory)
        {
            Id = id;
            Provider = provider;
            ConnectionString = connectionString;
            InMemory = inMemory;
            EnableCache = enableCache;
            // Zero or negative sizes fall back to 64, so the stored size is always at least 1.
            PoolSize = poolSize is < 1 ? _defaultPoolSize : poolSize;
            PoolConnectionFactory = connectionFactory;
        }

        /// <summary>
        /// Gets or initializes the identifier.
        /// </summary>
        public string Id { get; init; } = "";

        /// <summary>
        /// Gets or initializes the connection provider.
        /// </summary>
        public string Provider { get; init; } = "";
        
        /// <summary>
        /// Gets or initializes the connection string.
        /// </summary>
        public string ConnectionString { get; init; } = "";

        /// <summary>
        /// Gets or initializes whether to use an in-memory database.
        /// </summary>
        public bool InMemory { get; init; }

        /// <summary>
        /// Gets or initializes whether caching is enabled.
        /// </summary>
        public bool EnableCache { get; init; }

        /// <summary>
        /// Gets or initializes the size of the connection pool.
        /// </summary>
        public int PoolSize { get; init; }

        /// <summary>
        /// Gets the pool connection factory.
        /// </summary>
        public ConnectionFactory PoolConnectionFactory { get; }

        /// <summary>
        /// Clears the connection pool.
        /// </summary>
        public void Clear()
        {
            ClearInternal();
            // Local stack is emptied first, then the factory is asked to clear its provider-level
            // pools as well.
            PoolConnectionFactory.ClearAllPools(); 
        }

        /// <summary>
        /// Disposes this pool and opened connections.
        /// </summary>
        public void Dispose()
        {
            // Unlike Clear, leaves the factory's provider pools untouched.
            ClearInternal();
        }

        /// <summary>
        /// Gets a connection from the pool.
        /// </summary>
        /// <returns>A pooled or newly created connection.</returns>
        public DatabasePoolConnection GetConnection()
        {
            lock(_connections)
            {
                if (_connections.Count > 0)
                {
                    // Reused connections keep the token they were created with, which may be older
                    // than the current one if a clear raced with this call.
                    return _connections.Pop();
                }
            }

            // Created outside the lock, so concurrent callers on an empty pool each get a new
            // connection; nothing caps how many exist at once, PoolSize only limits how many are
            // kept.
            var dbConnection = PoolConnectionFactory.CreateConnection(Provider, ConnectionString, InMemory);
            
            return new DatabasePoolConnection(
                this,
                dbConnection,
                Id, Provider, ConnectionString, InMemory, EnableCache, _origin);
        }

        internal void Return(DatabasePoolConnection connection)
        {
            lock(_connections)
            {
                // if the connection was created before this pool was cleared, dispose it directly
                if (_connections.Count < PoolSize && connection.Origin == _origin)
                {
                    _connections.Push(connection);
                    return;
                }
            }
            // Runs outside the lock so disposing a connection does not block other threads
            // borrowing or returning.
            connection.DbConnection?.Dispose();
        }

        private void ClearInternal()
        {
            lock (_connections)
            {
                foreach (var connection in _connections)
                {
                    connection.DbConnection?.Dispose();
                }
                _connections.Clear();
                // Replacing the token makes every connection already handed out fail the Origin
                // check in Return, so it is disposed rather than pooled again; this assignment
                // must stay inside the lock.
                _origin = new object();
            }
        }
    }
}
