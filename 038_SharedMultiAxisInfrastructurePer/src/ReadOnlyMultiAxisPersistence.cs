/*
 * Reads a sizer multi-axis's group kind by handing the object, viewed as a SizerObject, to an
 * injected read-only property persistence, which reads the enum stored under the property name
 * "MultiAxisGroupKind".
 */
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.MultiAxis.Infrastructure.Interfaces.Navigation;
using Shared.MultiAxis.Infrastructure.Interfaces.Persistence;

namespace Shared.MultiAxis.Infrastructure.Persistence
{
    public class ReadOnlyMultiAxisPersistence : IReadOnlyMultiAxisPersistence
    {
        /// <summary>
        /// Every read in this class goes through this injected reader, set once in the constructor.
        /// </summary>
        private IReadOnlyPropertyPersistence ReadOnlyPropertyPersistence { get; }

        public ReadOnlyMultiAxisPersistence(IReadOnlyPropertyPersistence readOnlyPropertyPersistence)
        {
            ReadOnlyPropertyPersistence = readOnlyPropertyPersistence;
        }

        public Common.DomainModel.Commons.MultiAxisGroupKind? GetMultiAxisGroupKind(SizerMultiAxis sizerMultiAxis)
        {
            // The cast passes the multi-axis as a SizerObject, and the nullable result from
            // ReadEnum is returned unchanged.
            return ReadOnlyPropertyPersistence.ReadEnum<Common.DomainModel.Commons.MultiAxisGroupKind>((SizerObject)sizerMultiAxis,
                                                                                                       "MultiAxisGroupKind");
        }
    }
}
