/*
 * Exposes one Project node of the solution graph as an editable group, on top of the read-only
 * base class. Some edits go straight to the shared SolutionGraph held by GraphServices, and others
 * are passed on to Implementation. Child devices, child groups and the parent are wrapped in new
 * writable accessors whenever they are read, so callers can keep editing what they get back.
 */
using Cyravex;
using Cyravex.Plugin;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    class GroupAccessor : ReadOnlyGroupAccessor, IGroup
    {
        public GroupAccessor(IGraphAccessorServices graphServices, Project project) : base(graphServices, project)
        {

        }

        IEnumerable<IDevice> IGroup.GetDevices()
        {
            // Each device found under this project is wrapped in a fresh DeviceAccessor that
            // shares the same GraphServices.
            return ProjectHelper.GetDevices(GraphServices.SolutionGraph, Project, false).Select(d => new DeviceAccessor(GraphServices, d));
        }

        public IDevice CreateDevice(PluginDeviceType deviceType, string name)
        {
            // This overload checks the device type and name, then hands only DeviceTypeId to the
            // string overload below.
            ArgumentNullException.ThrowIfNull(deviceType, nameof(deviceType));
            if (String.IsNullOrEmpty(name))
                throw new ArgumentException("Invalid device name", nameof(name));

            return CreateDevice(deviceType.DeviceTypeId, name);
        }

        public IDevice CreateDevice(string deviceTypeId, string name) => Implementation.CreateDevice(deviceTypeId, name);

        public IGroup CreateGroup(string name) => Implementation.CreateGroup(name);

        public IExtensibleGroup CreateGroup(string name, ExtensibleGroupType groupType) => Implementation.CreateGroup(name, groupType);

        public IExtensibleGroup CreateGroup(string name, string groupTypeId) => Implementation.CreateGroup(name, groupTypeId);

        public void Remove(params IReadOnlyDevice[] devices)
        {
            // A null array or any null entry throws; entries that are not ReadOnlyDeviceAccessor
            // are filtered out by OfType and removed from nothing.
            if (devices == null || devices.Any(d => d == null))
                throw new ArgumentNullException(nameof(devices));

            GraphServices.SolutionGraph.Remove(devices.OfType<ReadOnlyDeviceAccessor>().Select(d => d.Device));
        }

        public void Remove(params IReadOnlyGroup[] groups)
        {
            // Only groups implementing IReadOnlyGroupImplementation are kept, and their underlying
            // Project nodes are removed from the graph.
            GraphServices.SolutionGraph.Remove(groups.OfType<IReadOnlyGroupImplementation>().Select(g => g.Project));
        }

        IEnumerable<IGroup> IGroup.GetGroups()
        {
            // Children are wrapped by the Writable factory, so nested groups keep the editing
            // methods.
            return GraphServices.SolutionGraph.GetDirectChildren<Project>(Project, false).Select(p => GroupAccessorFactory.Writable(GraphServices, p));
        }

        IGroup IGroup.GetParent()
        {
            var parent = GraphServices.SolutionGraph.GetParent<Project>(Project);
            return GroupAccessorFactory.Writable(GraphServices, parent);
        }

        public void RemoveProperty(string key)
        {
            Properties.RemoveProperty(key);
        }

        public void SetProperty(string key, string value)
        {
            Properties.SetProperty(key, value);
        }

        public void SetName(string name)
        {
            Name = name;
        }

        public ILogicalConnection LogicalConnectTo(IReadOnlyAccessor target, Guid connectionTypeId, ConnectionType type)
        {
            // This group is passed as the source, so the new logical connection runs from it to
            // the target.
            return LogicalConnectionHelper.Connect(this, target, connectionTypeId, type, GraphServices);
        }
    }
}
