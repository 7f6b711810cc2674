/*
 * Reports an error when an ET200M device has a plugged interface module from the Redundant article
 * group while its RedundantInterfacemodule parameter is not the string "True". Devices without any
 * interface module are skipped, and a violation retracts the device and its graph.
 */
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules;

namespace Cyravex.SelectionTool.Business.Rules.Et200M
{
    public class WrongInterfaceModuleRule : BaseDeviceRuleEt200M
    {
        public WrongInterfaceModuleRule()
        {
            RuleType = RuleTypes.Error;
        }

        /// <summary>
        /// Is called when the rule is triggered.
        /// </summary>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            var interfaceModules = SolutionProductHelper
                .GetPluggedModulesInRacksByArticleGroup(device, "Interfacemodule", deviceGraph, ProductService)
                .ToList();

            if (!interfaceModules.Any())
            {
                return;
            }

            // One redundant module among several is enough for the set to count as redundant.
            bool isRedundant = interfaceModules.Any(im => ProductService.IsMemberOfArticleGroup(im.Mlfb, "Redundant"));
            bool isRedundantParam = device["RedundantInterfacemodule"] as string == true.ToString();

            // A parameter of "True" accepts redundant and non-redundant interface modules alike.
            if (isRedundantParam)
            {
                return;
            }
            
            // A non-redundant module passes whatever the parameter says; only a redundant module
            // without the parameter set fails.
            if (!isRedundant)
            {
                return;
            }

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this
            });

            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
        }
    }
}
