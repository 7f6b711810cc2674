/*
 * Checks L2 current per load group of a device, using a calculated table. In that table, column 2
 * holds a load group's input value, column 3 a current and column 4 the group's maximum. Rows that
 * share the input value of the group in progress add their current to a running sum, which is
 * compared with that group's maximum. A row with a different input value starts a new group.
 * Devices whose CalculateSumCurrent attribute is the text "False" are skipped.
 */
using System.Data;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro;

public class MaxL2CurrentExceededRule : BaseDeviceRuleEt200Pro
{
    public MaxL2CurrentExceededRule()
    {
        RuleType = RuleTypes.Error;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        Device? device = GetDevice(deviceGraph);
        if (device == null)
        {
            return;
        }

        // Only the exact text of bool.FalseString skips the check; a missing attribute or any
        // other value lets the check run.
        if (device["CalculateSumCurrent"] as string == bool.FalseString)
        {
            return;
        }

        DataTable? dataTable = CalculationService.CalculateDataTable("Limits.CurrentL2.LoadGroup", device, deviceGraph);
        if (null == dataTable)
        {
            return;
        }

        var loadGroupInputCurrent = ValueWithUnit.CreateNull(Unit.Ampere);
        var loadGroupMaxCurrent = ValueWithUnit.CreateNull(Unit.Ampere);
        var currentCurrentL2 = ValueWithUnit.CreateNull(Unit.Ampere);

        foreach (DataRow dataRow in dataTable.Rows)
        {
            object[] row = dataRow.ItemArray;
            // Rows that do not have exactly five columns are ignored and leave the group in
            // progress unchanged.
            if (row.Length != 5)
            {
                continue;
            }

            // Load group has a new start when the input power supply has changed.
            if (row[2] is CalculationResult calcResultLoadGroupInput
                && null != calcResultLoadGroupInput.ValueWithUnit)
            {
                // The tracked input starts as a null ampere value, so the first row with an input
                // value opens the first group.
                if (loadGroupInputCurrent == calcResultLoadGroupInput.ValueWithUnit)
                {
                    if (row[3] is CalculationResult calcResultCurrent
                        && !calcResultCurrent.ValueWithUnit.IsNull)
                    {
                        ValueWithUnit currentCurrent = calcResultCurrent.ValueWithUnit;
                        currentCurrentL2 += currentCurrent;

                        // The loop does not stop on a violation, so every row that leaves the sum
                        // above the maximum adds its own violation; a group whose sum keeps
                        // growing can record several.
                        if (!(currentCurrentL2 <= loadGroupMaxCurrent))
                        {
                            ConstraintViolations.Add(new RuleConstraintViolation
                            {
                                Object = device, Rule = this, InvolvedObjects = new object[]
                                {
                                    loadGroupMaxCurrent.AsInt()
                                }
                            });
                            FactLocator.Retract(device);
                            FactLocator.Retract(deviceGraph);
                        }
                    }
                }
                else
                {
                    // The row that opens a group only sets the group's input and maximum; its own
                    // column 3 current is not added to the sum.
                    loadGroupInputCurrent = calcResultLoadGroupInput.ValueWithUnit;

                    // Set load group maximum input current by calculated value.
                    if (row[4] is CalculationResult calcResultLoadGroupMax)
                    {
                        loadGroupMaxCurrent = calcResultLoadGroupMax.ValueWithUnit;
                        currentCurrentL2 = ValueWithUnit.CreateNull(Unit.Ampere);
                    }
                }
            }
        }
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
    }
}
