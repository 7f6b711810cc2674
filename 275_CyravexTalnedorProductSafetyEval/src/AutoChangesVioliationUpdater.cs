/*
 * Collects automatic-removal changes against a registered Root and turns them, on Update, into one
 * calculation result per change group, which is handed to the status calculation service. Both
 * Register overloads must be called first; until then Report and Update return without doing
 * anything. Reported changes are appended to the root's AutoRemoveChanges list, so they live with
 * the root's data. Update groups them by Id, article name and order number; a group is an
 * AutoRemovedGroupResult if any of its function ids matches a function in the root's areas,
 * otherwise an OkResult.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using System;
using System.Linq;
using System.Collections.Generic;
using Cyravex.Collections.Generic;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business;

public class AutoChangesViolationUpdater : IAutoChangesViolationUpdater
{
    private PluginModule? _module;
    private Root? _root;
    private readonly IStatusCalculationService? _statusCalculationService;
    private readonly IPluginSaver _pluginSaver;

    public AutoChangesViolationUpdater(IStatusCalculationService statusCalculationService, IPluginSaver pluginSaver)
    {
        _statusCalculationService = statusCalculationService;
        _pluginSaver = pluginSaver;
    }

    public void Report(List<AutoRemoveChange> autoRemoveChanges)
    {
        if (_module == null || _root == null)
        {
            return;
        }
        
        _root.AutoRemoveChanges.AddRange(autoRemoveChanges);
    }

    public void Update()
    {
        if (_module == null || _root == null)
        {
            return;
        }

        var changes = _root.AutoRemoveChanges;

        var functions = _root.Areas.SelectMany(x => x.Functions).ToList();

        foreach (var changeGroup in changes.GroupBy(x => new { x.Id, x.ArticleName, x.OrderNumber }))
        {
            // The group's result is keyed by the first entry's guid; AutoRemovedGroupResult.Delete
            // later uses this same guid to find the group again.
            var guid = changeGroup.First().CalculationGuid;

            // A function matches when any change in the group names it, so one result can list
            // several functions.
            var filteredFunctions = functions.Where(f => changeGroup.Select(x => x.FunctionId).Contains(f.Id)).ToList();

            var result = filteredFunctions.Count != 0
                ? new AutoRemovedGroupResult(guid, changeGroup.Key.ArticleName, changeGroup.Key.OrderNumber, filteredFunctions, _pluginSaver, _statusCalculationService, _module, _root)
                : (CalculationResult)new OkResult();

            UpdateResult(guid, result);
        }
    }

    private void UpdateResult(Guid id, CalculationResult removedResult)
    {
        // The null-forgiving access relies on callers checking _module first, as Update does.
        _statusCalculationService?.UpdateResult(_module!.ModuleId, _module, id, removedResult);
    }

    public void Register(Root root)
    {
        _root = root;
    }

    public void Register(PluginModule module)
    {
        _module = module;
    }
}

public class AutoRemoveChange
{
    public required string Id { get; init; }

    public required Guid FunctionId { get; init; }
    public string? ArticleName;
    public string? OrderNumber;
    public string? SubsystemType;

    /// <summary>
    /// Each instance gets a fresh guid when created, so the same change reported twice carries two
    /// different guids.
    /// </summary>
    public Guid CalculationGuid { get; } = Guid.NewGuid();

    /// <summary>
    /// Equality and hash use only Id, so changes differing in function, article or order number
    /// still compare equal.
    /// </summary>
    public bool Equals(AutoRemoveChange? other)
    {
        return Id.Equals(other!.Id);
    }

    public override bool Equals(object? obj)
    {
        return obj is AutoRemoveChange other && Equals(other);
    }

    public override int GetHashCode()
    {
        return Id.GetHashCode();
    }
}
