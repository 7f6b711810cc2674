/*
 * An ET200eco PN device as a business object that exposes only its ports.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200EcoPN;

internal interface IEt200EcoPnDevice : IBusinessObject
{
    IEnumerable<Et200EcoPnPort> Ports { get; }
}
