/*
 * Checks how each "Module400V" module in an ET200_PRO device is fed, judged by its accessories. A
 * module with no accessories is an error. A "SupplyPlug" accepts it. Otherwise a "BridgePlug"
 * accepts it only if CalculationServiceEt200Pro counts the module as a member of a 400V load
 * group. A module with neither plug throws a RuleException. The first error adds one violation,
 * retracts the device and graph, and ends the check.
 */
namespace Cyravex.SelectionTool.Business.Rules.Et200Pro
{
    using System.Linq;

    using Cyravex.Business.SelectionTool.Helper;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Rule;
    using Cyravex.SelectionTool.Business.Calculation.IoSystems;

    /// <preliminary>True</preliminary>
    public class FirstModule400LoadgroupNoInfeedRule : BaseDeviceRuleEt200Pro
    {
        #region C'tor/d'tor

        public FirstModule400LoadgroupNoInfeedRule()
        {
            this.RuleType = "Error";
        }

        #endregion

        #region Methods

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            foreach (var module in SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(
                         device,
                         "Module400V",
                         deviceGraph,
                         this.ProductService))
            {
                // Materialized because the list is tested up to three times.
                var accessories = module.GetAccessories(deviceGraph).ToList();

                if (!accessories.Any())
                {
                    this.ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
                    this.FactLocator.Retract(device);
                    this.FactLocator.Retract(deviceGraph);
                    return;
                }

                // A supply plug settles the module, so the bridge and load-group checks run only
                // without one.
                if (!accessories.Any(accessory => this.ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "SupplyPlug")))
                {
                    if (accessories.Any(accessory => this.ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "BridgePlug")))
                    {
                        // A bridged module is accepted only when it belongs to a 400V load group.
                        if (!CalculationServiceEt200Pro.IsMemberOf400VLoadGroup(module, device, deviceGraph, this.ProductService))
                        {
                            this.ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
                            this.FactLocator.Retract(device);
                            this.FactLocator.Retract(deviceGraph);
                            return;
                        }
                    }
                    else
                    {
                        // Accessories exist but neither plug group matches; this aborts the rule
                        // rather than adding a violation.
                        throw new RuleException(this, "400V modules need plug.");
                    }
                }
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return this.IterateDevices(d => ("ET200_PRO" == d.DeviceTypeId));
        }

        #endregion
    }
}
