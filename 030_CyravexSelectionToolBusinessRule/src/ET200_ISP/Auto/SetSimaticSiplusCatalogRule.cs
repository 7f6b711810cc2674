/*
 * Applies the inherited catalog-setting auto rule to ET200_ISP devices only. It marks itself done
 * after base.Then, so rules that check IsDone on this type can proceed.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;


namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP.Auto
{
    public class SetSimaticSiplusCatalogRule : BaseSetSimaticSiplusCatalogRule
    {
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_ISP" == d.DeviceTypeId);
        }

        public override void Then()
        {
            base.Then();
            MarkAsDone<SetSimaticSiplusCatalogRule>();
        }
    }
}
