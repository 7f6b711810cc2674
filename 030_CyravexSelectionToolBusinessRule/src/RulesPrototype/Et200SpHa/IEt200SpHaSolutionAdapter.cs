/*
 * Builds ET200SP HA wrappers from solution-model objects. It creates an interface module from a
 * model Module, a null interface module where none exists, and a terminal block from an Accessory
 * bound to its plugged module. The using aliases fix Module and Accessory to the model types.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Module = Cyravex.Business.SelectionTool.Model.Module;
using Accessory = Cyravex.Business.SelectionTool.Model.Accessory;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa;

internal interface IEt200SpHaSolutionAdapter
{
    IEt200SpHaInterfaceModule CreateInterfaceModule(Module module);
    IEt200SpHaInterfaceModule CreateNullInterfaceModule();
    IEt200SpHaTerminalBlock CreateTerminalblock(Accessory terminalBlock, IPluggedModule module);
}
