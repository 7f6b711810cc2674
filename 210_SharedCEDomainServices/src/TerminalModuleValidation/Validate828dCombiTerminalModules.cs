/*
 * Walks every axis and, when the CPU type is Sinumerik840D and the axis has a combi motor module
 * order number, asks the database which terminal modules are incompatible with that module. If any
 * configured terminal module is in that set, the error flag is raised, and the set is merged into
 * the result values. A null previous result is passed on unchanged.
 */
using System.Diagnostics.CodeAnalysis;
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.CE.DomainServices.TerminalModuleValidation;

public sealed class Validate828dCombiTerminalModules : PipeBase<TerminalModuleValidationPipeInput, TerminalModuleValidationData>
{
    private readonly IDBAdapterForControlElectronics _dbAdapter;

    public Validate828dCombiTerminalModules(IDBAdapterForControlElectronics dbAdapter)
    {
        _dbAdapter = dbAdapter;
    }

    protected override TerminalModuleValidationData? HandleRequest(TerminalModuleValidationPipeInput input,
        TerminalModuleValidationData? prevResult)
    {
        if (prevResult == null)
        {
            return prevResult;
        }

        foreach (var propertyContainer in input.AxisPropertyContainers)
        {
            if (input.CpuType == Common.DomainModel.Commons.Enums.CpuType.Sinumerik840D
                && !string.IsNullOrEmpty(propertyContainer.CombiMotorModuleOrderNumber))
            {
                var unsupportedTms = _dbAdapter.GetNonCompatibleTerminalModules(propertyContainer.CombiMotorModuleOrderNumber, null);

                if (unsupportedTms.Any())
                {
                    // The compound OR keeps an error found on an earlier axis from being cleared
                    // by a later axis whose incompatible modules are not configured.
                    prevResult.Flags.Unsupported828dCombiTerminalModuleError |= input.TerminalModuleContainers.Any(x => unsupportedTms.Contains(x.TerminalModuleType));
                    prevResult.Values.NonCompatibleTerminalModules.UnionWith(unsupportedTms);
                }
            }
        }

        return prevResult;
    }
}
