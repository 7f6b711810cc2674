/*
 * Reports an error for each rack width failure that RackWidthHelper returns for the selected
 * ET200_SP device graph. When checks the base conditions first and then filters for devices whose
 * DeviceTypeId is ET200_SP. OnDeviceSelected passes the product and calculation services to the
 * helper, asks it for failures and turns each one into a violation.
 */
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model.Extensions;
using NetworkInterface = Cyravex.Business.SelectionTool.Model.Network.NetworkInterface;
using Cyravex.Business.Rules;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper.ValueObjects;


namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    /// <summary>
    ///     If the width of the created rack exceeds the maximum width,
    ///     the rule must announce this. 
    /// </summary>
    [SlotDependency]
    public class RackWidthExceededRule : BaseDeviceRuleEt200Sp
    {
        public RackWidthExceededRule()
        {
            RuleType = RuleTypes.Error;
        }


        /// <inheritdoc />
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            var helper = new RackWidthHelper(ProductService, CalculationService);
            // The helper decides what counts as too wide; this method only reports, so an empty
            // result adds no violation.
            var violations = helper.GetRackWidthFailureResult(deviceGraph, device);

            foreach (RackWidthResult violation in violations)
            {
                // Rack name, width and width text go into InvolvedObjects in this order, with one
                // violation per rack result.
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[]
                    {
                        violation.RackName,
                        violation.RackWidth,
                        violation.WidthString
                    }
                });
            }
        }

        public override bool When()
        {
            return base.When()
                   && IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
