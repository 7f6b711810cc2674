/*
 * Chooses which description source produces the article text. A general article description wins
 * when given. Otherwise an additional product description is asked, with the order number. With
 * neither, the text is empty.
 */
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.Helpers;

public class MotorOrderListHelper : IArticleDescriptionTextBuilder
{
    public string GetArticleDescription(IReadOnlyAxis readOnlyAxis, string orderNumber, IArticleDescription? articleDescription, IAdditionalProductDescription? articleDescription4AddProduct)
    {
        if (articleDescription != null)
        {
            return articleDescription.GetArticleDescription(readOnlyAxis);
        }

        if (articleDescription4AddProduct != null)
        {
            return articleDescription4AddProduct.GetArticleDescription(readOnlyAxis, orderNumber);
        }

        return string.Empty;
    }
}
