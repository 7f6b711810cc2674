/*
 * Creates fuse devices in a group, adds or removes their ordered article by MLFB and count, and
 * reads catalog details asynchronously.
 */
using System.Threading.Tasks;

using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec;

public interface IFuseIecDeviceCreator
{
	IDevice CreateFuse(IReadOnlyGroup group);

	IReadOnlyArticle CreateFuseArticle(IGraph graph, IReadOnlyDevice fuseDevice, string fuseMlfb, int count);

	bool RemoveFuseArticle(IGraph graph, IReadOnlyDevice fuseDevice);

	Task<FuseArticleOverviewPropertiesDto> GetFuseArticleOverviewDetailsAsync(IReadOnlyDevice fuseDevice, ICatalogInfoService catalogInfoService);
}
