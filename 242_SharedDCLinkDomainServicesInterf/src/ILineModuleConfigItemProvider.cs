/*
 * Declares a cloneable provider of line module configuration items, built under a cancellation
 * token.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.DCLink.DomainServices.Interfaces;

public interface ILineModuleConfigItemProvider : ICloneable<ILineModuleConfigItemProvider>
{
    IEnumerable<ConfigItem> GetConfigItems(CancellationToken cancelToken);
}
