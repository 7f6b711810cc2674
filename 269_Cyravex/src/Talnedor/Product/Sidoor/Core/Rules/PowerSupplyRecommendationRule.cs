/*
 * Raises a warning on a Sidoor device whose controller calls for a power supply that is not
 * plugged. OnDeviceSelected takes the first controller module and the first motor module found in
 * the device's racks. It asks ShouldRecommendPowerSupplies whether the controller's door-weight
 * threshold is met, then reads the controller's comma-separated recommendation list. It adds a
 * RuleConstraintViolation naming those articles unless the first plugged power-supply module
 * matches one of them by Mlfb. Then only marks the rule done, because the violations are gathered
 * during device selection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Base;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.Sidoor.Core.Rules
{
    internal class PowerSupplyRecommendationRule : BaseDeviceRule
    {
        public PowerSupplyRecommendationRule()
        {
            RuleType = "Warning";
        }

        public override void Then()
        {
            base.Then();

            MarkAsDone<PowerSupplyRecommendationRule>();
        }

        protected override void OnDeviceSelected(Device device)
        {
            var controller = PluggedController(device);
            var motor = PluggedMotor(device);
            // Without both a controller and a motor there is nothing to compare, so no warning is
            // raised.
            if (controller == null || motor == null)
            {
                return;
            }
            
            if (!ShouldRecommendPowerSupplies(controller, motor))
            {
                return;
            }

            var recommendedPowerSupplies = RecommendedPowerSupplies(controller).ToList();
            if (!recommendedPowerSupplies.Any())
            {
                return;
            }

            if(IsRecommendedPowerSupplyPlugged(device, recommendedPowerSupplies))
            {
                return;
            }

            var involvedObj = recommendedPowerSupplies.Cast<object>().ToList();
            // A single recommendation is padded with an empty string, so InvolvedObjects always
            // has at least two entries when a violation is raised.
            if (involvedObj.Count == 1)
            {
                involvedObj.Add(string.Empty);
            }
            ConstraintViolations.Add(new RuleConstraintViolation {Object = device, Rule = this, InvolvedObjects = involvedObj.ToArray() });
        }

        private bool ShouldRecommendPowerSupplies(IArticle controller, IArticle motor)
        {
            var maxMotorDoorlWeightProperty = ProductService.GetArticlePropertyValue(motor.Mlfb, "MaxDoorWeight");
            
            var minMotorDoorWeightForPql = ProductService.GetArticlePropertyValue(controller.Mlfb, "RecommendPsuForMinMotorDoorWeight");

            // A missing controller threshold means no recommendation. Example: a threshold of 100
            // with a motor MaxDoorWeight of 120 recommends, a MaxDoorWeight of 80 does not, and
            // equal values recommend.
            return !minMotorDoorWeightForPql.IsNull && minMotorDoorWeightForPql <= maxMotorDoorlWeightProperty;
        }

        private IEnumerable<IArticle> RecommendedPowerSupplies(IArticle controller)
        {
            var recommendedPowerSuppliesProperty = ProductService.GetArticlePropertyValue(controller.Mlfb, "RecommendedPowerSupplies");
            if (!recommendedPowerSuppliesProperty.IsNull)
            {
                // Only the Mlfb is set on each new Article; these objects are used for matching
                // and as involved objects, and are not plugged into the graph.
                IEnumerable<IArticle> psuArticles = ExtractMlfbs(recommendedPowerSuppliesProperty).Select(mlfb => new Article(mlfb));

                return psuArticles;
            }

            return Enumerable.Empty<IArticle>();
        }

        private static IEnumerable<string> ExtractMlfbs(ValueWithUnit recommendedPsuProperty)
        {
            // Example: "A, B,,C" becomes A, B and C, because empty pieces are dropped and the rest
            // are trimmed.
            return recommendedPsuProperty.AsString(CultureInfo.InvariantCulture, false).Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries).Select(str => str.Trim());
        }

        private Module PluggedController(Device device)
        {
            return device.GetArticlesPluggedInRacks<Module>(SolutionGraph).Where(IsController).FirstOrDefault();
        }

        private bool IsController(Module module)
        {
            return ProductService.IsMemberOfArticleGroup(module.Mlfb, "Controller");
        }

        private Module PluggedMotor(Device device)
        {
            return device.GetArticlesPluggedInRacks<Module>(SolutionGraph).Where(IsMotor).FirstOrDefault();
        }

        private bool IsMotor(Module module)
        {
            return ProductService.IsMemberOfArticleGroup(module.Mlfb, "Motor");
        }

        private bool IsRecommendedPowerSupplyPlugged(Device device, IEnumerable<IArticle> recommendedPowerSupplies)
        {
            // Only the first plugged power-supply module is compared; when none is plugged, the
            // result counts as not matching.
            var pluggedPowerSupply = PluggedPowerSupply(device);
            if(pluggedPowerSupply != null)
            {
                return recommendedPowerSupplies.Select(psuArticles => psuArticles.Mlfb).Contains(pluggedPowerSupply.Mlfb);
            }

            return false;
        }

        private Module PluggedPowerSupply(Device device)
        {
            return device.GetArticlesPluggedInRacks<Module>(SolutionGraph).Where(IsPowerSupply).FirstOrDefault();
        }

        private bool IsPowerSupply(Module module)
        {
            return ProductService.IsMemberOfArticleGroup(module.Mlfb, "PowerSupply");
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return this.IterateDevices(d => "Sidoor" == d.DeviceTypeId);
        }
    }
}
