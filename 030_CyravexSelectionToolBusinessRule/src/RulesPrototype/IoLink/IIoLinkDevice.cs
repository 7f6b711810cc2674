/*
 * An IO-Link device as a business object, with all its modules and GetMasterModule for the master
 * module.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.IoLink;

internal interface IIoLinkDevice : IBusinessObject
{
    IEnumerable<IModule> Modules { get; }

    IModule GetMasterModule();
}
