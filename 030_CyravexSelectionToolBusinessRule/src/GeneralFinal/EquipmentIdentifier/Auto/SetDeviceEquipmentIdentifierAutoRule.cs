/*
 * Fills empty unit and location identifiers on devices newly added in the current change-tracking
 * transaction. For each recorded addition it handles the added device, or each device of an added
 * project. A device's empty or ".None" identifier is replaced by the first real one found on its
 * modules and then its racks. Then sets the rule's done flag.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Cyravex.ComponentModel;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.GeneralFinal.EquipmentIdentifier.Extensions;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal.EquipmentIdentifier.Auto;

/// <summary>
/// Diese Rule initiiert, dass den neu erstellten Geräten die jeweils erste Geräteausweisung eines Artikels an ihnen zugewiesen wird.
/// </summary>
public class SetDeviceEquipmentIdentifierAutoRule : BaseRule
{
    /// <inheritdoc />
    public SetDeviceEquipmentIdentifierAutoRule()
    {
        RuleType = "Auto";
    }
    
    /// <summary>
    /// Resolved from the fact locator on each access; Then reads the current transaction's recorded
    /// objects through it.
    /// </summary>
    private IChangeTrackingService ChangeTrackingService => FactLocator.ResolveGlobal<IChangeTrackingService>();

    /// <summary>
    /// Returns the first non-empty, non-".None" identifier of the given type, or null when no
    /// article has one.
    /// </summary>
    private static string? GetDefaultDeviceEquipmentIdentifier(IEnumerable<Article> articles,
        EquipmentTypeEnum type)
    {
        var firstArticleWithIdentifier =
            articles.FirstOrDefault(a => HasEquipmentIdentifier(a.GetEquipmentIdentifier(type)));
        return firstArticleWithIdentifier?.GetEquipmentIdentifier(type);
    }

    private static bool HasEquipmentIdentifier(string? equipmentIdentifier)
    {
        // For example, "EquipmentLocation.None" counts as missing, and so does a blank string.
        return !string.IsNullOrWhiteSpace(equipmentIdentifier) && !equipmentIdentifier.EndsWith(".None");
    }

    /// <summary>
    /// A record counts as an addition only if it has exactly two entries, an Identifiable followed
    /// by NotifyCollectionChangedAction.Add.
    /// </summary>
    private static bool IsAdded(IEnumerable<object> record)
    {
        var recordList = record.ToList();
        if (recordList.Count != 2)
            return false;

        if (recordList[0] is not Identifiable)
            return false;

        return recordList[1] is NotifyCollectionChangedAction.Add;
    }

    private static void SetDeviceEquipmentIdentifier(Device device, ISolutionGraph solutionGraph)
    {
        // Modules come before racks, so a module's identifier wins over a rack's.
        var articles = device.GetArticlesAll<Module>(solutionGraph)
            .Concat<Article>(device.GetArticlesAll<Rack>(solutionGraph))
            .ToList();
        var unitEquipmentIdentifier = device.GetEquipmentIdentifier(EquipmentTypeEnum.Unit);
        var equipmentIdentifier = device.GetEquipmentIdentifier(EquipmentTypeEnum.Location);

        // An identifier already set is never overwritten; only an empty one or
        // "EquipmentUnit.None" is replaced.
        if (string.IsNullOrWhiteSpace(unitEquipmentIdentifier)
            || unitEquipmentIdentifier.Equals("EquipmentUnit.None"))
        {
            device.SetEquipmentIdentifier(EquipmentTypeEnum.Unit,
                GetDefaultDeviceEquipmentIdentifier(articles, EquipmentTypeEnum.Unit));
        }

        // The location is checked separately, so a device can get a default location while keeping
        // its own unit.
        if (string.IsNullOrWhiteSpace(equipmentIdentifier)
            || equipmentIdentifier.Equals("EquipmentLocation.None"))
        {
            device.SetEquipmentIdentifier(EquipmentTypeEnum.Location,
                GetDefaultDeviceEquipmentIdentifier(articles, EquipmentTypeEnum.Location));
        }
    }

    private void SetDeviceEquipmentIdentifierIfEmpty(ISolutionGraph solutionGraph,
        IEnumerable<IEnumerable<object>> recordedObjects)
    {
        // Keeps only the added object itself, the first entry of each addition record.
        var recordedAddedObjects = recordedObjects.Where(IsAdded)
            .Select(o => o.First())
            .ToList();

        foreach (var recordedAddedObject in recordedAddedObjects)
        {
            if (recordedAddedObject is Device device)
            {
                SetDeviceEquipmentIdentifier(device, solutionGraph);
            }
            else if (recordedAddedObject is Project project)
            {
                // An added project fills in identifiers for its devices, not just for a single
                // added device.
                foreach (var parentDevice in SolutionGraph.GetDevices(project, false))
                    SetDeviceEquipmentIdentifier(parentDevice, solutionGraph);
            }
        }
    }

    /// <inheritdoc />
    public override void Then()
    {
        base.Then();
        
        SetDeviceEquipmentIdentifierIfEmpty(SolutionGraph,
            ChangeTrackingService.Manager.Transaction.RecordingStrategy.RecordedObjects);
        MarkAsDone<SetDeviceEquipmentIdentifierAutoRule>();
    }
}
