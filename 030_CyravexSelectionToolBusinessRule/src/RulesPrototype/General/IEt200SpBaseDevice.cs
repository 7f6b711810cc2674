/*
 * Base for both IEt200SpDevice and IEt200SpHaDevice. It adds the default base unit MLFB for a 20
 * mm cover module, which depends on whether the module sits in an Ex group, and the universal
 * power cable for a reverse-starter ILM.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

internal interface IEt200SpBaseDevice : IWithPluggedModulesDevice
{
    string GetDefaultBaseUnitMlfbFor20MmCoverModule(bool isPluggedInExGroup);

    string GetUniversalPowerCableForReverseStarterIlm();
}
