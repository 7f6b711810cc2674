using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.CE.DomainServices.Interfaces.Providers;

/// <summary>
/// Provides the terminal modules a control unit supports.
/// </summary>
public interface ITerminalModuleProvider
{
    IList<TerminalModule> GetSupportedTerminalModules(int? cpuSeriesId, int controlUnitId);
}
