/*
 * Passes an array of selection ids to be tracked for statistics.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model
{
    public interface IExtendedExchangeOptionStatisticService
    {
        void TrackSelections(string[] selectionIds);
    }
}
