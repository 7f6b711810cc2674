/*
 * Marks control units whose CPU resolves to a Sinumerik 828D when the assigned axes and line
 * modules across all input control units mix combi and non-combi parts. The mix check spans every
 * control unit, but the error is judged per unit: an 828D unit is flagged if it holds any
 * non-combi axis or line module. CPU data comes from the database adapter, looked up by each
 * unit's order number and CNC software.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices.Interfaces.Database;

namespace Shared.CE.DomainServices.CrossControlUnitValidation;

/// <summary>
/// The goal of the validation is to prevent combining combi axes/line modules and other axis/line module types on a 828D.
/// </summary>
/// <seealso cref="PipeBase{In,Out}" />
public class ValidateCombiMixedOtherAxesWith828D : PipeBase<IEnumerable<ControlUnitWithAssignedDevices>, IDictionary<string, CrossControlUnitValidationData>>
{
    private readonly IDBAdapterForControlElectronics _dBAdapterForControlElectronics;

    public ValidateCombiMixedOtherAxesWith828D(IDBAdapterForControlElectronics dBAdapterForControlElectronics)
    {
        _dBAdapterForControlElectronics = dBAdapterForControlElectronics;
    }

    protected override IDictionary<string, CrossControlUnitValidationData> HandleRequest(IEnumerable<ControlUnitWithAssignedDevices> input, IDictionary<string, CrossControlUnitValidationData> prevResult)
    {
        // If 828D Combi or is there any non-Combi axis/module then validate
        var allAssignedAxesAreCombi = input
        .SelectMany(x => x.AxisPropertyContainers)
        .All(container =>
        {
            // An axis counts as combi if its construction is combi or it sits in an expansion
            // slot; a null slot type counts as not expansion.
            return container.TypeOfConstruction.IsCombi() || (container.CombiSlotType?.IsExpansion() == true);
        });

        var allAssignedLineModulesAreCombi = input
        .SelectMany(x => x.LineModulePropertyContainers)
        .All(container =>
        {
            return container.TypeOfConstruction.IsCombi();
        });

        var hasCombiAssignedAxes = input
        .SelectMany(x => x.AxisPropertyContainers)
        .Any(container =>
        {
            return container.TypeOfConstruction.IsCombi() || (container.CombiSlotType?.IsExpansion() == true);
        });

        var hasCombiAssignedLineModules = input
        .SelectMany(x => x.LineModulePropertyContainers)
        .Any(container =>
        {
            return container.TypeOfConstruction.IsCombi();
        });

        // Nothing is flagged when every part is combi or none is, and because All is true on an
        // empty sequence, input without axes and line modules also returns here. Example: one
        // combi line module plus one non-combi axis fails both tests and goes on to the per-unit
        // check.
        if ((allAssignedAxesAreCombi && allAssignedLineModulesAreCombi) || (!hasCombiAssignedAxes && !hasCombiAssignedLineModules))
        {
            return prevResult;
        }

        foreach (var controlUnit in input)
        {
            var cpuData = _dBAdapterForControlElectronics.GetCentralProcessingUnitData(controlUnit.CpuValidationData.CpuOrderNumber, controlUnit.CpuValidationData.CncSoftware);
            // Units with no CPU data or another CPU type get no update.
            if (cpuData?.CpuType == CpuType.Sinumerik828D)
            {
                var anyNonCombiAxis = controlUnit.AxisPropertyContainers.Any(container =>
                {
                    // non-combi axes are marked as error if their slot type is not expansion or not set
                    return !container.TypeOfConstruction.IsCombi() && !(container.CombiSlotType?.IsExpansion() ?? false);
                });

                var anyNonCombiLineModule = controlUnit.LineModulePropertyContainers.Any(container =>
                {
                    return !container.TypeOfConstruction.IsCombi();
                });

                // The flag is assigned outright, so an 828D unit holding only combi parts gets
                // false even when other units mix types.
                prevResult.AddOrUpdate(controlUnit.ControlUnitId, data =>
                {
                    // whole Or case, all have to be Combi to be ok
                    data.Flags.CombiMixedOtherAxesWith828DError = anyNonCombiLineModule || anyNonCombiAxis;
                });
            }
        }

        return prevResult;
    }
}
