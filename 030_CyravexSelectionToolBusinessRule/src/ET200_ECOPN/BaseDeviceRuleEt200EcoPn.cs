/*
 * Abstract base for ET200_ECOPN check rules. When passes only after the base checks succeed and
 * the ECOPN AllAutoRulesCompletedRule, imported from the Auto namespace, is done.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200_ECOPN.Auto;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ECOPN
{
    public abstract class BaseDeviceRuleEt200EcoPn : BaseDeviceRule
    {
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (!IsDone<AllAutoRulesCompletedRule>())
            {
                return false;
            }

            return true;
        }
    }
}
