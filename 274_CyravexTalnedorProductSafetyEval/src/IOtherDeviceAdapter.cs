/*
 * Returns the safety-related articles that belong to one read-only device.
 */
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;

public interface IOtherDeviceAdapter
{
	IEnumerable<IReadOnlyArticle> GetSafetyArticles(IReadOnlyDevice device);
}
