/*
 * Raises an acknowledgeable info notice when an ET200_M device holds front connectors with screw
 * contacts and front connectors with spring contacts at the same time. Unlike the error rules
 * beside it, it records the violation without retracting the device or its graph.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Et200M
{
	public class FrontConnectorDifferentTechRule : BaseDeviceRuleEt200M, IAcknowledgeableRule
	{
		public FrontConnectorDifferentTechRule()
		{
			this.RuleType = RuleTypes.Info;
		}

		protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
		{
			var device = this.GetDevice(deviceGraph);
			if (device is null)
			{
				return;
			}

			// The accessories of every module the device holds with an order are gathered once and
			// handed to both article group lookups below.
			var liAccessoriesOfModules = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph)
				.SelectMany(module => module.GetAccessories(deviceGraph)).ToList();

			var screwContacts = SolutionProductHelper.GetAccessoriesInDeviceByArticleGroups(device, new List<string> { "FrontConnectorScrewContacts" },
				deviceGraph, this.ProductService, liAccessoriesOfModules);

			var springContacts = SolutionProductHelper.GetAccessoriesInDeviceByArticleGroups(device, new List<string> { "FrontConnectorSpringContacts" }, deviceGraph, this.ProductService, liAccessoriesOfModules);

			// One connector of each kind is enough to trigger it, while any number of connectors
			// of a single kind raises nothing.
			if (screwContacts.Any() && springContacts.Any())
			{
				this.ConstraintViolations.Add(new RuleConstraintViolation(device, this));
			}
		}

		public override bool When()
		{
			if (!base.When())
			{
				return false;
			}

			return this.IterateDevices(d => "ET200_M" == d.DeviceTypeId);
		}
	}
}
