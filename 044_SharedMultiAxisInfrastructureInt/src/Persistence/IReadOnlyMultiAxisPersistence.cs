using Shared.Common.DomainModel.Commons;
using Shared.MultiAxis.Infrastructure.Interfaces.Navigation;

namespace Shared.MultiAxis.Infrastructure.Interfaces.Persistence
{
    /// <summary>
    /// Read access to the persisted settings of a multi-axis group.
    /// </summary>
    public interface IReadOnlyMultiAxisPersistence
    {
        /// <summary>
        /// The stored kind of the group, or null when none is stored.
        /// </summary>
        MultiAxisGroupKind? GetMultiAxisGroupKind(SizerMultiAxis sizerMultiAxis);
    }
}
