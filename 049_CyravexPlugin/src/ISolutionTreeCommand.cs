// A command that a plug-in offers in the solution tree, with its own icon (written from its caller: 080's ProjectNavigationObjectFactory
// and PluginSolutionTreeCommand, which read Command, TextId, Icon and IsVisible).
using System.Windows.Input;
using JetBrains.Annotations;

namespace Cyravex.Plugin;

[PublicAPI]
public interface ISolutionTreeCommand : IProjectTreeItem
{
    ICommand Command { get; }
}
