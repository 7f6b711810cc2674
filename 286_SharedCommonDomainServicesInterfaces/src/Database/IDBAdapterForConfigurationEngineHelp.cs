using Shared.Common.DomainModel.Commons.Help;

namespace Shared.Common.DomainServices.Interfaces.Database;

/// <summary>
/// Reads the configuration engine help (help page, tooltips, per-value links) stored for options.
/// </summary>
public interface IDBAdapterForConfigurationEngineHelp
{
    IEnumerable<ConfigurationEngineHelpData> GetHelpDataForConfiguration(IList<string> optionIds);
}
