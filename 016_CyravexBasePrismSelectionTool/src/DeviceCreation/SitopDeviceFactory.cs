/*
 * Basic device factory with a per-instance device type id that limits each device to one
 * power-supply article. CanAddArticle checks the article group through the product service.
 */
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation
{
    internal class SitopDeviceFactory : BasicDeviceFactory
    {
        public SitopDeviceFactory(ILocaleAppComponent localeAppComponent, IAccessoryTypeService accessoryTypeService, IProductService productService, ISolutionGraph solutionGraph, string deviceTypeId, bool modifyExistingDevice)
            : base(localeAppComponent, accessoryTypeService, productService, solutionGraph, modifyExistingDevice)
        {
            DeviceType = deviceTypeId;
        }

        protected override string DeviceType { get; }

        public override bool CanAddArticle(string articleMlfb)
        {
            // Once the device already lists an accessory in the power-supply group, every further
            // article is refused. Without a device, or without such an accessory, only
            // power-supply articles are accepted.
            if (null != Device &&
                Device.GetArticlesAllWithOrderOnly<Accessory>(SolutionGraph, false).Any(a => IsPowerSupply(a.Mlfb)))
            {
                return false;
            }

            return IsPowerSupply(articleMlfb);
        }

        private bool IsPowerSupply(string articleMlfb)
        {
            return ProductService.IsMemberOfArticleGroup(articleMlfb, "PowerSupply");
        }
    }
}
