/*
 * Compare entry for a device type; it adds nothing to the base and relies on its lazily created
 * properties and text fallback.
 */
using System.Diagnostics;

using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels.Details;

[DebuggerDisplay("Text={Text}, Properties-Count={Properties.Count}")]
internal class DeviceTypeViewModel : CompareItemViewModel
{
    public DeviceTypeViewModel(CatalogItem compareItem) : base(compareItem) { }
}
