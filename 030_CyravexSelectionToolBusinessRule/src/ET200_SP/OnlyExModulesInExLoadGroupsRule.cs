namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.SelectionTool.Business.Rules.Base;

    /// <summary>
    /// Represents a rule that determines if only ex modules have been set within ex-load-groups.
    /// </summary>
    public class OnlyExModulesInExLoadGroupsRule : BaseOnlyExModulesInExLoadGroupsRule
    {
        /// <inheritdoc />
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Limits the shared ex-module check to ET200_SP devices.
            return this.IterateDevices(d => d.DeviceTypeId == "ET200_SP");
        }
    }
}
