/*
 * Message that names a submodule and the app module it belongs to, so that this submodule can be
 * selected.
 */
using Cyravex.Messaging;

namespace Cyravex.Base.Prism.SelectionTool.Messages;

public class SelectSubmoduleTechMessage : Message
{
    public string AppModule { get; }
    public string SubModuleName { get; }

    /// <summary>
    /// The submodule name comes first in the parameter list, before the module name, in the
    /// opposite order to the properties.
    /// </summary>
    public SelectSubmoduleTechMessage(object sender, string subModuleName, string moduleName) : base(sender)
    {
        SubModuleName = subModuleName;
        AppModule = moduleName;
    }
}
