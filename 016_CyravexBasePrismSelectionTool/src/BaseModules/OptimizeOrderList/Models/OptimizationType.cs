/*
 * Distinguishes device, single-item and mixed optimization kinds for order lists.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OptimizeOrderList.Models
{
    using Business.SelectionTool.Model;

    internal enum OptimizationType
    {
        Device,
        Singles,
        Mixed,
    }
}
