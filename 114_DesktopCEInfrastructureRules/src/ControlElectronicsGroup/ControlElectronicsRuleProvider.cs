/*
 * Supplies the control electronics rules to the adapter rules engine in three groups:
 * storage-triggered, graph-triggered and graph-manipulation. The constructor stores the injected
 * globalization, project, CPU data provider and 24V cable data factory, and the properties pass
 * them to the rules that need them. Each property is an iterator, so every enumeration creates new
 * rule instances.
 */
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.CE.DomainServices.Interfaces.Providers;
using Shared.CE.Infrastructure.Interfaces;

namespace Desktop.CE.Infrastructure.Rules.ControlElectronicsGroup;

public class ControlElectronicsRuleProvider : IAdapterRuleProvider
{
    private readonly ISizerGlobalization _globalization;
    private readonly IProject _project;
    private readonly ICPUDataProvider _cpuDataProvider;
    private readonly ICable24VForCeDataFactory _cable24VForCeDataFactory;

    public ControlElectronicsRuleProvider(
        ISizerGlobalization globalization,
        IProject project,
        ICPUDataProvider cpuDataProvider,
        ICable24VForCeDataFactory cable24VForCeDataFactory)
    {
        _globalization = globalization;
        _project = project;
        _cpuDataProvider = cpuDataProvider;
        _cable24VForCeDataFactory = cable24VForCeDataFactory;
    }

    /// <summary>
    /// Every storage-triggered rule receives only the globalization service.
    /// </summary>
    public IEnumerable<IStorageTriggeredRule> StorageTriggeredRules
    {
        get
        {
            yield return new MaxCUsAssignmentRule(_globalization);
            yield return new MaxCU3x0sAssignmentRule(_globalization);
            yield return new MaxNxModulesAssignmentRule(_globalization);
            yield return new MaxNx10ModulesAssignmentRule(_globalization);
            yield return new MaxNx15ModulesAssignmentRule(_globalization);
            yield return new MaxCombiProductsRule(_globalization);
            yield return new MaxHighPerformanceAxisPerCPURule(_globalization);
        }
    }

    /// <summary>
    /// AssignCPURule takes no dependencies, so it is created without arguments.
    /// </summary>
    public IEnumerable<IGraphTriggeredRule> GraphTriggeredRules
    {
        get
        {
            yield return new AssignCPURule();
        }
    }

    /// <summary>
    /// Dependencies go only to the rules that take them. The CPU data provider goes to
    /// CPUChangedRule alone, and the 24V cable factory goes only to the consumer update rule.
    /// </summary>
    public IEnumerable<IGraphManipulationRule> GraphManipulationRules
    {
        get
        {
            yield return new CPUChangedRule(_project, _cpuDataProvider);
            yield return new CleanUpControlElectronicsRule(_project);
            yield return new CopyMotionControlNetworkRule();
            yield return new RemoveCeGroupWhenCe24VDeviceRemoved();
            yield return new UpdateCe24VConsumersOnCuAssignmentChange(_project, _cable24VForCeDataFactory);
        }
    }
}
