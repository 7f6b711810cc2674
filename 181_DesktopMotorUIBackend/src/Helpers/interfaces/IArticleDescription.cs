/*
 * Builds an article description from a read-only axis alone.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.Helpers.interfaces
{
    public interface IArticleDescription
    {
        string GetArticleDescription(IReadOnlyAxis readOnlyAxis);
    } 
}
