/*
 * Adds the high-performance TM120 utilization for each TM120 terminal module in the input,
 * charging the first one a different amount from the rest.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.CE.DomainServices.Utilization;

using Shared.CE.DomainModel.Utilization;

public class CalculateAxisTerminalModuleUtilization : PipeBase<IEnumerable<TerminalModule>, double?>
{
    private readonly TerminalModuleDataProvider _terminalModuleProvider;

    public CalculateAxisTerminalModuleUtilization(TerminalModuleDataProvider terminalModuleProvider)
    {
        _terminalModuleProvider = terminalModuleProvider;
    }

    protected override double? HandleRequest(IEnumerable<TerminalModule> input, double? prevResult)
    {
        // Null input yields null instead of passing the previous result on.
        if (input == null)
            return null;

        var first = true;

        // Other module types are ignored. Three TM120s add First once and Nth twice, always from
        // the High performance level.
        foreach (var cu in input.Where(t => t == TerminalModule.TM120))
        {
            if (first)
            {
                prevResult += _terminalModuleProvider.TM120[PerformanceLevel.High].First;
                first = false;
            }
            else
            {
                prevResult += _terminalModuleProvider.TM120[PerformanceLevel.High].Nth;
            }
        }

        return prevResult;
    }
}
