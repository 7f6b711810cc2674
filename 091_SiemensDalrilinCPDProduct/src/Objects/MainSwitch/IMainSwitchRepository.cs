/*
 * Standard-neutral main switch operations: find the switch group of an infeed and delete it.
 */
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch;

public interface IMainSwitchRepository
{
	void DeleteMainSwitch(IReadOnlyGroup mainSwitchGroup, IGraph graph);

	IReadOnlyGroup GetMainSwitchGroup(IReadOnlyGroup infeedGroup);
}
