/*
 * Warns when the summed current of a load group exceeds its permissible maximum. Subclasses supply
 * the device type, which selects the calculation service, and may override RuleAppliesToLoadGroup
 * to limit which groups are reported. OnDeviceSelected computes the Limits.LoadGroupCurrent table
 * and compares columns 2 and 3 of each four-column row as values with units. It adds one violation
 * for each exceeding group that the hook accepts.
 */
using System.Data;
using Cyravex.Business.SelectionTool.Attributes;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
	[Rule(ID = "Base_LoadGroupCurrentExceededRule", ApplicationScope = "Base", Description = "Total sum of the current in load group is grater than the max permissible load of the load group.")]
	public abstract class BaseLoadGroupCurrentExceededRule : PureBaseDeviceRule
	{
		protected abstract DeviceType GetDeviceType();

		protected BaseLoadGroupCurrentExceededRule()
		{
			RuleType = "Warning";
		}

		/// <summary>
		/// Resolves the locator, the product service and the calculation service again on every
		/// access; nothing is cached.
		/// </summary>
		private ICalculationService CalculationService
		{
			get
			{
				var calculationServiceLocator = FactLocator.ResolveGlobal<ICalculationServiceLocator>();
				var productService = FactLocator.ResolveGlobal<IProductService>();
				return calculationServiceLocator.GetCalculationService(GetDeviceType(), productService);
			}
		}

		protected override void OnDeviceSelected(Device device)
		{
			if (ShouldExplicitlyNotCalculateSumCurrent(device))
				return;

			// Calculate
			DataTable dataTable = CalculationService.CalculateDataTable("Limits.LoadGroupCurrent", device, SolutionGraph);
			if (dataTable == null)
				return;

			// read table
			foreach (DataRow row in dataTable.Rows)
			{
				object[] items = row.ItemArray;
				// calculationtable must have four collumns (ID, Description, result, fact)
				if (items.Length != 4)
					continue;

				var recordResult = items[2] as CalculationResult;
				var sumResult = items[3] as CalculationResult;
				if (recordResult == null || sumResult == null)
					continue;

				ValueWithUnit recordCurrent = recordResult.ValueWithUnit;
				ValueWithUnit maxCurrent = sumResult.ValueWithUnit;

				// Check if the exceed current is grater than the load group max permissible current.
				if (recordCurrent <= maxCurrent)
					continue;

				// Column 0 holds the load group number. It is null when that cell is not a
				// CalculationResult, and the hook still receives the null.
				var loadGroupNumber = (items[0] as CalculationResult)?.ValueWithUnit;
				if (!RuleAppliesToLoadGroup(device, loadGroupNumber))
					continue;

				var violation = new RuleConstraintViolation
				{
					Object = device,
					Rule = this,
					InvolvedObjects = GetInvolvedObjects(loadGroupNumber, maxCurrent, recordCurrent),
				};
				ConstraintViolations.Add(violation);
			}
		}

		/// <summary>
		/// The default accepts every load group. Overrides can filter by device or by group number.
		/// </summary>
		protected virtual bool RuleAppliesToLoadGroup(Device device, ValueWithUnit loadGroupNumber)
		{
			return true;
		}

		/// <summary>
		/// Both currents are converted to amperes, so the violation carries the group number
		/// followed by two ampere doubles: the maximum, then the sum.
		/// </summary>
		private object[] GetInvolvedObjects(ValueWithUnit loadGroupNumber, ValueWithUnit maxValue, ValueWithUnit currentValue)
		{
			double maxAmpere = maxValue.AsUnit(Unit.Ampere).AsDouble();
			double currentAmpere = currentValue.AsUnit(Unit.Ampere).AsDouble();

			return new object[] { loadGroupNumber, maxAmpere, currentAmpere };
		}

		/// <summary>
		/// A missing property means the sum is calculated; only a present property that is not
		/// truthy turns the check off.
		/// </summary>
		private static bool ShouldExplicitlyNotCalculateSumCurrent(Device device)
		{
			var sumCurrentProperty =  device.GetProperty("CalculateSumCurrent");
			return sumCurrentProperty != null && !sumCurrentProperty.IsTruthy();
		}
	}

}
