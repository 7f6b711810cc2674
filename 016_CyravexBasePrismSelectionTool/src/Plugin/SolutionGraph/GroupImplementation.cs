/*
 * Creates child devices and child groups under one parent project and hands back writable
 * accessors for them. Every creation follows the same order: check the arguments, build the model
 * object through SolutionFactory, stamp it with the default editor from the app settings, attach
 * it to the parent project in the solution graph, and only then wrap it. The graph services and
 * the parent project are fixed at construction and shared by all calls.
 */
using System;
using System.Runtime.CompilerServices;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;

internal class GroupImplementation
{
    private readonly IGraphAccessorServices _graphServices;
    private readonly Project _project;

    public GroupImplementation(IGraphAccessorServices graphServices, Project project)
    {
        _graphServices = graphServices;
        _project = project;
    }

    public IDevice CreateDevice(string deviceTypeId, string name)
    {
        ValidateRequired(deviceTypeId);
        ValidateRequired(name, checkWhitespace: true);
        var device = SolutionFactory.CreateDevice(name, deviceTypeId);
        // The editor is stamped before the device is added to the graph, so it is already set when
        // the device joins the project.
        SetEditor(device);
        ProjectHelper.AddDevice(_graphServices.SolutionGraph, _project, device);
        return new DeviceAccessor(_graphServices, device);
    }

    public IGroup CreateGroup(string name)
    {
        ValidateRequired(name, checkWhitespace: true);
        var subProject = SolutionFactory.CreateProject(name);
        SetEditor(subProject);
        ProjectHelper.AddProject(_graphServices.SolutionGraph, _project, subProject);
        // A plain project is returned through the factory, which decides between the extensible
        // and the plain accessor by runtime type.
        return GroupAccessorFactory.Writable(_graphServices, subProject);
    }

    public IExtensibleGroup CreateGroup(string name, ExtensibleGroupType groupType)
    {
        // The group type is checked for null here because its InternalId is read on the next line,
        // before the shared helper runs.
        ValidateRequired(groupType);
        return CreateExtensibleGroupInternal(name, groupType.InternalId);
    }

    public IExtensibleGroup CreateGroup(string name, string groupTypeId)
    {
        ValidateRequired(groupTypeId, checkWhitespace: true);
        return CreateExtensibleGroupInternal(name, groupTypeId);
    }

    /// <summary>
    /// CallerArgumentExpression fills paramName with the caller's argument text, so
    /// ValidateRequired(name, checkWhitespace: true) reports "name". Null is rejected for any
    /// value; the empty or whitespace check applies only when the flag is set and the value is a
    /// string.
    /// </summary>
    private static void ValidateRequired(object? value,
        [CallerArgumentExpression(nameof(value))] string paramName = "",
        bool checkWhitespace = false)
    {
        if (value == null)
        {
            throw new ArgumentNullException(paramName, $"Parameter '{paramName}' must not be null.");
        }

        if (checkWhitespace && value is string stringValue && string.IsNullOrWhiteSpace(stringValue))
        {
            throw new ArgumentException($"Parameter '{paramName}' must not be empty or whitespace.", paramName);
        }
    }

    /// <summary>
    /// Both public overloads that take a group type end here. The name check is done here so that
    /// it covers both overloads.
    /// </summary>
    private IExtensibleGroup CreateExtensibleGroupInternal(string name, string groupTypeId)
    {
        ValidateRequired(name, checkWhitespace: true);
        var subProject = SolutionFactory.CreateExtensibleGroup(name, groupTypeId);
        SetEditor(subProject);
        ProjectHelper.AddProject(_graphServices.SolutionGraph, _project, subProject);
        // The extensible accessor is built directly, since the caller needs the IExtensibleGroup
        // return type.
        return new ExtensibleGroupAccessor(_graphServices, subProject);
    }
    
    private void SetEditor(Identifiable identifiable)
    {
        identifiable.SetProperty("Editor", _graphServices.AppSettings.DefaultEditorUser, true);
    }
}
