/*
 * Subclass of ListValue whose Text returns its identifier; both constructor arguments go straight
 * to the base constructor.
 */
using Cyravex.Talnedor.Product.Braumat.Business.Localization;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure;

public class ListIntValue : ListValue
{
    public ListIntValue(string id, ILocalizationService localizationService) : base(id, localizationService)
    {
    }

    /// <summary>
    /// The localization service goes unused here, so Text is Id unchanged.
    /// </summary>
    public override string Text => Id;
}
