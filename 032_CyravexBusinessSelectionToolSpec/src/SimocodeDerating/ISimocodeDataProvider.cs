using System.Data;

namespace Cyravex.Business.SelectionTool.Specific.SimocodeDerating;

/// <summary>
///     Provides access to the data type 'Simocode Derating Fast' to create the configuration.
/// </summary>
public interface ISimocodeDataProvider
{
    /// <summary>
    ///     Provides the deviation configuration table for Simocode devices. Each configuration must be queried here.
    /// </summary>
    DataTable GetDataAsDataTable();
}
