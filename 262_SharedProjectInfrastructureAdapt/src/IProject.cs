/*
 * Extends the read-only project view with members that create, remove, duplicate and change axes,
 * multi-axis groups and DC links, plus setup through Initialize and teardown through DeInitialize.
 * Several members repeat IReadOnlyProject signatures but return writable types, such as IAxis
 * instead of IReadOnlyAxis, so what a caller gets back depends on which interface type it holds.
 */
using System.Collections.Generic;

using Cyravex.Plugin;

using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Multiaxis.Adapter.Interfaces;
using Shared.DQ.Infrastructure.Adapter.Interfaces;

namespace Shared.Project.Infrastructure.Adapter.Interfaces
{
    /// <summary>
    /// The redeclared members match base signatures and differ only in return type, so an
    /// implementing class must implement at least one of each pair explicitly, because C# cannot
    /// overload on return type alone.
    /// </summary>
    public interface IProject : IReadOnlyProject, ITstListener, IProjectAccessorForDMM
    {
        /// <summary>
        /// Receives the backend service container, one ExtensibleGroupType each for axes, DC links
        /// and multi-axis groups, and the IInstanceProvider.
        /// </summary>
        void Initialize(IBackendServiceContainer tstServices, ExtensibleGroupType axisExtensibleGroupType, ExtensibleGroupType dcLinkExtensibleGroupType, ExtensibleGroupType multiAxisExtensibleGroupType, IInstanceProvider resolver);
        void DeInitialize();
        IEnumerable<IAxis> GetAxes();
        IEnumerable<IMultiAxis> GetMultiAxes();
        IAxis GetAxis(string axisId);
        IMultiAxis GetMultiAxis(string multiAxisId);
        IMultiAxis GetMultiAxisByChildGroup(string childId);
        IMultiAxis GetMultiAxisByChildGroupReq(string childId);
        IAxis GetAxisByDevice(string deviceId);
        string GetAxisIdByDevice(string deviceId);
        string GetDeviceIdByArticleContainer(string containerId);
        IAxis CreateAxisInGroup(string groupId);
        IMultiAxis CreateMultiAxisInGroup(string groupId, IReadOnlyList<string> axisIds, string name, MultiAxisGroupKind multiAxisGroupKind, IReadOnlyList<AxisTransformResult> axisTransformResults);
        /// <summary>
        /// Unlike CreateAxisInGroup, this runs on a caller-supplied IGraph and returns
        /// IReadOnlyExtensibleGroup rather than IAxis.
        /// </summary>
        IReadOnlyExtensibleGroup CreateAxisInGroupWithinTransaction(string groupId, IGraph graph);
        void RemoveAxis(string axisId);

        IEnumerable<IDCLink> GetDCLinksInProject();
        IDCLink GetDCLinkById(string deviceId);
        IDCLink GetDCLinkByDevice(string deviceId);
        IDCLink GetDCLinkByCsmId(string deviceId);
        void DeleteDCLink(string groupId);
        IControlSupplyModule GetCsmById(string deviceId);
        void ClearAllStorageContents(IEnumerable<string> listTypeIDs);

        void SetDriveOverviewFilter(IList<string> filteredIDs);

        void DuplicateAxisInSourceAxisGroup(IAxis sourceAxis, string targetGroupId);

        /// <summary>
        /// Redeclares the base property with a setter and the writable IProjectSettings type, which
        /// is what makes SaveSetting reachable.
        /// </summary>
        IProjectSettings ProjectSettings { get; set; }
        void SetSelectedDeviceIdOnDqEditor(string deviceId);
        IReadOnlyDevice GetDeviceById(string deviceId);
        /// <summary>
        /// Tuple element names are not part of the type, so the unnamed pairs from
        /// GetCmcExportTopoNames can be passed here unchanged.
        /// </summary>
        void SetCmcExportUserInput(string controlElectronicsId, IReadOnlyList<(string Id, string Name)> topoNames, bool exportOrderNumbers);
        IDriveCliqAdapter GetDriveCliqAdapter(string deviceId);
    }
}
