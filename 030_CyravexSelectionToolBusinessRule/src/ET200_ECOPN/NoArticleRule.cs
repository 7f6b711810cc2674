/*
 * Applies the inherited no-article check to ET200_ECOPN devices by adding a device-type filter
 * after the base When passes.
 */
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ECOPN
{
    public class NoArticleRule : BaseNoArticleRule
    {
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_ECOPN" == d.DeviceTypeId);
        }
    }
}
