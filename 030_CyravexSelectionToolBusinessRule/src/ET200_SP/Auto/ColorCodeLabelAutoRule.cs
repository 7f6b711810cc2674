/*
 * Keeps the color code label accessories of ET200 SP modules in step with the device's
 * ColorCodeLabel property. OnDeviceSelected queues every ET200 SP device graph unconditionally,
 * and the decision is made in Then. If the property's string form is exactly "True", each module
 * without a label gets one looked up from its ColourCode article property. Otherwise, labels that
 * this rule created earlier are removed. The device subgraph is replaced only when something
 * changed, and one passed fact is inserted afterwards for AllAutoRulesCompletedRule.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto
{
    /// <summary>
    /// Adds ColorCodeLabel accessories to the module if the device has the Property ColorCodeLabel set
    ///  and the module article has its property ColourCode set to a valid value
    /// </summary>
    public class ColorCodeLabelAutoRule : BaseDeviceAutoRule
    {
        public ColorCodeLabelAutoRule()
        {
            RuleType = "Auto";
        }

        /// <summary>
        /// Adds a color code label accessory to each module that has a color code and no label yet
        /// </summary>
        /// <param name="solutionGraph"></param>
        /// <param name="deviceGraph"></param>
        /// <param name="modules"></param>
        private bool AddColorCodeLabels(
            ISolutionGraph solutionGraph,
            ISolutionGraph deviceGraph,
            IEnumerable<Module> modules)
        {
            bool changed = false;

            foreach (var module in modules)
            {
                // Interface modules never get a label.
                if (ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule"))
                {
                    continue;
                }
                // A module that already has any accessory from the ColorCodeLabel group,
                // auto-created or not, is left unchanged, so repeated runs add no duplicates.
                if (deviceGraph.GetAccessories(module).Any(accessory =>
                    ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "ColorCodeLabel")))
                {
                    continue;
                }

                var currentColorCodeValue = ProductService.GetArticlePropertyValue(module.Mlfb, "ColourCode");

                if (currentColorCodeValue.IsNull)
                {
                    continue;
                }

                // Only the first comma-separated entry is used, e.g. the value "A, B" yields "A",
                // which is trimmed before the lookup.
                var currentColorCode =
                    currentColorCodeValue.AsString().Split(new[] { ',' }).FirstOrDefault();

                if (string.IsNullOrEmpty(currentColorCode))
                {
                    continue;
                }

                // An empty lookup result means no label article exists for that code, so the
                // module is skipped.
                var labelMlfb = ProductService.GetColorCodeLabel(currentColorCode.Trim());

                if (string.IsNullOrEmpty(labelMlfb))
                {
                    continue;
                }

                // The label is created on the global graph and tagged CreatedByAutoRule = "True",
                // so RemoveColorCodeLabels can tell it apart from labels added by hand.
                solutionGraph.CreateAccessory(module, labelMlfb).AddProperty("CreatedByAutoRule", bool.TrueString);

                changed = true;
            }

            return changed;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // Every device is queued, and Then decides whether labels are added or removed.
            this.WhenResults.Add(new RuleConstraint() { Object = deviceGraph, Rule = this });
        }

        private bool RemoveColorCodeLabels(
            ISolutionGraph solutionGraph,
            ISolutionGraph deviceGraph,
            IEnumerable<Module> modules)
        {
            var changed = false;

            foreach (var module in modules)
            {
                // Only labels that carry the CreatedByAutoRule tag are removed, so labels chosen
                // by hand stay in place.
                foreach (Accessory accessory in deviceGraph.GetAccessories(module)
                    .Where(accessory =>
                        ProductService.IsMemberOfArticleGroup(accessory.Mlfb,
                            "ColorCodeLabel") &&
                        (accessory["CreatedByAutoRule"] as string == bool.TrueString)))
                {
                    solutionGraph.Remove(accessory);
                    changed = true;
                }
            }

            return changed;
        }

        public override void Then()
        {
            base.Then();

            var superGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                var device = this.GetDevice(deviceGraph);
                if (null == device)
                {
                    // A queued graph without a device is treated as an error rather than skipped.
                    throw new RuleException(this, "missing device");
                }

                // Modules are read from the global graph, while existing accessories are checked
                // in the device graph.
                var modules = device.GetArticlesAllWithOrderOnly<Module>(superGraph, false);

                bool filter = false;

                var ccl = device.GetProperty("ColorCodeLabel");
                // The comparison is exact and case-sensitive against "True"; a missing property or
                // any other value removes the auto-created labels.
                if (ccl is not null && ccl.ToString() == bool.TrueString)
                {
                    filter= AddColorCodeLabels(superGraph, deviceGraph, modules);
                }
                else
                {
                    filter= RemoveColorCodeLabels(superGraph, deviceGraph, modules);
                }

                // The subgraph is rebuilt only when a label was added or removed.
                if (filter)
                {
                    RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, superGraph, base.FactLocator);
                }
            }
            // Inserted once after all devices, even when nothing was queued.
            FactLocator.Insert(new RulePassedFact<ColorCodeLabelAutoRule>(), this);
        }

        public override bool When()
        {
            if (base.When())
            {
                // Only ET200 SP devices are visited, and the result of IterateDevices becomes the
                // condition.
                return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
            }

            return false;
        }
    }
}
