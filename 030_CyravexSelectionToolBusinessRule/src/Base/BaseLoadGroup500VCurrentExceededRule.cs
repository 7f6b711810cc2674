/*
 * Warns when the current in a device's 500V load group exceeds the permitted maximum. It builds a
 * device type in the IoSystems family, asks the calculation service for that type to compute the
 * Limits.LoadGroupCurrent500V table, and checks each row. The check is skipped only when
 * CalculateSumCurrent holds exactly the string bool.FalseString; any other value, or none, still
 * calculates. Each exceeding row adds its own violation, so one device can collect several.
 */
using System.Data;
using Cyravex.Business.SelectionTool.Attributes;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model.ValueObjects;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
	[Rule(ID = "Base_LoadGroup_500V_CurrentExceeded", ApplicationScope = "Base", Description = "Total sum of the current in 500 V load group is grater than the max permissible load of the load group")]
	public abstract class BaseLoadGroup500VCurrentExceededRule : BaseDeviceRule
	{
		protected BaseLoadGroup500VCurrentExceededRule()
		{
			RuleType = "Warning";
		}

		protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
		{
			Device device = GetDevice(deviceGraph);
			if (null == device)
				return;

			// Don't calculate if the sum current calculation is switched off.
			if (device["CalculateSumCurrent"] as string == bool.FalseString)
				return;
			
			DeviceFamily iosystemDeviceFamily = SolutionFactory.CreateDeviceFamily("IoSystems");
			DeviceType deviceType = SolutionFactory.CreateDeviceType(device.DeviceTypeId, iosystemDeviceFamily);

			DataTable dataTable = CalculationServiceLocator
				.GetCalculationService(deviceType, ProductService)
				.CalculateDataTable("Limits.LoadGroupCurrent500V", device, deviceGraph);
			if (dataTable == null)
				return;

			// read table
			foreach (DataRow row in dataTable.Rows)
			{
				object[] items = row.ItemArray;
				// Rows with any other column count are skipped without notice.
				if (items.Length == 4)
				{
					// third item / column is result
					var recordResult = items[2] as CalculationResult;
					// fourth item / column is fact (e.g. required load)
					var sumResult = items[3] as CalculationResult;
				if (recordResult == null || sumResult == null)
						continue;
					// Both columns are compared as plain doubles. For example, 3.2 against 3.0
					// adds a violation carrying 3.0 as the maximum.
					double recordCurrent = recordResult.ValueWithUnit.AsDouble();
					double maxCurrent = sumResult.ValueWithUnit.AsDouble();
					if (recordCurrent > maxCurrent)
					{
						ConstraintViolations.Add(new RuleConstraintViolation
						{
							Object = device,
							Rule = this,
							InvolvedObjects = new object[] { maxCurrent }
						});
					}
				}
			}
		}
	}
}
