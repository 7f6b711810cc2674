/*
 * Immutable cart entry holding an Mlfb, whether its price is shown, the customer price, the price
 * group and description texts by key.
 */
namespace Cyravex.Business.SelectionTool.Model.ValueObjects;

public class UnknownCartItem
{
    public UnknownCartItem(string mlfb, bool showPrice, decimal customerProductPrice, string priceGroup, Dictionary<string, string> descriptionTexts)
    {
        Mlfb = mlfb;
        ShowPrice = showPrice;
        CustomerProductPrice = customerProductPrice;
        PriceGroup = priceGroup;
        DescriptionTexts = descriptionTexts;
    }

    public string Mlfb { get; }
    public bool ShowPrice { get; }
    public decimal CustomerProductPrice { get; }
    public string PriceGroup { get; }

    public Dictionary<string, string> DescriptionTexts { get; }

    public UnknownCartItem Clone()
    {
        // The dictionary is copied, so the clone's texts can change without affecting the
        // original. A null dictionary makes this throw.
        return new UnknownCartItem(Mlfb, ShowPrice, CustomerProductPrice, PriceGroup, new(DescriptionTexts));
    }
}
