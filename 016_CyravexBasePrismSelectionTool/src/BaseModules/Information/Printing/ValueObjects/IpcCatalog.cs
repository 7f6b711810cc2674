/*
 * Top-level print object for the Ipc catalog, holding per-device IpcData entries, accessory and
 * preconfigured item trees, and optional headers, price type and disclaimers. The list properties
 * start unassigned and must be set before use.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects
{
    /// <summary>
    ///     IPC catalog structure for articles
    /// </summary>
    public class IpcCatalog : PrintObjectWithSiemensHeader
    {
        public List<IpcData> IpcData { get; set; } = null!;
        public string? AccessoriesHeader { get; set; }
        public string? HyperlinkDisclaimer { get; set; }
        public List<IpcArticleTreeItem> Accessories { get; set; } = null!;
        public string? PreconfiguredIpcHeader { get; set; }
        public List<IpcArticleTreeItem> PreconfiguredIpcs { get; set; } = null!;
        public string? PriceType { get; set; }
        public string? PriceDisclaimer { get; set; }
    }
}
