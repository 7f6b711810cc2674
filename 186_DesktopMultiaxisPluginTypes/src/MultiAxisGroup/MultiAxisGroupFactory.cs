/*
 * Creates multi-axis groups beneath a parent group. The constructor requires the service
 * container, its graph, session storage and name service, and the version writer, but keeps only
 * the name service and the writer. CreateGroup picks a default name from the kind when none is
 * given, creates the child group with the multi-axis group type, records the kind on it and stamps
 * it with the current version.
 */
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using System;
using System.Diagnostics;

namespace Desktop.Multiaxis.Plugin.Types.MultiAxisGroup
{
    /// <summary>
    /// <inheritdoc cref="IMultiAxisGroupFactory"/>
    /// </summary>
    public sealed class MultiAxisGroupFactory : IMultiAxisGroupFactory
    {
        private readonly IWriteVersionInfo _versionWriter;
        private readonly INameService _nameService;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <exception cref="ArgumentNullException"></exception>
        public MultiAxisGroupFactory(IBackendServiceContainer services, IWriteVersionInfo versionWriter)
        {
            ArgumentNullException.ThrowIfNull(services);
            ArgumentNullException.ThrowIfNull(services.Graph);
            ArgumentNullException.ThrowIfNull(services.SessionStorage);
            ArgumentNullException.ThrowIfNull(services.NameService);
            ArgumentNullException.ThrowIfNull(versionWriter);

            _nameService = services.NameService;
            _versionWriter = versionWriter;
        }

        /// <inheritdoc cref="IMultiAxisGroupFactory.CreateGroup(IGroup, string, MultiAxisGroupKind)"/>
        public IExtensibleGroup CreateGroup(IGroup group, string name, MultiAxisGroupKind axisGroupKind)
        {
            // A missing parent throws InvalidOperationException, not ArgumentNullException.
            if (group is null)
            {
                throw new InvalidOperationException("Parent group should be specified");
            }

            // Null and empty names both fall back to a name that the name service builds from a
            // text id chosen by kind. For example, a COUPLED group gets a name derived from
            // "Sizer_ID_MultiAxis_Coupled" within the parent.
            if (string.IsNullOrEmpty(name))
            {
                name = axisGroupKind switch
                {
                    MultiAxisGroupKind.COUPLED => _nameService.CreateName(group, "Sizer_ID_MultiAxis_Coupled"),
                    MultiAxisGroupKind.MULTI_AXIS => _nameService.CreateName(group, "Sizer_ID_MultiAxis"),
                    _ => throw new UnreachableException("MultiAxisGroupKind was extended without adapting this method"),
                };
            }

            IExtensibleGroup multiAxis = group.CreateGroup(name, MultiAxisGroupType.GetInstance());
            // Both kinds are created with the same group type, so this stored enum is the only
            // thing on the group that tells coupled and plain multi-axis groups apart.
            multiAxis.StoreEnum("MultiAxisGroupKind", axisGroupKind);
            _versionWriter.SetCurrentSizerVersion(new SizerGroup(multiAxis.Id));

            return multiAxis;
        }
    }
}
