/*
 * Builds article text for an order number on an axis, receiving both description providers as
 * arguments rather than holding them.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.Helpers.interfaces
{
    public interface IArticleDescriptionTextBuilder
    {
        string GetArticleDescription(IReadOnlyAxis readOnlyAxis, string orderNumber, IArticleDescription articleDescription, 
            IAdditionalProductDescription articleDescription4AddProduct);
    }
}
