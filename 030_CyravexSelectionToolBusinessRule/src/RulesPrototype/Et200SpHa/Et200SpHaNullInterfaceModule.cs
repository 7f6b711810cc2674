/*
 * Null object for a missing interface module. It is never redundant or a dummy, and it always
 * reports itself as initialized.
 */
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa;

internal class Et200SpHaNullInterfaceModule : NullModule, IEt200SpHaInterfaceModule
{
    public bool IsRedundant => false;

    public bool IsDummy => false;

    // should never be written back to artifact, only read out
    public bool IsInitialized
    {
        get => true;
        set { }
    }

    /// <summary>
    /// Hands back another null module, so callers can chain calls without null checks.
    /// </summary>
    public IEt200SpHaInterfaceModule CreateMatchingRedundantIm()
    {
        return new Et200SpHaNullInterfaceModule();
    }
}
