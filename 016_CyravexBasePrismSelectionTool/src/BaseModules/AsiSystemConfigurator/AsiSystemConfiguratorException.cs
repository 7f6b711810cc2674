// AsiSystemConfiguratorException: the error of the AS-i system configurator (written from its callers, like the other modules' exceptions).
using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator;

public class AsiSystemConfiguratorException : Exception
{
    public AsiSystemConfiguratorException(string message)
        : base(message)
    {
    }
}
