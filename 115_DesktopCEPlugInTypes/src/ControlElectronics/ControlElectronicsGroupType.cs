/*
 * Provides the single project-tree group type for control electronics and shapes its subtree:
 * devices are kept except 24V control electronics, integrated control units are moved to the
 * front, and an add-control-unit command is placed above them. The service properties are assigned
 * after construction and start as null-forgiving nulls, so Resolver and NavigationService must be
 * set before GetIcon, Commands or CustomizeSubTree run. SetModules fills the list exposed as
 * ProgramModules. Each call for a tree execute handler or permissions returns a new object.
 */
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.CE.PlugIn.Types.ControlElectronics;

/// <summary>   Tree type of the bundled control group.  Holds all control electronics and the
/// integrated control units. </summary>
public class ControlElectronicsGroupType : ExtensibleGroupTypeBase, ISizerGroup
{
    public const string GroupTypeShortTextId = "ID_ControlElectronics";
    public static readonly Guid ControlElectronicsGroupTypeId = Guids4Plugin.ControlElectronicsGroupTypeId;
    private readonly List<ProgramModule> _programModules;
    /// <summary>
    /// Holds the one instance that GetInstance creates on first call and returns afterwards; the
    /// constructor is private, so this is the only way to get one.
    /// </summary>
    private static ControlElectronicsGroupType? _instance;

    /// <inheritdoc />
    public override IEnumerable<ProgramModule> ProgramModules => _programModules;

    /// <inheritdoc />
    public INameService NameService { get; set; } = null!;

    /// <inheritdoc />
    public INavigationService NavigationService { get; set; } = null!;

    /// <inheritdoc />
    public ISizerPluginPopUpService PopupService { get; set; } = null!;

    /// <inheritdoc />
    public IInstanceProvider Resolver { get; set; } = null!;

    /// <inheritdoc />
    public IStatisticService StatisticService { get; set; } = null!;

    /// <inheritdoc />
    public IPersistentStorage StorageService { get; set; } = null!;

    /// <inheritdoc />
    protected override Guid Id => ControlElectronicsGroupTypeId;

    /// <inheritdoc />
    public Guid TypeId => ControlElectronicsGroupTypeId;

    /// <inheritdoc />
    public IEnumerable<IProjectTreeCommand> Commands
    {
        // Each enumeration builds a new command, resolving the project through Resolver at that
        // moment.
        get { yield return CreateAddControlUnitCommand(); }
    }

    /// <summary>   Gets an instance of this class. </summary>
    ///
    /// <returns>   The instance. </returns>
    public static ControlElectronicsGroupType GetInstance() => _instance ??= new ControlElectronicsGroupType();

    private ControlElectronicsGroupType()
    {
        _programModules = new List<ProgramModule>();
    }

    /// <inheritdoc />
    public override object? GetIcon(IReadOnlyExtensibleGroup group)
    {
        return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedPicture("ID_CE_Group", CultureInfo.InvariantCulture);
    }

    /// <inheritdoc />
    public void SetModules(params PluginModule[] devicePropertiesWithContent)
    {
        // Appends rather than replaces, so repeated calls accumulate modules and duplicates are
        // kept.
        _programModules.AddRange(devicePropertiesWithContent);
        // Shrinks the list's capacity to its current count.
        _programModules.TrimExcess();
    }

    /// <inheritdoc />
    protected override IEnumerable<IProjectTreeItem> CustomizeSubTree(
        IReadOnlyExtensibleGroup group,
        IReadOnlyGraph graph,
        IEnumerable<IProjectTreeItem> defaultSubTree)
    {
        ArgumentNullException.ThrowIfNull(group, nameof(group));

        var result = new List<IProjectTreeItem>();

        // OfType drops every non-device item, and OrderByDescending on a bool puts true first
        // while keeping the original order within each group, e.g. A(false), B(true), C(false)
        // becomes B, A, C.
        var devices = defaultSubTree
            .OfType<IProjectTreeDevice>()
            .Where(IsNotControlElectronics24V())
            .OrderByDescending(d => d.IsIntegratedCu())
            .ToArray();

        result.AddRange(devices);
        // Inserting at index 0 after AddRange makes the command the first item, above all devices.
        result.Insert(0, CreateAddControlUnitCommand());

        return result;
    }

    private AddControlUnitCommand CreateAddControlUnitCommand() =>
        new AddControlUnitCommand(Resolver.Resolve<IProject>(), NavigationService);

    /// <inheritdoc />
    public override IProjectTreeExecuteHandler GetTreeExecuteHandler(IReadOnlyExtensibleGroup group)
    {
        return new ControlElectronicsProjectTreeExecuteHandler();
    }

    /// <inheritdoc />
    public override IExtensibleGroupPermission ProjectTreePermissions(IReadOnlyExtensibleGroup group)
    {
        return new ControlElectronicsPermission(group);
    }

    private static Func<IProjectTreeDevice, bool> IsNotControlElectronics24V()
    {
        #region Constants

        // The Guid is turned into a string because DeviceTypeId is compared as a string.
        var controlElectronics24vDeviceTypeId = Guids4Plugin.Ce24VDeviceTypeId.ToString();

        #endregion

        // The string inequality test is ordinal and case-sensitive.
        return treeDevice => treeDevice.Device.DeviceType.DeviceTypeId != controlElectronics24vDeviceTypeId;
    }
}
