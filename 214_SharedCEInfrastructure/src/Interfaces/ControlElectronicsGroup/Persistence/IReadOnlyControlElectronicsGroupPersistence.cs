/*
 * Declares read access to a control electronics group's stored CPU order number and to its flag
 * for including order numbers in CMC export.
 */
using Shared.CE.Infrastructure.Interfaces.Navigators;

namespace Shared.CE.Infrastructure.Interfaces.ControlElectronicsGroup.Persistence;

public interface IReadOnlyControlElectronicsGroupPersistence
{
    string GetCpuOrderNumber(SizerControlElectronicsGroup controlElectronicsGroup);

    bool GetCmcExportIncludeOrderNumbers(SizerControlElectronicsGroup controlElectronicsGroup);
}
