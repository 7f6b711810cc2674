/*
 * Raises an error when an ET200_SP device's current backplane bus width, calculated under
 * "Limits.BackplaneBusWidth.Current", is greater than the maximum calculated under
 * "Limits.BackplaneBusWidth.Max"; equal values pass. It uses the Device overload of
 * OnDeviceSelected and reads the graph from SolutionGraph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class MaxBackplaneBusWidthRule : BaseDeviceRuleEt200Sp
    {
        public MaxBackplaneBusWidthRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(Device device)
        {
            var maxBackplaneBusWidth = CalculationService.CalculateValueWithUnit("Limits.BackplaneBusWidth.Max", device, SolutionGraph);
            var currentBackplaneBusWidth = CalculationService.CalculateValueWithUnit("Limits.BackplaneBusWidth.Current", device, SolutionGraph);

            if (currentBackplaneBusWidth > maxBackplaneBusWidth)
            {
                // The involved objects are the overshoot in millimetres, rounded to a whole number
                // with Math.Round's default midpoint-to-even rounding, then the limit in
                // millimetres: a current width of 0.5204 m against 0.5 m gives 20 and 500.
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[]
                    {
                        System.Math.Round((currentBackplaneBusWidth - maxBackplaneBusWidth).AsUnit(Unit.MilliMeter).AsDouble()),
                        maxBackplaneBusWidth.AsUnit(Unit.MilliMeter).AsDouble()
                    }
                });

                FactLocator.Retract(device);
            }

        }

        /// <summary>
        /// wird beim ausführen der compilierten Regel aufgerufen
        /// </summary>
        public override bool When()
        {
            if (!base.When())
                return false;

            var iterateDevices = IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
            return iterateDevices;
        }
    }
}
