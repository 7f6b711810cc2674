/*
 * Contract for objects that can be asked to refresh themselves on demand.
 */
namespace Desktop.Common.UI.Frontend;

public interface IRefreshable
{
    void Refresh();
}
