/*
 * Raises the invalid-terminal-module flag when the type of any configured terminal module is
 * missing from the supported list supplied with the pipeline input, and never clears the flag.
 */
using Shared.CE.DomainModel.Validation;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.CE.DomainServices.TerminalModuleValidation;

public sealed class ValidateSupportedTerminalModules : PipeBase<TerminalModuleValidationPipeInput, TerminalModuleValidationData>
{
    protected override TerminalModuleValidationData? HandleRequest(TerminalModuleValidationPipeInput input,
        TerminalModuleValidationData? prevResult)
    {
        if (prevResult == null)
        {
            return prevResult;
        }

        // An empty set of configured modules passes.
        if (input.TerminalModuleContainers.Any(terminalModule => !input.SupportedTerminalModules.Contains(terminalModule.TerminalModuleType)))
        {
            prevResult.Flags.InvalidTerminalModuleError = true;
        }

        return prevResult;
    }
}
