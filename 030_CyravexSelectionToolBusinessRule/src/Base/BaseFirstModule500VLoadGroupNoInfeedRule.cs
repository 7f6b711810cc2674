/*
 * Checks that each 500V module plugged in a device's racks either sits on a base unit with 500V
 * infeed or belongs to a 500V load group. OnDeviceSelected walks the modules and stops at the
 * first one that fails. ThrowConstraintViolation then records a single violation for the device
 * and retracts both the device and its graph from the FactLocator. Subclasses inherit this check
 * and the Error rule type.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.ValueObjects;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
	using Cyravex.Business.SelectionTool.Attributes;
	using Cyravex.SelectionTool.Business.Calculation;
	
	/// <summary>
	/// When Then PowerSystem with Five00vLoadGroups from different productlines is selected
	/// the right accessory (first module must have infeed) must be selected.
	/// </summary>
	[Rule(ID = "Base_First_500VLoadGroup_NoInfeed", ApplicationScope = "Base", Description = "Error if first 500v module of load group has no infeed or is missing")]
	public abstract class BaseFirstModule500VLoadGroupNoInfeedRule : PureBaseDeviceRule
	{
		protected BaseFirstModule500VLoadGroupNoInfeedRule()
		{
			RuleType = "Error";
		}

		#region Private methods

		protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
		{
			Device device = GetDevice(deviceGraph);
			if (null == device)
				return;

			IEnumerable<Module> firstModules = Get500VModules(device, deviceGraph);
			foreach (Module module in firstModules)
			{
				// A module with no accessories cannot have a base unit, so it fails at once.
				List<Accessory> accessories = module.GetAccessories(deviceGraph).ToList();
				if (!accessories.Any())
				{
					ThrowConstraintViolation(device, deviceGraph);
					return;
				}

				Accessory baseUnit = accessories.FirstOrDefault(accessory => ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "BaseUnit"));

				if (null == baseUnit)
				{
					ThrowConstraintViolation(device, deviceGraph);
					return;
				}

				// BaseUnit must have 500V infeed or the module must belong to a 500V load group.
				bool baseUnitHasInfeed = CalculationHelper.IsBuWithInfeed(ProductService, baseUnit);
				bool baseUnitHasInfeed500V = CalculationHelper.IsBuWithInfeed500V(ProductService, baseUnit);

				// Passes only when the base unit has infeed and that infeed is 500V, or when the
				// module is in a 500V load group. For example, a base unit whose infeed is not
				// 500V still fails unless the module is a load-group member.
				if (!(baseUnitHasInfeed && baseUnitHasInfeed500V) &&
					!CalculationHelper.IsMemberOf500VLoadGroup(module, device, deviceGraph, ProductService))
				{
					ThrowConstraintViolation(device, deviceGraph);
					return;
				}
			}
		}

		private IEnumerable<Module> Get500VModules(Device device, ISolutionGraph deviceGraph)
		{
			return device.GetPluggedModulesInRacksByArticleGroup("Module500V", deviceGraph, ProductService);
		}

		/// <summary>
		/// Adds a violation rather than throwing an exception. Sharing it means every failure path
		/// does the same recording and retraction before returning.
		/// </summary>
		private void ThrowConstraintViolation(Device device, ISolutionGraph deviceGraph)
		{
			ConstraintViolations.Add(new RuleConstraintViolation
			{
				Object = device,
				Rule = this
			});
			FactLocator.Retract(device);
			FactLocator.Retract(deviceGraph);
		}

		#endregion
	}
}
