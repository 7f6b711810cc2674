/*
 * Raises an acknowledgeable warning when an ET200_SP device carries article 6ES7136-6RA00-0BF0 but
 * no ET200_M, ET200_SP or ET200_S device in the same project has a plugged DigitalOutput or
 * DigitalInputOutput module whose IsFailsafe property is true. When requires a passed fact for
 * OneBaseUnitPerModuleRule before the usual checks. OnDeviceSelected searches the whole project
 * through the global solution graph.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class FailsafeFrqConstraintsRule : BaseDeviceRuleEt200Sp, IAcknowledgeableRule
    {
        public FailsafeFrqConstraintsRule()
        {
            this.RuleType = RuleTypes.Warning;
        }

        /// <inheritdoc />
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);

            // isMissingFsDi is true when no plugged module has that exact article number, which
            // includes the case where nothing is plugged.
            var isMissingFsDi = device.GetArticlesPluggedInRacks<Module>(deviceGraph)
                .ToList().All(module => "6ES7136-6RA00-0BF0" != module.Mlfb);

            if (isMissingFsDi)
            {
                return;
            }

            // The other devices in the project are read from the global graph; if none resolves, a
            // NullReferenceException is thrown.
            var solutionGraph = this.FactLocator.ResolveGlobal<ISolutionGraph>();

            if (solutionGraph == null)
            {
                throw new NullReferenceException("solutionGraph");
            }

            var project = solutionGraph.GetParent<Project>(device);


            foreach (var dev in solutionGraph.GetDevices(project)
                         .Where(dev => dev.DeviceTypeId == "ET200_M" || dev.DeviceTypeId == "ET200_SP" || dev.DeviceTypeId == "ET200_S"))
            {
                if (dev.GetArticlesPluggedInRacks<Module>(solutionGraph)
                    .Any(mod => (this.ProductService.IsMemberOfArticleGroup(mod.Mlfb, "DigitalOutput") || this.ProductService.IsMemberOfArticleGroup(mod.Mlfb, "DigitalInputOutput"))
                           && this.ProductService.GetArticlePropertyValue(mod.Mlfb, "IsFailsafe").AsBool()))
                {
                    // One qualifying module on any matching device, this one included, clears the
                    // warning.
                    return;
                }
            }
            this.ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this
            });
        }

        /// <inheritdoc />
        public override bool When()
        {
            // Without a passed fact for OneBaseUnitPerModuleRule the rule stays inactive, and
            // base.When is not even called.
            var result = this.FactLocator.Resolve<IRulePassedFact<OneBaseUnitPerModuleRule>>(this).FirstOrDefault();
            if (result == null)
            {
                return false;
            }
            if (!base.When())
            {
                return false;
            }
            return this.IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
