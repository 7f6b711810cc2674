/*
 * Error rule that limits the number of extension-group modules on each rack of a matching device.
 * The limit comes from the MaxExtensionModulesCount property of the device's product type, read
 * through ProductService. If any rack holds more, one violation is added for the whole device with
 * the limit as its involved object. The device and its graph are then retracted from the fact
 * locator.
 */
using ArticleGroupNames = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.SitopPsu8600.Auto;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.SitopPsu8600
{
    public class TooManyExtensionModulesRule : BaseDeviceRule
    {
        public TooManyExtensionModulesRule() : base()
        {
            RuleType = Cyravex.Rule.RuleTypes.Error;
        }

        private bool IsExtensionModule(Module module)
        {
            return ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupNames.SitopPsu8600ExtensionModule);
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            if (deviceGraph is null)
            {
                return;
            }

            var device = GetDevice(deviceGraph);
            if (null == (Identifiable)device)
            {
                return;
            }

            // The limit is read once per device and applies to each rack separately. For example,
            // with a limit of 2, racks holding 2 and 1 extension modules pass, while a single rack
            // with 3 fails.
            var maxModuleCount = ProductService.GetPropertyValueById(device.ProductType, "MaxExtensionModulesCount", false).AsInt();

            // All stops at the first rack over the limit, and only one violation is added however
            // many racks exceed it. A device with no racks passes.
            if (GetPluggedModulesPerRack(deviceGraph, device).All(modulesOnOneRack => modulesOnOneRack.Where(IsExtensionModule).Count() <= maxModuleCount))
            {
                return;
            }

            ConstraintViolations.Add(new Cyravex.Rule.RuleConstraintViolation()
            {
                Object = device,
                Rule = this,
                InvolvedObjects = [maxModuleCount],
            });

            // Invalidate the condition so that all other nested rules will never be able to fire this rule again.
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }

        private IEnumerable<IEnumerable<Module>> GetPluggedModulesPerRack(ISolutionGraph deviceGraph, Device device)
        {
            return deviceGraph.GetRacks(device).Select(
                rack => rack.GetPluggedModules(deviceGraph)
            );
        }

        /// <summary>
        /// Checks if the rule shall be executed.
        /// </summary>
        /// <returns>True if the business rule method Then() shall be executed.</returns>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "SitopPsu8600" == d.DeviceTypeId);
        }
    }
}
