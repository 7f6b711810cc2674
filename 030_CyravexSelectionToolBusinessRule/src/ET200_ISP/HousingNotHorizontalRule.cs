/*
 * Reports an error for an ET200_ISP device that has a housing accessory and whose
 * "InstallationPosition" is "vertical". Devices without a position, with "horizontal", or without
 * a housing in the "Housing" article group are left alone.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP
{
	public class HousingNotHorizontalRule : BaseDeviceRuleEt200Isp
	{
		public HousingNotHorizontalRule()
		{
			RuleType = "Error";
		}

		protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
		{
			var device = GetDevice(deviceGraph);
			if (null == device)
				return;

			var installationPosition = device["InstallationPosition"] as string;
			// A position that is neither "horizontal" nor "vertical" passes both this check and
			// the later one, so it never produces a violation.
			if (null == installationPosition || installationPosition == "horizontal")
				return;

			var housingArticles = device.GetArticlesAllWithOrderOnly<Accessory>(deviceGraph, false);
			if (housingArticles == null || !housingArticles.Any())
				return;

			var housingArticle = housingArticles.FirstOrDefault(article =>
				ProductService.IsMemberOfArticleGroup(article.Mlfb, "Housing"));
			if (null == housingArticle)
				return;
			
			// The violation records the device and retracts both the device and its graph, so
			// later rules no longer see them.
			if (installationPosition == "vertical")
			{
				ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
				FactLocator.Retract(device);
				FactLocator.Retract(deviceGraph);
			}
		}

		public override bool When()
		{
			if (!base.When()) return false;

			return IterateDevices(d => "ET200_ISP" == d.DeviceTypeId);
		}
	}
}
