namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Rule;
    using Cyravex.SelectionTool.Business.Rules.Base;

    /// <summary>
    ///     If racks are present for which no modules have been plugged, the rule must report these racks as violation.
    /// </summary>
    public class UnpluggedModulesInDeviceRule : BaseUnpluggedModulesInDeviceRule
    {
        public UnpluggedModulesInDeviceRule()
        {
            RuleType = RuleTypes.Warning;
        }


        /// <summary>
        /// The ET200_SP restriction adds to the conditions of the base rule.
        /// </summary>
        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
