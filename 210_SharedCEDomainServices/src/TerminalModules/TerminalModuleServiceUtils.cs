/*
 * Builds the list of terminal module types that can still be chosen for a control unit. Database
 * rows give each type separate maximum counts with and without a combi module, and a type is
 * offered only while fewer than that maximum are configured. The current type is always kept in
 * the result, and the returned flag turns false when it had to be forced in. The list is sorted
 * with TerminalModuleComparer.
 */
using Shared.CE.DomainModel.TerminalModules;
using Shared.CE.DomainServices.Interfaces;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.CE.DomainServices.TerminalModules;

public class TerminalModuleServiceUtils : ITerminalModuleServiceUtils
{
    private readonly IDBAdapterForControlElectronics _dbAdapterForControlElectronics;

    public TerminalModuleServiceUtils(IDBAdapterForControlElectronics dbAdapterForControlElectronics)
    {
        _dbAdapterForControlElectronics = dbAdapterForControlElectronics;
    }

    public (IEnumerable<TerminalModule> supportedTerminalModules, bool currentTypeStillMatchesControlUnit) GetSupportedTerminalModules(
        int? controlUnitId, string? cncSoftware, IList<TerminalModuleContainer> terminalModules,
        TerminalModule? currentTerminalModuleType, bool isCombi)
    {
        var supportedModules = new List<TerminalModule>();
        var currentTypeStillMatchesControlUnit = true;

        // Without a control unit nothing is offered, and the current type is reported as still
        // matching.
        if (!controlUnitId.HasValue) return (supportedModules, currentTypeStillMatchesControlUnit);

        var dbData = _dbAdapterForControlElectronics.GetSupportedTerminalModules(null, controlUnitId.Value);

        foreach (var controlUnitCombinationData in dbData)
        {
            // Rows whose name does not parse as a TerminalModule value are skipped.
            if (Enum.TryParse<TerminalModule>(controlUnitCombinationData.TerminalModuleName, out var terminalModule))
            {
                var count = terminalModules.Count(x => x.TerminalModuleType == terminalModule);
                // With a maximum of 2 and 2 modules of this type already configured, the type is
                // kept only if it is the current type; with 3 configured it is dropped even then.
                var maximumAmountForThisTm = isCombi ?
                    controlUnitCombinationData.MaxAmountWithCombi :
                    controlUnitCombinationData.MaxAmountWithoutCombi;

                // For the current module we have a grace period in that it may be one module more than the database suggests.
                if (count >= maximumAmountForThisTm && !(count == maximumAmountForThisTm && terminalModule == currentTerminalModuleType)) continue;

                supportedModules.Add(terminalModule);
            }
        }

        if (currentTerminalModuleType != null && !supportedModules.Contains(currentTerminalModuleType.Value))
        {
            supportedModules.Add(currentTerminalModuleType.Value);
            currentTypeStillMatchesControlUnit = false;
        }

        supportedModules.Sort(new TerminalModuleComparer());

        return (supportedModules, currentTypeStillMatchesControlUnit);
    }

    public bool IsPerformanceAvailable(TerminalModule selectedType)
    {
        // The safety terminal module (TM54F) has no performance option.
        return selectedType is not TerminalModule.TM54F;
    }
}
