/*
 * Builds one reassignment target per control unit in the input, holding the unit's id, its name
 * and a computed utilization. Execute walks the control units in order and calls
 * CalculateUtilization for each one. CalculateUtilization loads the unit's stored data by its
 * selected internal id. It asks the configurator for a configuration status only when that data
 * has a config, and passes both to a UtilizationCalculator. Cancellation is checked before the
 * loop and after each unit. A null input returns a default result with no targets assigned.
 */
using Shared.CE.DomainModel.Assignment;
using Shared.CE.DomainServices;
using Shared.CE.DomainServices.Assignment;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.CE.DomainServices.Utilization;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Siemens.Sizer.ConfigurationEngineInterface;
using System.Collections.Generic;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Converter.DomainModel.FrequencyConverter;
using System.Linq;
using System.Threading;

namespace Shared.CE.ApplicationServices.SS_GetReassignmentTargets;

public sealed class GetReassignmentTargetsServiceJob : ServiceJobExBase<GetReassignmentTargetsInput, GetReassignmentTargetsResult>
{
    private readonly IDBAdapterForControlElectronics _dbAdapter;
    private readonly IConfigurator _configurator;

    public GetReassignmentTargetsServiceJob(IServiceInfrastructure serviceInfrastructure,
        IDBAdapterForControlElectronics dbAdapter, IConfigurator configurator) : base(serviceInfrastructure)
    {
        _dbAdapter = dbAdapter;
        _configurator = configurator;
    }
    public override GetReassignmentTargetsResult Execute(GetReassignmentTargetsInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        if (input is null)
        {
            return new GetReassignmentTargetsResult();
        }
        cancelToken.ThrowIfCancellationRequested();

        // Count() enumerates ControlUnits once to size the list, and the foreach enumerates it
        // again.
        List<ReassignmentTarget> targets = new(input.ControlUnits.Count());
        foreach (var controlUnit in input.ControlUnits)
        {
            double? utilization = CalculateUtilization(controlUnit, cancelToken);
            cancelToken.ThrowIfCancellationRequested();
            targets.Add(new ReassignmentTarget { Id = controlUnit.ControlUnitId, Name = controlUnit.ControlUnitName, Utilization = utilization });
        }
        return new GetReassignmentTargetsResult { Targets = targets };
    }

    private double? CalculateUtilization(CuReassignmentData controlUnit, CancellationToken cancelToken)
    {
        ControlUnitData cuData = _dbAdapter.GetControlUnitDataById(controlUnit.SelectedCuInternalId);
        // Stays null for a unit without a config, and the calculator is then called with a null
        // status.
        IConfigurationStatus? config = null;
        if (cuData.HasConfig)
        {
            config = _configurator.GetStatus(controlUnit.ConfigurationEngineServiceInput, cancelToken);
        }

        // A new calculator is made per unit, and each one shares the same database adapter.
        UtilizationCalculator utilizationCalculator = new UtilizationCalculator(_dbAdapter);
        double? utilization = utilizationCalculator.Calculate(controlUnit.UtilizationData, cuData, config);
        return utilization;
    }
}
