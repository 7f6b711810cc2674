/*
 * Creates a control-electronics group as a child of a given group and names it through the name
 * service from the "ID_ControlElectronics" key. It then stamps the new group with the current
 * sizer version.
 */
using System;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;

namespace Desktop.CE.PlugIn.Types.ControlElectronics
{
    /// <summary>
    /// The factory for creating a ControlElectronicsGroup in a project
    /// </summary>
    public class ControlElectronicsGroupFactory : IControlElectronicsGroupFactory
    {
        private readonly INameService _nameService;
        private readonly IWriteVersionInfo _versionWriter;

        /// <summary>
        /// A null name service throws here at construction time, not later on the first CreateGroup
        /// call.
        /// </summary>
        public ControlElectronicsGroupFactory(INameService nameService, IWriteVersionInfo versionWriter)
        {
            _nameService = nameService ?? throw new ArgumentNullException(nameof(nameService));
            _versionWriter = versionWriter;
        }

        /// <inheritdoc />
        public IExtensibleGroup CreateGroup(IGroup group)
        {
            if (group is null)
            {
                throw new ArgumentNullException(nameof(group));
            }
            // The name is built from the parent group and the key before the child exists, so the
            // name service can take the parent's contents into account.
            var controlElectronicsGroupName = _nameService.CreateName(group, "ID_ControlElectronics");

            var controlElectronics = group.CreateGroup(controlElectronicsGroupName, ControlElectronicsGroupType.GetInstance());
            // The version is written after creation because it needs the new group's Id.
            _versionWriter.SetCurrentSizerVersion(new SizerGroup(controlElectronics.Id));
            return controlElectronics;
        }
    }
}
