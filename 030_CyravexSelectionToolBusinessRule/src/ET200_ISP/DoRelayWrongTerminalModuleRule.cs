using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Calculation.IoSystems.Helper;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP
{
	/// <summary>
	/// Flags a station that has a DigitalOutputRelay module without a relay terminal module, either
	/// on that module itself or on the module in the slot before it.
	/// </summary>
	public class DoRelayWrongTerminalModuleRule : BaseDeviceRuleEt200Isp
	{
		/// <summary>
		/// This is set in OnDeviceSelected before any check uses it.
		/// </summary>
		private TerminalModulesHelper _tmHelper;

		public DoRelayWrongTerminalModuleRule()
		{
			RuleType = "Error";
		}

		/// <summary>
		/// Checks if the given module has the correct terminal module for its do relay modules.
		/// </summary>
		/// <returns>True if rule is fulfilled.</returns>
		private bool HasModuleCorrectTerminalModule(Cyravex.Business.SelectionTool.Model.ISolutionGraph deviceGraph, Cyravex.Business.SelectionTool.Model.Module module)
		{
			if (null == deviceGraph)
			{
				throw new RuleException(this, "solution graph is null");
			}

			if (null == module)
			{
				throw new RuleException(this, "module is null");
			}

			// A pseudo article is accepted in place of a relay terminal module.
			return module.GetAccessories(deviceGraph)
				.Any(accessory => _tmHelper.IsTerminalModuleRelay(accessory.Mlfb) || _tmHelper.IsPseudoArticle(accessory.Mlfb));
		}


		protected override void OnDeviceSelected(Cyravex.Business.SelectionTool.Model.ISolutionGraph deviceGraph)
		{
			var device = GetDevice(deviceGraph);
			if (null == device)
				return;

			// This is rebuilt for each device so that it uses the current ProductService.
			_tmHelper = new TerminalModulesHelper(ProductService);

			foreach (var module in device.GetPluggedModulesInRacksByArticleGroup("DigitalOutputRelay", deviceGraph, ProductService))
			{
				// The first failing module reports the device once and stops, so a station is
				// never reported twice.
				if (false == HasModuleCorrectTerminalModule(deviceGraph, module))
				{
					ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
					FactLocator.Retract(device);
					FactLocator.Retract(deviceGraph);

					return;
				}

				if (false == HasPredecessorSlotCorrectTerminalModule(deviceGraph, module))
				{
					ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
					FactLocator.Retract(device);
					FactLocator.Retract(deviceGraph);

					return;
				}
			}
		}

		/// <summary>
		/// Checks if the module plugged in the predecessor slot of the given do relay module has a correct terminal module.
		/// </summary>
		/// <returns>True if rule is fulfilled.</returns>
		private bool HasPredecessorSlotCorrectTerminalModule(Cyravex.Business.SelectionTool.Model.ISolutionGraph deviceGraph, Cyravex.Business.SelectionTool.Model.Module doRelayModule)
		{
			if (null == deviceGraph)
			{
				throw new RuleException(this, "solution graph is null");
			}

			if (null == doRelayModule)
			{
				throw new RuleException(this, "module is null");
			}

			// The slot before the relay module needs a relay terminal module as well. A missing
			// slot or an empty slot passes.
			var predecessor = doRelayModule.GetSlotIncoming(deviceGraph).GetPredecessorSlot(deviceGraph, true);
			if (null == predecessor)
				return true; // we have no predecessor module - ok

			var predecessorModule = predecessor.PluggedModule(deviceGraph);
			if (null == predecessorModule)
				return true; // slot is empty - ok

			return HasModuleCorrectTerminalModule(deviceGraph, predecessorModule); // depends on predecessor module
		}


		public override bool When()
		{
			if (!base.When()) return false;

			return IterateDevices(d => "ET200_ISP" == d.DeviceTypeId);
		}
	}
}
