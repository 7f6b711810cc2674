/*
 * Passes on calculation results, singly or in batches, and pending violations or conformities
 * keyed by object, module and calculation ids.
 */
using Cyravex.Plugin;
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    public interface IStatusProcessor
    {
        void SendCalculationResultInternal(object obj, ProgramModule module, string calculationId, CalculationResult result);
        void SendCalculationResultsInternal(IEnumerable<StatusCalculationResultUpdate> updates);
        void SendPendingViolation(string objectId, string moduleId, string calculationId);
        void SendPendingConformity(string objectId, string moduleId);
    }
}
