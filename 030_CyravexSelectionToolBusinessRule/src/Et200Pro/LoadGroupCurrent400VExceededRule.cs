/*
 * Raises an error for each row of the Limits.LoadGroupCurrent400V calculation table whose actual
 * load-group current exceeds its limit. Both values are attached to the violation, and the device
 * and its graph are retracted before control passes on to the base handler.
 */
using System.Data;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro
{
    public class LoadGroupCurrent400VExceededRule : BaseDeviceRuleEt200Pro
    {
        public LoadGroupCurrent400VExceededRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            var dataTable = CalculationService
                .CalculateDataTable("Limits.LoadGroupCurrent400V", device, SolutionGraph);
            foreach (var row in dataTable.Rows)
            {
                // DataTable.Rows enumerates as object, so each row is cast to DataRow to read its
                // values. Rows without exactly four columns are ignored.
                var values = (row as global::System.Data.DataRow).ItemArray;

                if (values.Length != 4)
                {
                    continue;
                }

                // Column 2 holds the actual value and column 3 the limit; a row where either is
                // not a CalculationResult is skipped.
                var actualValue = values[2] as CalculationResult;

                if (null == actualValue)
                {
                    continue;
                }

                var requestedValue = actualValue.ValueWithUnit;
                var maxValue = values[3] as CalculationResult;

                if (null == maxValue)
                {
                    continue;
                }

                var maxValueWithUnit = maxValue.ValueWithUnit;

                // The comparison is strictly greater: an actual 12 against a limit 10 adds a
                // violation whose InvolvedObjects are {10, 12}, limit first. An actual equal to
                // the limit passes.
                if (requestedValue > maxValueWithUnit)
                {
                    ConstraintViolations.Add(new RuleConstraintViolation()
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[] {maxValueWithUnit.AsDouble(), requestedValue.AsDouble(),}
                    });
                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);
                }
            }

            // Runs after all rows are checked, whether or not a violation was found.
            base.OnDeviceSelected(deviceGraph);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
        }
    }
}
