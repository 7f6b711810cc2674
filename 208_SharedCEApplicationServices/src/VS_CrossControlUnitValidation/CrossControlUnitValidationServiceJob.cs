/*
 * Runs the cross-control-unit checks for a set of control units and their assigned devices, and
 * returns validation data keyed by control unit id. Execute seeds an empty data entry for each
 * unit and makes that dictionary the initial result of a pipeline. The pipeline is built from
 * three validation stages that share the database adapter, and the unit list is passed through it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices;
using Shared.CE.DomainServices.CrossControlUnitValidation;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.CE.ApplicationServices.VS_CrossControlUnitValidation;

public class CrossControlUnitValidationServiceJob : ServiceJobExBase<CrossControlUnitValidationInput, CrossControlUnitValidationResult>
{
    private readonly IDBAdapterForControlElectronics _dbAdapterForControlElectronics;

    /// <summary>
    /// Creates a new job.
    /// </summary>
    public CrossControlUnitValidationServiceJob(IServiceInfrastructure serviceInfrastructure, IDBAdapterForControlElectronics dbAdapterForControlElectronics)
        : base(serviceInfrastructure)
    {
        _dbAdapterForControlElectronics = dbAdapterForControlElectronics;
    }

    public override CrossControlUnitValidationResult Execute(CrossControlUnitValidationInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        // A missing input or device list yields a result with no per-unit data instead of an
        // exception.
        if (input == null || input.ControlUnitsWithAssignedDevices == null)
        {
            return new CrossControlUnitValidationResult();
        }

        // Every control unit gets an entry before any stage runs; a duplicate ControlUnitId makes
        // ToDictionary throw an ArgumentException.
        var validationData = input.ControlUnitsWithAssignedDevices.ToDictionary(x => x.ControlUnitId, x => new CrossControlUnitValidationData());

        // Use pipelines for more complex validation
        var pipelineInstance = new Pipeline<IEnumerable<ControlUnitWithAssignedDevices>, IDictionary<string, CrossControlUnitValidationData>>();

        // The seeded dictionary becomes the pipeline's initial result, and the three stages are
        // handed to Pipes in this order.
        IDictionary<string, CrossControlUnitValidationData> result = pipelineInstance.SetInitialForResult(validationData).Pipes(
            new ValidateCombiSeparation(_dbAdapterForControlElectronics),
            new Validate828DCombiMomoSeparation(_dbAdapterForControlElectronics),
            new ValidateCombiMixedOtherAxesWith828D(_dbAdapterForControlElectronics)
        ).GetResultFor(input.ControlUnitsWithAssignedDevices);

        return new CrossControlUnitValidationResult { ControlUnitValidationData = result };
    }
}
