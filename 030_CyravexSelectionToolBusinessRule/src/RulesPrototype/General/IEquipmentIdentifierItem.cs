using Cyravex.Business.SelectionTool.Model.ValueObjects;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

/// <summary>
/// These are all the projectable entity types that have an equipmentIdentifier. Currently that is <see cref="Device"/>, <see cref="Module"/> and <see cref="Accessory"/>
/// </summary>
public interface IEquipmentIdentifierItem
{
    EquipmentIdentifier EquipmentIdentifier { get; }
    bool HasAutoCorrectedEquipmentIdentifier { get; }
    /// <summary>
    /// Returns a bool, so the label can be refused. Check the result before assuming the identifier
    /// changed.
    /// </summary>
    bool SetEquipmentIdentifierLabel(EquipmentIdentifier equipmentIdentifier);
}
