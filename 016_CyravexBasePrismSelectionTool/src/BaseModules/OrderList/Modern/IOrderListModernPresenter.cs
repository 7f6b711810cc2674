/*
 * Lets callers refresh or reset the modern order list presenter.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern
{
    public interface IOrderListModernPresenter
    {
        void Refresh();

        void Reset();
    }
}
