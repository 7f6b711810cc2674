/*
 * Extends the read-only control electronics group persistence with writes: the CPU order number
 * can be set or deleted, and the CMC export include-order-numbers flag can be set.
 */
using Shared.CE.Infrastructure.Interfaces.Navigators;

namespace Shared.CE.Infrastructure.Interfaces.ControlElectronicsGroup.Persistence;

public interface IControlElectronicsGroupPersistence : IReadOnlyControlElectronicsGroupPersistence
{
    /// <summary>
    /// Counterpart to SetCpuOrderNumber; it removes the stored value instead of setting it.
    /// </summary>
    void DeleteCpuOrderNumber(SizerControlElectronicsGroup controlElectronicsGroup);

    void SetCpuOrderNumber(SizerControlElectronicsGroup controlElectronicsGroup, string cpuOrderNumber);

    void SetCmcExportIncludeOrderNumbers(SizerControlElectronicsGroup controlElectronicsGroup, bool cmcExportIncludeOrderNumbers);
}
