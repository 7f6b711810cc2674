/*
 * Raises an error when a rack of an S7_400 device draws more backplane bus current than its power
 * supply provides. CalculationService builds a table for "Limits.BackplaneBusCurrent", and each
 * row holds CalculationResult values for a rack status, the bus current and the supply's maximum
 * current. The first offending row records a violation that carries the supply and load currents
 * in amperes. It then retracts the device and graph from FactLocator and ends the check.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Rule;
using Cyravex.Shared.Units;
using System;
using System.Data;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

public class PowerSupplyNotEnoughRule : BaseDeviceRuleS7400
{
    public PowerSupplyNotEnoughRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (device == null)
        {
            return;
        }

        DataTable dataTable = CalculationService.CalculateDataTable("Limits.BackplaneBusCurrent", device, deviceGraph);

        if (dataTable == null)
        {
            return;
        }

        // Rows are read in table order. A row is skipped if its status is missing or empty, or if
        // its bus current is not a CalculationResult.
        foreach (DataRow row in dataTable.Rows)
        {
            // Both sums are declared inside the loop, so they start at zero for each row and end
            // up holding that row's own values.
            double totalBackplaneBusCurrent = 0;
            double sumOfPowerSupplyMaxCurrent = 0;

            if (row.ItemArray[0] is not CalculationResult calculationRackStatus
                || string.IsNullOrEmpty(calculationRackStatus.Value.ToString()))
            {
                continue;
            }

            if (row.ItemArray[1] is not CalculationResult calculationResultBackplaneBusCurrent)
            {
                continue;
            }

            // rack
            double rackBackplaneBusCurrent = calculationResultBackplaneBusCurrent.ValueWithUnit.AsDouble();
            totalBackplaneBusCurrent += rackBackplaneBusCurrent;

            var calculationPowerSupCurrent = row.ItemArray[2] as CalculationResult;
            double powerSupplyMaxCurrent = calculationPowerSupCurrent!.ValueWithUnit.AsDouble();

            if (Math.Abs(sumOfPowerSupplyMaxCurrent) < double.Epsilon)
            {
                sumOfPowerSupplyMaxCurrent = powerSupplyMaxCurrent;
            }

            // Example: a bus current of 1.2 A against a supply of 1.0 A gives 1.2 > 1.0 with a
            // nonzero supply, so a violation is recorded. A supply of 0 A, below double.Epsilon,
            // never triggers, whatever the load.
            if ((rackBackplaneBusCurrent > powerSupplyMaxCurrent && Math.Abs(powerSupplyMaxCurrent) > double.Epsilon) ||
                (totalBackplaneBusCurrent > sumOfPowerSupplyMaxCurrent && Math.Abs(sumOfPowerSupplyMaxCurrent) > double.Epsilon))
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[]
                        {
                            sumOfPowerSupplyMaxCurrent.As(Unit.Ampere),
                            totalBackplaneBusCurrent.As(Unit.Ampere)
                        }
                });
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
                return;
            }
        }
    }

    public override bool When()
    {
        return base.When()
               && IterateDevices(d => d.DeviceTypeId == "S7_400");
    }
}
