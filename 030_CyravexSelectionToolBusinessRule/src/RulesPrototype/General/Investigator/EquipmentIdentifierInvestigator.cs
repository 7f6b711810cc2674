/*
 * Raises warnings for equipment identifiers that clash across all EquipmentIdentifierResults in
 * one result list. The shared unique-identifier service is cleared, filled with every result's
 * identifier, and only then queried per result. The order clear, add all, query is required,
 * because a result can only be judged a duplicate once every other identifier is known. Results
 * whose identifier has neither unit nor location are not reported. The message text is chosen by
 * whether a slot name is present.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Investigator;

public sealed class EquipmentIdentifierInvestigator : IInvestigator
{
    private readonly IUniqueEquipmentIdentifierService _uniqueEquipmentIdentifierService;

    /// <summary>
    ///     Initializes a new instance of the <see cref="EquipmentIdentifierInvestigator" /> class.
    /// </summary>
    public EquipmentIdentifierInvestigator(IUniqueEquipmentIdentifierService uniqueEquipmentIdentifierService)
    {
        _uniqueEquipmentIdentifierService = uniqueEquipmentIdentifierService;
    }

    public String? OldRuleId { get; } = null;

    public const string Id = "GeneralDevice.EquipmentIdentifier";

    private const string TextId = "GeneralDevice.EquipmentIdentifier";

    private const string TextIdWithSlotName = "GeneralDevice.EquipmentIdentifierWithSlot";

    /// <inheritdoc />
    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        List<EquipmentIdentifierResult> equipmentIdentifierResults = results.OfType<EquipmentIdentifierResult>().ToList();

        // With zero or one result no clash is possible, so the method returns early and the
        // service keeps whatever it held before.
        if (equipmentIdentifierResults.Count <= 1)
        {
            return [];
        }

        // Clearing first stops identifiers from an earlier investigation from counting as
        // duplicates in this one.
        ClearEquipmentIdentifierService();

        AddAllEquipmentIdentifierToService(equipmentIdentifierResults);

        // The returned sequence is lazy: the duplicate query runs only when the caller enumerates
        // it, against the service state at that moment.
        return DuplicateEquipmentIdentifier(equipmentIdentifierResults)
            .Where(ShouldGenerateUserWarning)
            .Select(result => new Message(Id,
                                          string.IsNullOrEmpty(result.SlotName) ? TextId : TextIdWithSlotName,
                                          result.AssociatedObject,
                                          MessageType.Warning,
                                          InvolvedObjects(result)));
    }

    /// <summary>
    /// Identifiers built only from label and sub-label can still be duplicates, but they produce no
    /// warning.
    /// </summary>
    private static bool ShouldGenerateUserWarning(EquipmentIdentifierResult result)
    {
        return result.AffectedEquipmentIdentifierItem.EquipmentIdentifier.HasUnitOrLocation;
    }

    /// <summary>
    /// Arguments are ordered with the slot name first, when present, followed by the combined
    /// identifier text.
    /// </summary>
    private static IEnumerable<object> InvolvedObjects(EquipmentIdentifierResult result)
    {
        var involvedObjects = new List<object>();

        if (!string.IsNullOrEmpty(result.SlotName))
        {
            involvedObjects.Add(result.SlotName);
        }

        involvedObjects.Add(result.AffectedEquipmentIdentifierItem.EquipmentIdentifier.CombinedIdentifier());

        return involvedObjects;
    }

    private IEnumerable<EquipmentIdentifierResult> DuplicateEquipmentIdentifier(IEnumerable<EquipmentIdentifierResult> results)
    {
        return results.Where(result => _uniqueEquipmentIdentifierService.IsDuplicateEquipmentIdentifier(result.AffectedEquipmentIdentifierItem.EquipmentIdentifier));
    }

    private void ClearEquipmentIdentifierService()
    {
        _uniqueEquipmentIdentifierService.Clear();
    }

    private void AddAllEquipmentIdentifierToService(List<EquipmentIdentifierResult> equipmentIdentifierResults)
    {
        // Register duplicates first to ensure that the check verifies all values when being called from Silhouette
        equipmentIdentifierResults.ForEach(result => _uniqueEquipmentIdentifierService.AddEquipmentIdentifier(result.AffectedEquipmentIdentifierItem.EquipmentIdentifier));
    }
}
