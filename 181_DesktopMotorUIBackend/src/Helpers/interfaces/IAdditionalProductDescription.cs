/*
 * Builds an article description for a given order number on a read-only axis.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.Helpers.interfaces
{
    public interface IAdditionalProductDescription
    {
        string GetArticleDescription(IReadOnlyAxis readOnlyAxis, string orderNumber);
    }
}
