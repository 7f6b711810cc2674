/*
 * An interface module of an ET200SP HA device, with flags for redundant, dummy and initialized, of
 * which only IsInitialized is settable. CreateMatchingRedundantIm builds the redundant counterpart
 * of this module.
 */
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa;

public interface IEt200SpHaInterfaceModule : IModule
{
    bool IsRedundant { get; }
    bool IsDummy { get; }
    bool IsInitialized { get; set; }
    IEt200SpHaInterfaceModule CreateMatchingRedundantIm();
}
