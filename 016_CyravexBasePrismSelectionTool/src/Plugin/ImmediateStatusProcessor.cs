/*
 * Extends StatusProcessor so that every status change is pushed to the violation receiver at once.
 * Each of the four overridden send methods first lets the base class handle the change, then asks
 * the status extractor for the current result and forwards its violations and conformities. The
 * same extractor instance is given to the base constructor and kept here for these extractions.
 */
using System;
using System.Collections.Generic;
using Cyravex.Base.AppComponents.Rules;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

public class ImmediateStatusProcessor : StatusProcessor
{
    private readonly IViolationReceiver _violationReceiver;
    private readonly IStatusExtractor _statusExtractor;

    public ImmediateStatusProcessor(
        IViolationReceiver violationReceiver,
        IStatusExtractor statusExtractor,
        IPluginRepository pluginRepository,
        Business.SelectionTool.Model.ISolutionGraph graph) : base(statusExtractor, pluginRepository, graph)
    {
        _violationReceiver = violationReceiver;
        _statusExtractor = statusExtractor;
    }

    public override void SendCalculationResultInternal(object obj, ProgramModule module,
        string calculationId, CalculationResult result)
    {
        // The base call runs first, so the extraction below happens only after the base handling
        // of this result has finished.
        base.SendCalculationResultInternal(obj, module, calculationId, result);
        var updateResult = _statusExtractor.Extract();
        // An empty collection is passed as the first argument, so only the extracted violations
        // and conformities carry data. The other three overrides repeat this same sequence.
        _violationReceiver.UpdateRuleConstraintViolations(Array.Empty<IIdentifiable<string>>(),
            updateResult.Violations, updateResult.Conformities);
    }

    public override void SendCalculationResultsInternal(IEnumerable<StatusCalculationResultUpdate> updates)
    {
        base.SendCalculationResultsInternal(updates);
        var updateResult = _statusExtractor.Extract();
        _violationReceiver.UpdateRuleConstraintViolations(Array.Empty<IIdentifiable<string>>(),
            updateResult.Violations, updateResult.Conformities);
    }

    public override void SendPendingConformity(string objectId, string moduleId)
    {
        base.SendPendingConformity(objectId, moduleId);
        var updateResult = _statusExtractor.Extract();
        _violationReceiver.UpdateRuleConstraintViolations(Array.Empty<IIdentifiable<string>>(),
            updateResult.Violations, updateResult.Conformities);
    }

    public override void SendPendingViolation(string objectId, string moduleId, string calculationId)
    {
        base.SendPendingViolation(objectId, moduleId, calculationId);
        var updateResult = _statusExtractor.Extract();
        _violationReceiver.UpdateRuleConstraintViolations(Array.Empty<IIdentifiable<string>>(),
            updateResult.Violations, updateResult.Conformities);
    }
}
