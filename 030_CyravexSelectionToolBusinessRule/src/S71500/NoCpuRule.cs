namespace Cyravex.SelectionTool.Business.Rules.S71500
{
    using System.Linq;
    using Base;

    public class NoCpuRule : BaseNoCpuRule
    {
        #region Public Methods

        /// <summary>
        /// Waits until the auto-selection rules have passed, so a CPU that autoselect would still
        /// add is not reported as missing.
        /// </summary>
        public override bool When()
        {
            return base.When() && FactLocator.Resolve<Rule.Fact.IRulePassedFact<Auto.AllAutoRulesCompletedRule>>(this).Any()    //prevents the rule from being evaluated before the autoselection rules, when the user activated autoselect
                   && IterateDevices(d => "S7_1500" == d.DeviceTypeId);
        }

        #endregion Public Methods
    }
}
