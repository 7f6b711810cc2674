// Missing from the first commit: the interface of EditionsCache (written from it and its callers).
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;

namespace Cyravex.SelectionTool.Platform;

public interface IEditionsCache
{
    ISet<string> HiddenDeviceTypesFor(Edition edition);

    ISet<string> HiddenMlfbsFor(Edition edition, IProductService productService);
}
