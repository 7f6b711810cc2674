/*
 * Describes a project-tree group type that returns a fixed folder icon, an empty command set, a
 * default execute handler and per-group permissions. Program modules are collected through
 * SetModules and exposed through ProgramModules. GetInstance lazily creates one shared instance.
 * The service properties are filled in from outside.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons.InstanceProvider;

namespace Desktop.DCLink.PlugIn.Types.CsmGroup;

public sealed class CsmGroupType : ExtensibleGroupTypeBase, ISizerGroup
{
    public INameService NameService { get; set; } = default!;
    public INavigationService NavigationService { get; set; } = default!;
    public ISizerPluginPopUpService PopupService { get; set; } = default!;
    /// <summary>
    /// Stays null until assigned, so it must be set before GetIcon runs.
    /// </summary>
    public IInstanceProvider Resolver { get; set; } = default!;
    private readonly List<ProgramModule> _programModules;

    public static readonly Guid GroupTypeId = Guids4Plugin.CsmGroupTypeId;

    public Guid TypeId => GroupTypeId;

    protected override Guid Id => GroupTypeId;

    private static CsmGroupType? _instance;

    public override IEnumerable<ProgramModule> ProgramModules => _programModules;

    /// <summary>
    /// The group offers no tree commands of its own.
    /// </summary>
    public IEnumerable<IProjectTreeCommand> Commands => Enumerable.Empty<IProjectTreeCommand>();

    public CsmGroupType()
    {
        _programModules = new List<ProgramModule>();
    }

    public static CsmGroupType GetInstance()
    {
        // The first call creates the shared instance and later calls return it. This path assigns
        // none of the service properties.
        return _instance ?? (_instance = new CsmGroupType());
    }

    public override object GetIcon(IReadOnlyExtensibleGroup group)
    {
        // The group argument is ignored, so every group gets the same picture.
        return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedPicture("ID_iconTSTFolder", CultureInfo.InvariantCulture);
    }

    public void SetModules(params PluginModule[] devicePropertiesWithContent)
    {
        // Each call appends and keeps duplicates, and nothing here ever removes modules.
        _programModules.AddRange(devicePropertiesWithContent);
    }

    public override IProjectTreeExecuteHandler GetTreeExecuteHandler(IReadOnlyExtensibleGroup group)
    {
        // Each call returns a new handler rather than sharing one.
        return new DefaultTreeExecuteHandler();
    }

    public override IExtensibleGroupPermission ProjectTreePermissions(IReadOnlyExtensibleGroup group)
    {
        return new CsmGroupPermissions(group);
    }
}
