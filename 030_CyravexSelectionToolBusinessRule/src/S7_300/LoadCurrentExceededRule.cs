/*
 * Reports an error when an S7_300 device with a CPU needs more backplane bus current than its
 * limit, as computed by the Limits.BackplaneBusCurrent calculation. Each row of the resulting
 * table is expected to carry three items: the second holds the required value and the third the
 * limit. The first exceeding row records a violation with both numbers and retracts the device and
 * its graph.
 */
using System;
using System.Data;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    public class LoadCurrentExceededRule : BaseDeviceRuleS7300
    {
        public LoadCurrentExceededRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (null == device)
            {
                return;
            }

            if (!device.GetArticlesPluggedInRacks<Module>(deviceGraph).Any(mod =>
                    ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Cpu")))
            {
                return;
            }

            var dataTable = CalculationService.CalculateDataTable("Limits.BackplaneBusCurrent",
                device,
                deviceGraph);

            if (null == dataTable)
            {
                return;
            }

            foreach (DataRow row in dataTable.Rows)
            {
                var calcRow = row.ItemArray;

                // A row of any other width ends the whole check, not just that row, so later rows
                // are never read.
                if(calcRow.Count() != 3)
                {
                    return;
                }

                if (calcRow[1] is CalculationResult calculationResult)
                {
                    var required = calculationResult.ValueWithUnit.AsDouble();

                    var limit = (calcRow[2] as CalculationResult).ValueWithUnit.AsDouble();

                    // A limit within double.Epsilon of zero is skipped. Example: required 1.2
                    // against limit 1.0 is a violation, while 1.0 against 1.0, or any value
                    // against a limit of 0, is not.
                    if (required <= limit || Math.Abs(limit) < double.Epsilon)
                    {
                        continue;
                    }

                    ConstraintViolations.Add(new RuleConstraintViolation(device, this)
                    {
                        InvolvedObjects = new object[] { limit, required }
                    });
                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);
                    return;
                }
            }
        }

        public override bool When()
        {
            return base.When() && IterateDevices(target => "S7_300" == target.DeviceTypeId);
        }
    }
}
