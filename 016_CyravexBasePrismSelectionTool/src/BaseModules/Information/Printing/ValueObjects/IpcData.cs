/*
 * Printable data for one Ipc: image, name, hyperlink, description and a basic variant. It also
 * holds equipment types, preferred variants and system components, each with its own optional
 * header. Every section list is nullable.
 */
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects
{
    public class IpcData
    {
        public byte[] IpcImage { get; set; }
        public string? IpcName { get; set; } = null!;
        public string IpcHyperlink { get; set; } = null!;
        public string? IpcDescription { get; set; }
        public IpcVariant? BasicVariant { get; set; }
        public string? EquipmentTypesHeader { get; set; }
        public List<EquipmentType>? EquipmentTypes { get; set; }
        public string? PreferredVariantsHeader { get; set; }
        public List<IpcVariant>? PreferredVariants { get; set; }
        public string? SystemComponentsHeader { get; set; }
        public List<IpcArticleTreeItem>? SystemComponents { get; set; }
    }
    
}
