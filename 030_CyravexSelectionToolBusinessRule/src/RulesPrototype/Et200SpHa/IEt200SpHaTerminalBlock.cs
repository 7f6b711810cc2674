/*
 * A terminal-block accessory of an ET200SP HA device. It has flags for IsDSub, pseudo article,
 * redundant and infeed, plus the plugged module it belongs to. Two lookups return the MLFB of the
 * closest terminal block with infeed and the redundant right-half block within a given device.
 */
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa;

internal interface IEt200SpHaTerminalBlock : IAccessory
{
    bool IsDSub { get; }
    bool IsPseudoArticle { get; }
    bool IsRedundant { get; }
    bool WithInfeed { get; }
    IPluggedModule Module { get; }

    string GetClosestTerminalBlockWithInfeedMlfb();

    IEt200SpHaTerminalBlock GetRedundantRightHalfTerminalBlock(IEt200SpHaDevice device);
}
