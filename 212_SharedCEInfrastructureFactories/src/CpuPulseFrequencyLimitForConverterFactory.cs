/*
 * Builds the CPU pulse-frequency limit for the converter on one axis. It first asks the CPU
 * validation data factory to resolve that axis's CNC software and CPU order number, then passes
 * both to the limit object together with the control-electronics database adapter.
 */
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Shared.CE.Infrastructure.Factories;

public class CpuPulseFrequencyLimitForConverterFactory(IReadOnlyProject project,
    IDBAdapterForControlElectronics dbAdapterForControlElectronics,
    ICpuValidationDataFactory cpuValidationDataFactory) : ICpuPulseFrequencyLimitForConverterFactory
{
    private readonly IReadOnlyProject _project = project;
    private readonly IDBAdapterForControlElectronics _dbAdapterForControlElectronics = dbAdapterForControlElectronics;
    private readonly ICpuValidationDataFactory _cpuValidationDataFactory = cpuValidationDataFactory;

    public ICpuPulseFrequencyLimitForConverter GetCpuPulseFrequencyLimitForConverter(string axisId)
    {
        // The result can be null, so both values are read with null-conditional access; when no
        // data is found, the limit is built with null software and a null order number instead of
        // throwing.
        CpuValidationData? cpuValidationData = _cpuValidationDataFactory.CreateFromAxis(axisId);
        return new CpuPulseFrequencyLimitForConverter(_dbAdapterForControlElectronics,
            cpuValidationData?.CncSoftware,
            cpuValidationData?.CpuOrderNumber);
    }
}
