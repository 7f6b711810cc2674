/*
 * Named group of equipment options; both properties must be assigned by the creator.
 */
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects
{
    public class EquipmentType
    {
        public string? Name { get; set; } = null!;
        public List<EquipmentOption> EquipmentOptions { get; set; } = null!;
    }
}
