/*
 * Runs the inherited load group current check for ET200_SP_HA once AllAutoRulesCompletedRule is
 * done. It marks itself done and returns true without using the IterateDevices result, and it
 * creates its device type with ET200_SP_HA as both arguments.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA
{
    public class LoadGroupCurrentExceededRule : BaseLoadGroupCurrentExceededRule
    {
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (!this.IsDone<AllAutoRulesCompletedRule>())
            {
                return false;
            }

            IterateDevices(d => "ET200_SP_HA" == d.DeviceTypeId);
            MarkAsDone<LoadGroupCurrentExceededRule>();
            return true;
        }

        protected override DeviceType GetDeviceType()
        {
            return SolutionFactory.CreateDeviceType("ET200_SP_HA", "ET200_SP_HA");
        }
    }
}
