/*
 * An immutable pair of an old order number and the new one that replaced it, used for display.
 */
namespace Desktop.Common.UI.Frontend.ViewModels
{
  public class RemovedAddedOrderNumber
  {
    public string Removed { get; }
    public string Added { get; }

    public RemovedAddedOrderNumber(string removed, string added)
    {
      Removed = removed;
      Added = added;
    }
  }
}
