/*
 * Warns when a load group's 400 V current on an ET200_S device exceeds its 230 V maximum, using a
 * table the calculation service computes for "Limits.LoadGroupCurrent400V". Each row with exactly
 * four items is read, and item 2 is compared against item 3. One violation is added per exceeding
 * row, and the device is not retracted.
 */
using System;
using System.Data;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class LoadGroup400VCurrentExceededRule : BaseDeviceRuleEt200S
{
    public LoadGroup400VCurrentExceededRule()
    {
        // meta data
        RuleType = RuleTypes.Warning;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        if (device == null)
        {
            return;
        }

        // Only the exact string "False" skips the check. A non-string value lets the check run.
        if (device["CalculateSumCurrent"] as string == bool.FalseString)
        {
            return;
        }

        var dataTable = CalculationService.CalculateDataTable("Limits.LoadGroupCurrent400V", device, deviceGraph);

        if (dataTable == null)
        {
            return;
        }

        foreach (DataRow row in dataTable.Rows)
        {
            var rowItems = row.ItemArray;
            // Rows of any other length, or whose two values are not CalculationResult, are
            // ignored.
            if (rowItems.Length == 4)
            {
                var current400V = rowItems[2] as CalculationResult;
                var maxCurrent230V = rowItems[3] as CalculationResult;

                if (current400V != null && maxCurrent230V!= null)
                {
                    var current400VAmp = current400V.ValueWithUnit.AsDouble();
                    var maxCurrent230VAmp = maxCurrent230V.ValueWithUnit.AsDouble();

                    // For example, 12.5 A against a 10 A limit adds a violation whose
                    // InvolvedObjects hold 10, then 12.5.
                    if (current400VAmp > maxCurrent230VAmp)
                    {
                        ConstraintViolations.Add(new RuleConstraintViolation()
                        {
                            Object = device,
                            Rule = this,
                            InvolvedObjects = new object[] { maxCurrent230VAmp, current400VAmp }
                        });
                    }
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

        // Facts
        return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
