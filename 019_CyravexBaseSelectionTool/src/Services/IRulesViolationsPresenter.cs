/*
 * Declares a presenter that shows a set of rule constraint violations together with the
 * Identifiable they belong to.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.Base.SelectionTool.Services;

public interface IRulesViolationsPresenter
{
    void Show(
        Identifiable identifiable, 
        IEnumerable<RuleConstraintViolation> ruleConstraintViolations);
}
