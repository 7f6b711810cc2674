/*
 * Lists order list optimizations; each member's Description attribute holds its display text.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OptimizeOrderList.Models
{
    using System.ComponentModel;

    public enum OptimizationTypes
    {
        [Description(@"10-Pack optimieren")]
        TenPack
    }
}
