/*
 * One Ipc variant with name, Mlfb, hyperlink, optional price and its key/value data rows. The
 * constructor sets everything except Price, which stays null until assigned.
 */
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects
{
    public class IpcVariant
    {
        public IpcVariant(string name, string mlfb, string hyperlink, List<VariantData> data)
        {
            Name = name;
            Mlfb = mlfb;
            Data = data;
            Hyperlink = hyperlink;
        }
        
        public string Name { get; set; } = null!;
        public string Mlfb { get; set; } = null!;

        public string? Hyperlink { get; set; }
        public string? Price { get; set; }
        public List<VariantData> Data { get; set; } = null!;
    }
}
