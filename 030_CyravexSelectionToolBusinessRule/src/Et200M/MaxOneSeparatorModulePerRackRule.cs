/*
 * Raises an error when any rack of an ET200_M device holds more than one module from the
 * SeparatorModule article group. It walks each unplugged rack slot by slot and skips empty slots.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Et200M
{
	public class MaxOneSeparatorModulePerRackRule : BaseDeviceRuleEt200M
	{
		public MaxOneSeparatorModulePerRackRule()
		{
			this.RuleType = RuleTypes.Error;
		}

		protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
		{
			var device = this.GetDevice(deviceGraph);

			var racks = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList();
			foreach (var rack in racks)
			{
				// The counter restarts for every rack, so one separator module in each of two
				// racks is allowed.
				var slotNrWithSeperatorModule = 0;
				foreach (var slot in rack.GetSlots(deviceGraph))
				{
					var module = slot.PluggedModule(deviceGraph);

					if (module is null)
					{
						continue;
					}

					if (!this.ProductService.IsMemberOfArticleGroup(module.Mlfb, "SeparatorModule"))
					{
						continue;
					}

					slotNrWithSeperatorModule++;
					if (slotNrWithSeperatorModule > 1)
					{
						this.ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
						this.FactLocator.Retract(device);
						this.FactLocator.Retract(deviceGraph);
						// The method stops at the first rack that holds a second separator, so
						// each device gets at most one violation and one pair of retractions.
						return;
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

			return this.IterateDevices(d => "ET200_M" == d.DeviceTypeId);
		}
	}
}
