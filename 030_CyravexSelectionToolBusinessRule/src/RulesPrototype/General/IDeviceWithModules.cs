/*
 * A device that exposes every one of its modules as a single sequence.
 */
namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

internal interface IDeviceWithModules
{
    IEnumerable<IModule> AllModules { get; }
}
