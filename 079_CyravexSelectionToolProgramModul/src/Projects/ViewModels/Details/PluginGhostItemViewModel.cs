/*
 * Plugin variant of the placeholder item. Instead of the built-in new device, new group and paste
 * entries, it lists the commands that the group's plugin type offers for the project view.
 */
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using Cyravex.SelectionTool.Program.Modules.Projects.Model;
using Cyravex.SelectionTool.Program.Modules.Projects.ValueObjects;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using ExtensibleGroup = Cyravex.Business.SelectionTool.Model.ExtensibleGroup;

namespace Cyravex.SelectionTool.Program.Modules.Projects.ViewModels.Details
{
  internal class PluginGhostItemViewModel : GhostItemViewModel
  {
    private readonly ExtensibleGroup _group;
    private readonly IExtensibleGroupRepository _repository;
    private readonly IPluginGraphAccessorFactory _graphAccessorFactory;

    public PluginGhostItemViewModel(ExtensibleGroup group, IExtensibleGroupRepository repository, IPluginGraphAccessorFactory graphAccessorFactory, IPopupService popupService)
      : base(popupService)
    {
      _group = group;
      _repository = repository;
      _graphAccessorFactory = graphAccessorFactory;
    }

    /// <summary>
    /// Replaces the base entries entirely. If the group has no registered type or the type returns
    /// no sub-tree, the item gets no commands.
    /// </summary>
    protected override void AddCommands()
    {
      var type = _repository.GetGroupType(_group);
      if (null == type)
      {
        return;
      }
      var accessor = (IReadOnlyExtensibleGroup)_graphAccessorFactory.CreateAccessor(_group);
      var graph = _graphAccessorFactory.CreateReadOnlyGraph();
      var subTree = type.GetProjectSubTree(accessor, graph);
      if (null == subTree)
      {
        return;
      }
      // Only command items whose Locations flags include ProjectView are added; other tree items
      // and commands for other locations are skipped.
      foreach (var command in subTree.Items.OfType<IProjectTreeCommand>().Where(c => c.Locations.HasFlag(CommandLocations.ProjectView)))
      {
        AllCommands.Add(CommandFactory.Create(command, accessor));
      }
    }
  }
}
