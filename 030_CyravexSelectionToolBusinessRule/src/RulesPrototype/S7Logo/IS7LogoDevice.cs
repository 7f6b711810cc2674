/*
 * Describes a device for rules as a business object that exposes the modules it holds as a plain
 * sequence.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.S7Logo;

internal interface IS7LogoDevice : IBusinessObject
{
    IEnumerable<IModule> Modules { get; }
}
