/*
 * Tracks equipment identifiers through adding and clearing, checks an identifier for duplicates,
 * and derives a unique equipment label from one.
 */
using Cyravex.Business.SelectionTool.Model.ValueObjects;

namespace Cyravex.Business.SelectionTool.Services
{
    public interface IUniqueEquipmentIdentifierService
    {
        void AddEquipmentIdentifier(EquipmentIdentifier equipmentIdentifier);

        bool IsDuplicateEquipmentIdentifier(EquipmentIdentifier equipmentIdentifier);

        EquipmentIdentifier UniqueEquipmentLabelFor(EquipmentIdentifier equipmentIdentifier);

        void Clear();
    }
}
