/*
 * Standard-neutral part of the load group CB repository: look up its group and delete it.
 */
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb;

public interface ILoadGroupCbRepository
{
	void DeleteLoadGroupCb(IReadOnlyGroup loadGroupCbGroup, IGraph graph);

	IReadOnlyGroup GetLoadGroupCbGroup(IReadOnlyGroup loadGroupGroup);
}
