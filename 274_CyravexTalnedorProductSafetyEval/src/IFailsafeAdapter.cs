/*
 * Supplies a read-only graph view narrowed by a string predicate that the caller passes in.
 */
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;

public interface IFailsafeAdapter
{
	IReadOnlyGraph Graph(Func<string, bool> filter);
}
