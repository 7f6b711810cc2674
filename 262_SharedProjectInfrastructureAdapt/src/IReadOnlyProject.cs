/*
 * Gives read access to a project: its name and group, axes, multi-axis groups, DC links and their
 * supply modules, motion controllers, devices, parent relations and settings, and it exposes the
 * control electronics adapter. Most results come back as read-only interfaces. Events let
 * subscribers follow the creation or removal of axes, networks, groups, DC links and 24V power
 * supplies, and changes to sorting, filtering, names, motion controllers and device attributes.
 */
using System;
using System.Collections.Generic;

using Cyravex.Plugin;

using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Multiaxis.Adapter.Interfaces;
using Shared.DQ.Infrastructure.Adapter.Interfaces;

namespace Shared.Project.Infrastructure.Adapter.Interfaces
{
    public interface IReadOnlyProject:ITstListener, IProjectAccessorForDMM
    {
        string GetProjectName();
        string GetProjectGroupId();
        IReadOnlyList<(string, string)> GetCmcExportTopoNames(IReadOnlyList<string> axisIds);

        IEnumerable<IReadOnlyAxis> GetAxes();
        IEnumerable<IReadOnlyMultiAxis> GetMultiAxes();
        IReadOnlyAxis GetAxis(string axisId);
        IReadOnlyMultiAxis GetMultiAxis(string multiAxisGroupId);
        IReadOnlyMultiAxis GetMultiAxisByChildGroup(string childId);
        IReadOnlyMultiAxis GetMultiAxisByChildGroupReq(string childId);
        IReadOnlyAxis GetAxisByDevice(string deviceId);
        string GetDeviceIdByArticleContainer(string containerId);
        string GetAxisIdByDevice(string deviceId);
        IEnumerable<GroupInfo> GetGroups();
        MotionControlInfo GetMotionControlFromAxis(string axisId);
        IEnumerable<MotionControlInfo> GetMotionControllers();
        /// <summary>
        /// The count narrows to one AxisType and returns an int, while GetConnectedAxes returns
        /// AxisType and SafetyFunctions pairs for the same motion controller device id.
        /// </summary>
        int GetConnectedAxesCount(string motionControlDevId, AxisType axisType);
        IEnumerable<(AxisType, SafetyFunctions)> GetConnectedAxes(string motionControlDevId);
        string GetConnectedAxisId(IReadOnlyAxis axis);
        IEnumerable<IReadOnlyDCLink> GetDCLinksInProject();
        IReadOnlyDCLink GetDCLinkAfterDelete(string groupId);
        IReadOnlyDCLink GetDCLinkById(string deviceId);
        IReadOnlyDCLink GetDCLinkByDevice(string deviceId);
        IEnumerable<IReadOnlyDCLink> GetDCLinksInGroup(string groupId);
        IReadOnlyControlSupplyModule GetCsmById(string deviceId);
        IDCLink GetDCLinkByCsmId(string deviceId);
        IReadOnlyDevice GetDeviceByArticleContainer(string articleContainerId);
        IEnumerable<string> GetAxisIdByArticleContainer(string articleContainerId);

        IReadOnlyProjectSettings ProjectSettings { get; }
        /// <summary>
        /// Returns the full control electronics adapter, write members included, even through this
        /// read-only view.
        /// </summary>
        IControlElectronicsAdapter ControlElectronics { get; }
        string GetSelectedDeviceIdOnDqEditor();

        IEnumerable<string> GetAxisIdsFromScopeOfGroup(string groupId);
        string GetParentOfDevice(string deviceId);
        string GetParentOfGroup(string groupId);

        string GetParentId(DriveCliqEndpoint endpoint);
        IReadOnlyDriveCliqAdapter GetDriveCliqAdapter(string deviceId);
        bool IsDeviceStillExists(string deviceId);

        string GetTstVersion();

        /// <summary>
        /// ObjectExistenceEventHandler events cover creation and removal,
        /// AttributeChangedEventHandler events cover attribute changes, and the plain EventHandler
        /// events carry only EventArgs.
        /// </summary>
        event ObjectExistenceEventHandler AxisCreatedOrRemoved;
        event ObjectExistenceEventHandler NetworkCreatedOrRemoved;
        event ObjectExistenceEventHandler GroupCreatedOrRemoved;
        event EventHandler NetworkChanged;
        event EventHandler SortingChanged;
        event EventHandler DriveOverviewFilterChanged;
        event ObjectExistenceEventHandler DCLinkCreatedOrRemoved;
        event EventHandler DcLinkNameChanged;
        event AttributeChangedEventHandler AnyDeviceChanged;

        event ObjectExistenceEventHandler PowerSupply24VCreatedOrRemoved;
        event AttributeChangedEventHandler MotionControllerChanged;
}
}
