/*
 * Internal kinds of order optimization: per device, per single item, or mixed.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model
{
    using Business.SelectionTool.Model;

    internal enum OptimizationType
    {
        Device,
        Singles,
        Mixed,
    }
}
