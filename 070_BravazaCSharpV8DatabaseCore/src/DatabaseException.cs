/*
 * Database error deriving from DbException, so handlers that catch DbException, such as the
 * connection factory's, also catch it.
 */
using System;
using System.Data.Common;

namespace Bravaza.CSharpV8.Database.Core;

public sealed class DatabaseException : DbException
{
    public DatabaseException() : base() { }

    public DatabaseException(string message) : base(message) { }

    public DatabaseException(string message, Exception innerException) : base(message, innerException) { }
}
