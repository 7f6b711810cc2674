namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.SelectionTool.Business.Rules.Base;

    /// <summary>
    /// Represents a rule that determines if ex-load-groups have been set after an ex-load-group.
    /// </summary>
    public class OnlyExLoadGroupsAfterExLoadGroupRule : BaseOnlyExLoadGroupsAfterExLoadGroupRule
    {
        /// <inheritdoc />
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Limits the shared ex load-group order check to ET200_SP devices.
            return this.IterateDevices(d => d.DeviceTypeId == "ET200_SP");
        }
    }
}
