using System.Data.Common;

namespace Bravaza.CSharpV8.Database.Core;

/// <summary>
/// Reader extensions
/// </summary>
public static class DbDataReaderExtensions
{
    /// <summary>
    /// Fast database reader
    /// </summary>
    /// <param name="command">Database command</param>
    /// <returns>New instance of FastDataReader</returns>
    public static FastDatabaseReader ExecuteFastReader(this DbCommand command) => new(command.ExecuteReader());
}
