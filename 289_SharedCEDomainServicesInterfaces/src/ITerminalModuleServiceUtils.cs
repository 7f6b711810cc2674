/*
 * Decides which terminal modules a control unit supports. The returned tuple also reports whether
 * the current terminal module type still fits, so callers can tell whether the present choice must
 * change.
 */
using Shared.CE.DomainModel.TerminalModules;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.CE.DomainServices.Interfaces;

/// <summary>
/// Terminal module rules of a control unit.
/// </summary>
public interface ITerminalModuleServiceUtils
{
    (IEnumerable<TerminalModule> supportedTerminalModules, bool currentTypeStillMatchesControlUnit) GetSupportedTerminalModules(
        int? controlUnitId, string? cncSoftware, IList<TerminalModuleContainer> terminalModules,
        TerminalModule? currentTerminalModuleType, bool isCombi);

    bool IsPerformanceAvailable(TerminalModule selectedType);
}
