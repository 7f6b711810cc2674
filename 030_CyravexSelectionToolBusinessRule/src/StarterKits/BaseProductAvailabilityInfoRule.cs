/*
 * Info-level, acknowledgeable rule that supplies a starter kit availability check. It declares no
 * When or OnDeviceSelected of its own. The helper takes the device's first module and asks
 * StarterKitsHelper about its Mlfb, using both the persistent and the non-persistent product
 * service.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.StarterKits;
using Cyravex.Business.Rules;


namespace Cyravex.SelectionTool.Business.Rules.StarterKits
{
    /// <summary>
    /// Rule that checks if Base Product Is Available
    /// </summary>
    public class BaseProductAvailabilityInfoRule : PureBaseDeviceRule, IAcknowledgeableRule
    {

        public BaseProductAvailabilityInfoRule()
        {
            RuleType = Rule.RuleTypes.Info;
        }

        /// <summary>
        /// Looks the module up in the global SolutionGraph, not in a per-device graph. A device
        /// with no module returns true, so it is treated as available.
        /// </summary>
        protected bool GetDeviceArticleProductAvailability(Device device)
        {
            var moduleOfDevice = device.GetArticlesAllWithOrderOnly<Module>(SolutionGraph, false).FirstOrDefault();

            if (null == moduleOfDevice)
            {
                return true;
            }

            // The non-persistent service is resolved from the global facts on every call.
            var nonPersistentProductService = FactLocator
                    .ResolveGlobal<INonPersistentProductService>();

            return StarterKitsHelper.IsStarterKitAvailable(ProductService, nonPersistentProductService, moduleOfDevice.Mlfb);
        }
    }
}
