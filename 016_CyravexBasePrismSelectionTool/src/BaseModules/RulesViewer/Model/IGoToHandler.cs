/*
 * Pairs a rule violation with the objects a go-to action should navigate to, identified by string
 * ids.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

using Cyravex.Graph;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Model
{

    internal interface IGoToHandler
    {
        IEnumerable<IIdentifiable<string>> GetGoToObjects();
        RuleConstraintViolation GetViolation();
    }
}
