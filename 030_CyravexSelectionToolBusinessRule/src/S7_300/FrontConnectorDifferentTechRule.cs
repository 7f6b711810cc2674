/*
 * Reports an acknowledgeable info when the front connector accessories on an S7_300 device mix
 * screw contacts and spring contacts. It gathers the accessories of the device's modules, then
 * filters them by the article groups FrontConnectorScrewContacts and FrontConnectorSpringContacts;
 * only having both kinds counts. Unlike the error rules here, no facts are retracted.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Helper;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    public class FrontConnectorDifferentTechRule : BaseDeviceRuleS7300, IAcknowledgeableRule
    {
        public FrontConnectorDifferentTechRule()
        {
            RuleType = "Info";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            // The accessories are collected once into a list and handed to both group queries.
            List<Accessory> accessoriesIncomingOfModules = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph, false).SelectMany(module => module.GetAccessories(deviceGraph)).ToList();
            IEnumerable<Accessory> screwAccessories = device.GetAccessoriesInDeviceByArticleGroups(new List<string>{"FrontConnectorScrewContacts"}, deviceGraph, ProductService, accessoriesIncomingOfModules, false);
            IEnumerable<Accessory> springAccessories = device.GetAccessoriesInDeviceByArticleGroups(new List<string>{"FrontConnectorSpringContacts"}, deviceGraph, ProductService, accessoriesIncomingOfModules, false);

            // E.g. two screw connectors and no spring connector give no result; one of each gives
            // a single violation.
            if (screwAccessories.Any() && springAccessories.Any())
            {
                ConstraintViolations.Add(new RuleConstraintViolation(device, this));
            }
        }

        public override bool When()
        {
            if (base.When())
            {
                return IterateDevices(d => "S7_300" == d.DeviceTypeId);
            }
            return false;
        }
    }
}
