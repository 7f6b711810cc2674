/*
 * Extends the shared load group CB repository with IEC operations to create, read and save the CB
 * of a load group, and to add or remove its article by MLFB.
 */
using Cyravex.Plugin;

using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb;

public interface ILoadGroupCbIecRepository : ILoadGroupCbRepository
{
	ILoadGroupCb CreateLoadGroupCb(IReadOnlyGroup loadGroupGroup, IGraph graph);

	ILoadGroupCb GetloadGroupCb(IReadOnlyGroup loadGroupGroup);

	void SaveLoadGroupCb(ILoadGroupCb loadGroupCb, IReadOnlyGroup loadGroupGroup, IGraph graph);

	void SaveLoadGroupCb(ILoadGroupCb loadGroupCb, IGraph graph);
	IDevice CreateloadGroupCbArticleDevice(ILoadGroupCb loadGroupCb, string mlfb, IGraph graph);
	void RemoveLoadGroupCbArticle(ILoadGroupCb loadGroupCb, IGraph graph);
}
