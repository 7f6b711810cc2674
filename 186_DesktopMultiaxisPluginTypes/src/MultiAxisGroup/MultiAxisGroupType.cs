/*
 * Describes the multi-axis group type for the project tree. It supplies the group's icon, execute
 * handler, permissions and program modules, and puts the add-control-electronics and add-DC-link
 * commands ahead of the default child items. A shared instance is reached through GetInstance. Its
 * injected services must be set before any icon or command is requested, because the icon lookup
 * and the command factories read Resolver and NavigationService directly. Modules collect through
 * SetModules and are exposed unchanged as ProgramModules.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Multiaxis.Plugin.Types.Commands;
using Desktop.Multiaxis.Plugin.Types.ProjectTree;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Multiaxis.Plugin.Types.MultiAxisGroup;

/// <summary>
///     MultiaxisGroup Implementation.
/// </summary>
public sealed class MultiAxisGroupType : ExtensibleGroupTypeBase, ISizerGroup
{
    public static readonly Guid MultiAxisGroupTypeId = Guids4Plugin.MultiAxisGroupTypeId;

    /// <summary>
    /// Backs GetInstance only; the public constructor can still create other instances that share
    /// neither its modules nor its services.
    /// </summary>
    private static MultiAxisGroupType? _instance;
    private readonly List<ProgramModule> _devicePropertiesWithContent;

    public static MultiAxisGroupType GetInstance()
    {
        return _instance ??= new MultiAxisGroupType();
    }

    public MultiAxisGroupType()
    {
        _devicePropertiesWithContent = new List<ProgramModule>();
    }

    public override IEnumerable<ProgramModule> ProgramModules => _devicePropertiesWithContent;
    /// <summary>
    /// Iterator that builds two new command objects and resolves IProject again on every
    /// enumeration, always control electronics first, then DC link.
    /// </summary>
    public IEnumerable<IProjectTreeCommand> Commands
    {
        get
        {
            yield return CreateAddControlElectronicsCommand();
            yield return CreateAddDcLinkCommand();
        }
    }

    /// <summary>
    /// A DC-kind group with three default items yields five: control electronics, DC link, then the
    /// three defaults. Any other group gets only the DC link command before its defaults.
    /// </summary>
    protected override IEnumerable<IProjectTreeItem> CustomizeSubTree(IReadOnlyExtensibleGroup group, IReadOnlyGraph graph,
        IEnumerable<IProjectTreeItem> defaultSubTree)
    {
        ArgumentNullException.ThrowIfNull(group);
        var allCommands = new List<IProjectTreeItem>();

        if (group.IsMultiGroupWithKind(MultiAxisGroupKind.DcGroup))
        {
            allCommands.Add(CreateAddControlElectronicsCommand());
        }
        allCommands.Add(CreateAddDcLinkCommand());
        allCommands.AddRange(defaultSubTree);

        return allCommands;
    }

    /// <summary>
    /// Starts as null-forgiven default, so resolving anything before it is assigned fails with a
    /// null reference.
    /// </summary>
    public IInstanceProvider Resolver { get; set; } = default!;
    public INameService NameService { get; set; } = default!;
    public INavigationService NavigationService { get; set; } = default!;
    public ISizerPluginPopUpService PopupService { get; set; } = default!;
    public Guid TypeId => MultiAxisGroupTypeId;
    protected override Guid Id => MultiAxisGroupTypeId;

    public override object GetIcon(IReadOnlyExtensibleGroup group)
    {
        return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedPicture("ID_DriveAxis16x16");
    }

    public void SetModules(params PluginModule[] devicePropertiesWithContent)
    {
        // Appends rather than replaces, so passing the same module in two calls lists it twice.
        _devicePropertiesWithContent.AddRange(devicePropertiesWithContent);
    }

    public override IProjectTreeExecuteHandler GetTreeExecuteHandler(IReadOnlyExtensibleGroup group)
    {
        return new MultiAxisProjectTreeExecuteHandler();
    }

    public override IExtensibleGroupPermission ProjectTreePermissions(IReadOnlyExtensibleGroup group)
    {
        return new MultiAxisPermission();
    }

    private AddControlElectronicsCommand CreateAddControlElectronicsCommand()
    {
        var project = Resolver.Resolve<IProject>();
        return new AddControlElectronicsCommand(project, NavigationService);
    }

    private AddDcLinkCommand CreateAddDcLinkCommand()
    {
        var project = Resolver.Resolve<IProject>();
        return new AddDcLinkCommand(project, NavigationService);
    }
}
