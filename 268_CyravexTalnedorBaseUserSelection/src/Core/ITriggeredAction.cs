using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Core;

public interface ITriggeredAction
{
    /// <summary>
    ///     Indicates whether this action should only be executed if the user was the one changing the options.
    /// </summary>
    bool ExecuteOnlyOnUserChange { get; }

    /// <summary>
    /// Presumably runs regardless of Triggers; the exact rule lives in the executing code.
    /// </summary>
    bool RunAlways { get; }

    /// <summary>
    /// Names of options whose change causes Execute to run.
    /// </summary>
    IEnumerable<string> Triggers { get; }
    void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions);
}
