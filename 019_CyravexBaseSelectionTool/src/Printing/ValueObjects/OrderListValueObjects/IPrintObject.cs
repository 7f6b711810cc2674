/*
 * Declares a settable list-price header and a price footnote for printed order lists.
 */
namespace Cyravex.Base.SelectionTool.Printing.ValueObjects.OrderListValueObjects
{
  public interface IPrintObject
  {
    string ListPriceHeader { get; set; }
    string PriceFootNote { get; set; }
  }
}
