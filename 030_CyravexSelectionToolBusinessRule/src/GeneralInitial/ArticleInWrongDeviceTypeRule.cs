/*
 * Reports an error for any device that holds an article its device type does not allow. When
 * selects every device through IterateDevices, and OnDeviceSelected runs the membership check on
 * each device graph it receives. Plugin devices are skipped, and so are device types flagged to
 * ignore the check. Otherwise the first article that fails IsModuleAllowedInDevice becomes one
 * constraint violation, and the device and its graph are then retracted from the fact locator.
 * Then inserts a passed fact for this rule after the base work.
 */
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Shared;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.GeneralInitial
{
    public class ArticleInWrongDeviceTypeRule : PureBaseDeviceRule
    {
        public ArticleInWrongDeviceTypeRule()
        {
            RuleType = "Error";
        }

        /// <summary>
        /// Check if all the articles in the device are actually a member in the device type
        /// </summary>
        /// <param name="deviceGraph"></param>
        private void CheckDeviceArticleMembership(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
                return;

            // ignore accessories part of plugin device, they may come from a sizer rule
            if (device.IsPluginDevice())
            {
                return;
            }

            // ignore everything marked to be ignored in the device
            var value = ProductService.GetPropertyValueById(device.DeviceTypeId, DeviceTypePropertyIdentifier.IgnoreCheckForWrongArticle, false);
            // The device-type flag is read with a default of false, so a device type that lacks
            // the property is still checked.
            if (value.AsBool())
            {
                return;
            }

            // Only the first failing article is reported, so a device with several wrong articles
            // still yields a single violation.
            var article = DeviceExtensions.GetArticlesAllWithOrderOnly<Article>(device, deviceGraph, false)
                .FirstOrDefault(article => !IsModuleAllowedInDevice(article, device));

            if (article == null)
                return;

            ConstraintViolations.Add(new RuleConstraintViolation()
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] { article, device.Name }
            });

            // The device and the graph it was checked in are retracted only after the violation
            // has been recorded.
            this.FactLocator.Retract(device);
            this.FactLocator.Retract(deviceGraph);
        }

        /// <summary>
        /// An article passes if its AccessoryFor values name this device type, or if any of five
        /// tests holds: the article carries the ignore flag, it belongs to the device type, it
        /// belongs to the network accessories type, it was created by a sizer, or the device is an
        /// identification system. For example, an article whose AccessoryFor list contains the
        /// device's type id is allowed even when it is not a member of that type.
        /// </summary>
        private bool IsModuleAllowedInDevice(Article article, Device device)
        {
            var ignoreCheckValue = this.ProductService.GetPropertyValueById(article.Mlfb, DeviceTypePropertyIdentifier.IgnoreCheckForWrongArticle, false);
            var isModuleIgnoredByCheck = ignoreCheckValue != null && ignoreCheckValue.AsBool();

            var accessoryForProperties = this.ProductService.GetArticlePropertyValues(article.Mlfb, DeviceTypePropertyIdentifier.AccessoryFor).ToList();
            // An empty AccessoryFor list falls through to the remaining tests instead of rejecting
            // the article.
            if (accessoryForProperties.Count != 0)
                if (accessoryForProperties.Select(p => p.AsString()).Contains(device.DeviceTypeId))
                    return true;

            // The tests short-circuit from left to right, so the product service lookups are
            // skipped once an earlier test is true. A device of an identification system type
            // accepts every article.
            return isModuleIgnoredByCheck
                || ProductService.IsMemberOfDeviceType(article.Mlfb, device.DeviceTypeId)
                || ProductService.IsMemberOfDeviceType(article.Mlfb, Cyravex.Business.SelectionTool.Model.DeviceTypes.Accessories.NetworkAccessories)
                || GraphPropertiesHelper.GetBooleanProperty(article, DeviceTypePropertyIdentifier.CreatedBySizer)
                || Cyravex.Business.SelectionTool.Model.DeviceTypes.IdentificationSystems.All.Contains(device.DeviceTypeId);
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            CheckDeviceArticleMembership(deviceGraph);
        }

        public override void Then()
        {
            base.Then();

            this.FactLocator.Insert(new RulePassedFact<ArticleInWrongDeviceTypeRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // The filter accepts every device, so all devices are checked.
            return IterateDevices(d => true);
        }
    }
}
