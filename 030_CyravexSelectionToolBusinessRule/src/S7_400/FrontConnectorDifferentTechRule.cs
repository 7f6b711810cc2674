/*
 * Reports an informational violation when a single S7_400 device carries front connector
 * accessories from both the screw-contact and the spring-contact article groups. When() limits
 * firing to S7_400 devices, then OnDeviceSelected collects the accessories of every ordered module
 * once and filters that one list by each group through SolutionProductHelper.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.S7_400
{
	/// <summary>
	/// Regel für die Prüfung ob Zusatzmodule im gleichen Gerät verwendet werden, die nicht zueinander kompatibel sind.
	/// </summary>
	public class FrontConnectorDifferentTechRule : BaseDeviceRuleS7400, IAcknowledgeableRule
	{
		public FrontConnectorDifferentTechRule()
		{
			RuleType = "Info";
		}

		protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
		{
			var device = GetDevice(deviceGraph);

			if (device == null)
			{
				return;
			}
			// Gathered once and passed to both group lookups below, so the modules are walked for
			// accessories a single time.
			var accessories = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph).SelectMany(module => module.GetAccessories(deviceGraph)).ToList();

			var accessoriesSpringContact = SolutionProductHelper.GetAccessoriesInDeviceByArticleGroups(device, new List<string> { "FrontConnectorScrewContacts" }, deviceGraph, ProductService, accessories);
			var accessoriesScrewContact = SolutionProductHelper.GetAccessoriesInDeviceByArticleGroups(device, new List<string> { "FrontConnectorSpringContacts" }, deviceGraph, ProductService, accessories);

			// Only a mix of both groups is reported; as an Info rule it retracts nothing, unlike
			// the Error rules.
			if (accessoriesSpringContact.Any() && accessoriesScrewContact.Any())
			{
				ConstraintViolations.Add(new RuleConstraintViolation(device, this));
			}
		}

		public override bool When()
		{
			if (!base.When())
			{
				return false;
			}

			return IterateDevices(d => "S7_400" == d.DeviceTypeId);
		}
	}
}
