/*
 * Runs a graph action by wrapping it in a PluginDelegateCommand and executing it with a null
 * parameter.
 */
using Microsoft.AspNetCore.Mvc;

namespace Cyravex.Plugin.Cloud;

[PublicAPI]
public abstract class PluginController : ControllerBase {
    protected void ExecuteAction(Action<IGraph> action) {
        var command = new PluginDelegateCommand((graph, _) => action(graph));
        command.Execute(null);
    }
}
