/*
 * Collects equipment identifiers and makes labels unique by appending a localized copy suffix. An
 * identifier counts as a duplicate only when it occurs more than once in the collected list, so it
 * must itself have been added first.
 */
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;


namespace Cyravex.Base.Prism.SelectionTool.Services;

public sealed class UniqueEquipmentIdentifierService : IUniqueEquipmentIdentifierService
{
    private readonly ITextProvider<string> _textProvider;
    private const string Copy = "APP.Copy";
    private readonly IList<EquipmentIdentifier> _equipmentIdentifier = new List<EquipmentIdentifier>();

    public UniqueEquipmentIdentifierService(ITextProvider<string> textProvider)
    {
        _textProvider = textProvider;
    }

    public void AddEquipmentIdentifier(EquipmentIdentifier equipmentIdentifier)
    {
        _equipmentIdentifier.Add(equipmentIdentifier);
    }

    public bool IsDuplicateEquipmentIdentifier(EquipmentIdentifier equipmentIdentifier)
    {
        return _equipmentIdentifier.Count(i => i.Equals(equipmentIdentifier)) > 1;
    }

    public void Clear()
    {
        _equipmentIdentifier.Clear();
    }

    /// <summary>
    /// Example: with the list [X, X], X counts 2, so one X is removed and X with '_' plus the text
    /// for APP.Copy is added, giving [X, X_suffix]. The recursion then finds a count of 1 and
    /// returns it, or appends another suffix if that label was also taken.
    /// </summary>
    public EquipmentIdentifier UniqueEquipmentLabelFor(EquipmentIdentifier equipmentIdentifier)
    {
        if (!IsDuplicateEquipmentIdentifier(equipmentIdentifier))
        {
            return equipmentIdentifier;
        }

        var extendedIdentifier = equipmentIdentifier.AddLabelSuffix($"_{_textProvider.GetText(Copy)}");
        _equipmentIdentifier.Remove(equipmentIdentifier);
        _equipmentIdentifier.Add(extendedIdentifier);

        return UniqueEquipmentLabelFor(extendedIdentifier);
    }
}
