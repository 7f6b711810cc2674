/*
 * Builds an error-level, deletable message saying that an article's functions were removed
 * automatically, with text ids for title, description and suggestion plus their format values. The
 * updater creates it with the group's guid and the matched functions. Delete clears the message by
 * reporting an OkResult under that guid, drops the group's entries from the root and saves.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business;

public class AutoRemovedGroupResult : CalculationResult
{
    private readonly Guid _changeId;
    private readonly IPluginSaver _pluginSaver;
    private readonly IStatusCalculationService? _statusCalculationService;
    private readonly PluginModule _module;
    private readonly Root _root;

    public AutoRemovedGroupResult(Guid changeId, string articleName, string orderNumber, List<Function> functions,
        IPluginSaver pluginSaver, IStatusCalculationService? statusCalculationService, PluginModule module, Root root)
    {
        _changeId = changeId;
        _pluginSaver = pluginSaver;
        _statusCalculationService = statusCalculationService;
        _module = module;
        _root = root;
        // The saver gets the root here so the Save call in Delete persists the updated
        // AutoRemoveChanges list.
        _pluginSaver.Register(_root);

        // Overwritten below; the result ends as an error.
        ResultType = CalculationResultType.Ok;
        DescriptionTextId = "SafetyEvaluation.AutoRemovedGroup.Message.Description";
        DescriptionFormatStringParameters = [articleName, orderNumber, GetFunctionNamesList(functions)];
        NameTextId = "SafetyEvaluation.AutoRemovedGroup.Message.Title";
        NameFormatStringParameters = [articleName, orderNumber];
        SuggestionTextId = "SafetyEvaluation.AutoRemovedGroup.Message.Suggestion";
        ResultType = CalculationResultType.Error;
        CanBeDeleted = true;
    }

    /// <summary>
    /// Example: functions named Pump and Valve give "- Pump\n-Valve" as two lines, each prefixed
    /// with a dash.
    /// </summary>
    private static string GetFunctionNamesList(List<Function> functions)
    {
        var x = functions.Select(x => $"- {x.Name}").ToList();
        return string.Join("\n", x);
    }

    public override string DescriptionTextId { get; }

    public override object[] DescriptionFormatStringParameters { get; }

    public override string NameTextId { get; }

    public override object[] NameFormatStringParameters { get; }

    public override CalculationResultType ResultType { get; }

    public override string SuggestionTextId { get; }
    public override bool CanBeDeleted { get; }

    public override void Delete()
    {
        // The OkResult replaces this message under the same guid, so it stops showing as an error.
        _statusCalculationService?.UpdateResult(_module.ModuleId, _module, _changeId, new OkResult());

        // The guid is that of the group's first entry; every entry of that group (same Id, article
        // name and order number, as Update groups them) is removed, all other entries are kept.
        var listToRemove = _root.AutoRemoveChanges.Where(x => x.CalculationGuid == _changeId).ToList();
        _root.AutoRemoveChanges = _root.AutoRemoveChanges.Where(x => !listToRemove.Any(r =>
            r.Id == x.Id && r.ArticleName == x.ArticleName && r.OrderNumber == x.OrderNumber)).ToList();
        _pluginSaver.Save();
    }
}
