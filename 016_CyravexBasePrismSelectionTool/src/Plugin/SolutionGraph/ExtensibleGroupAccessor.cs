/*
 * Gives plugin code read and write access to an extensible group node of the solution graph.
 * Queries ask GraphServices.SolutionGraph for this group's direct children and wrap each one in a
 * new accessor. Removals do the reverse: they unwrap the accessors to their graph nodes before
 * calling SolutionGraph.Remove. Device and group creation go to the inherited Implementation,
 * property edits to the inherited Properties, and renaming to the inherited Name, so this class
 * adds a write surface over state the base accessor holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;

/// <summary>
/// Provides writable access to an extensible group of the solution graph.
/// </summary>
/// <seealso cref="ReadOnlyExtensibleGroupAccessor" />
/// <seealso cref="IExtensibleGroup" />
internal class ExtensibleGroupAccessor : ReadOnlyExtensibleGroupAccessor, IExtensibleGroup
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ExtensibleGroupAccessor"/> class.
    /// </summary>
    /// <param name="graphServices">The graph services.</param>
    /// <param name="extensibleGroup">The extensible group.</param>
    public ExtensibleGroupAccessor(IGraphAccessorServices graphServices, ExtensibleGroup extensibleGroup)
        : base(graphServices, extensibleGroup)
    {
    }

    IEnumerable<IGroup> IGroup.GetGroups()
    {
        // Only the direct Project children are returned, each wrapped by the writable factory, so
        // deeper nested groups are not listed here.
        return GraphServices.SolutionGraph.GetDirectChildren<Project>(ExtensibleGroup, false)
            .Select(p => GroupAccessorFactory.Writable(GraphServices, p));
    }

    IGroup IGroup.GetParent()
    {
        var project = GraphServices.SolutionGraph.GetParent<Project>(ExtensibleGroup);
        return GroupAccessorFactory.Writable(GraphServices, project);
    }

    /// <inheritdoc />
    public IDevice CreateDevice(string deviceTypeId, string name)
    {
        return Implementation.CreateDevice(deviceTypeId, name);
    }

    /// <inheritdoc />
    public void Remove(params IReadOnlyArticleContainer[] containers)
    {
        // Cast throws an InvalidCastException as soon as an element is not a
        // ReadOnlyArticleContainerAccessor. The device and group overloads use OfType instead,
        // which skips such elements.
        GraphServices.SolutionGraph.Remove(
            containers.Cast<ReadOnlyArticleContainerAccessor>().Select(a => a.Container));
    }

    /// <inheritdoc />
    public void RemoveProperty(string key)
    {
        Properties.RemoveProperty(key);
    }

    IEnumerable<IDevice> IGroup.GetDevices()
    {
        return ProjectHelper.GetDevices(GraphServices.SolutionGraph, ExtensibleGroup, false)
            .Select(d => new DeviceAccessor(GraphServices, d));
    }

    /// <inheritdoc />
    public void Remove(params IReadOnlyDevice[] devices)
    {
        // The check covers both a null array and any null element, and in either case it reports
        // the whole parameter.
        if (devices == null || devices.Any(d => d == null))
        {
            throw new ArgumentNullException(nameof(devices));
        }

        // OfType passes on only accessors that carry a graph Device; other IReadOnlyDevice
        // implementations are skipped without an error.
        GraphServices.SolutionGraph.Remove(devices.OfType<ReadOnlyDeviceAccessor>().Select(d => d.Device));
    }

    /// <inheritdoc />
    public void Remove(params IReadOnlyGroup[] groups)
    {
        // Each group is unwrapped through IReadOnlyGroupImplementation to its Project node, and
        // groups that do not implement it are skipped.
        GraphServices.SolutionGraph.Remove(groups.OfType<IReadOnlyGroupImplementation>().Select(g => g.Project));
    }

    /// <inheritdoc />
    public IDevice CreateDevice(PluginDeviceType deviceType, string name)
    {
        // Both checks run before the device type is reduced to its id and handed to the string
        // overload.
        ArgumentNullException.ThrowIfNull(deviceType, nameof(deviceType));

        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentException("Invalid device name", nameof(name));
        }

        return CreateDevice(deviceType.DeviceTypeId, name);
    }

    IEnumerable<IArticleContainer> IExtensibleGroup.GetContainers()
    {
        return GraphServices.SolutionGraph.GetDirectChildren<ArticleContainer>(ExtensibleGroup, false)
            .Select(c => new ArticleContainerAccessor(GraphServices, c));
    }

    /// <inheritdoc />
    public IArticleContainer CreateContainer(string containerType)
    {
        // A null or empty type is rejected, and the exception message is the parameter name.
        if (string.IsNullOrEmpty(containerType))
        {
            throw new ArgumentException(nameof(containerType));
        }

        // The helper creates the container as a child of this group in the graph, and the result
        // is wrapped for the caller.
        var container = ProjectHelper.CreateArticleContainer(GraphServices.SolutionGraph, ExtensibleGroup,
            containerType);
        return new ArticleContainerAccessor(GraphServices, container);
    }

    /// <inheritdoc />
    public IGroup CreateGroup(string name)
    {
        return Implementation.CreateGroup(name);
    }

    /// <inheritdoc />
    public IExtensibleGroup CreateGroup(string name, ExtensibleGroupType groupType)
    {
        return Implementation.CreateGroup(name, groupType);
    }

    /// <inheritdoc />
    public IExtensibleGroup CreateGroup(string name, string groupTypeId)
    {
        return Implementation.CreateGroup(name, groupTypeId);
    }

    /// <inheritdoc />
    public void SetProperty(string key, string value)
    {
        Properties.SetProperty(key, value);
    }

    /// <inheritdoc />
    public void SetName(string name)
    {
        Name = name;
    }

    /// <inheritdoc />
    public ILogicalConnection LogicalConnectTo(IReadOnlyAccessor target, Guid connectionTypeId, ConnectionType type)
    {
        // This accessor is passed as the source end of the new connection.
        return LogicalConnectionHelper.Connect(this, target, connectionTypeId, type, GraphServices);
    }
}
