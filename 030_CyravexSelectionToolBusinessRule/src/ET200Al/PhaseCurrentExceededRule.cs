/*
 * Applies the shared phase current check to ET200 AL devices, but only after
 * AllAutoRulesCompletedRule is done, so currents are judged on the layout left by the auto rules
 * it waits for.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200Al.Auto;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.ET200Al
{
    /// <summary>
    /// Rule that checks whether the phase current exceeds the maximum.
    /// </summary>
    public class PhaseCurrentExceededRule : BasePhaseCurrentExceededRule
    {
        public override bool When()
        {
            if (!base.When())
                return false;

            // Until that gate is done, When returns false.
            if (this.IsDone<AllAutoRulesCompletedRule>())
                return IterateDevices(d => d.DeviceTypeId == "ET200_AL");

            return false;
        }
    }
}
