/*
 * Checks each "Sinumerik808DAdvanced" device for more than one connected main axis. Each visited
 * device gets exactly one result: a warning violation when there are two or more main axes,
 * otherwise a conformity.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Plugin.MotionControl;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Data;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Rules
{
    internal class ConnectedMainAxisCountExceededRule : BaseDeviceRule
    {
        public ConnectedMainAxisCountExceededRule()
        {
            RuleType = "Warning";
        }

        protected override void OnDeviceSelected(Device device)
        {
            var sinumerik808DataProvider = new Sinumerik808DataProvider(ProductService, null);
            var accessorProvider = FactLocator.ResolveGlobal<IMotionControlAccessorProvider>();
            // Counts only axes of type MainAxisAxis, unlike the total-count rule, which passes
            // every AxisType.
            var connectedMainAxesCount = sinumerik808DataProvider.ConnectedAxesCount(device, new AxisType[] { AxisType.MainAxisAxis}, accessorProvider);

            // Zero or one main axis passes. Example: 2 connected main axes gives 2 > 1, which is a
            // violation.
            if (connectedMainAxesCount  > 1)
            {
                ConstraintViolations.Add(new Rule.RuleConstraintViolation(device, this));
            }
            else
            {
                Conformities.Add(new Rule.RuleConformity() { Object = device, Rule = this });
            }
        }

        public override bool When()
        {
            if (!base.When()) return false;

            IterateDevices(d => d.DeviceTypeId == "Sinumerik808DAdvanced");

            MarkAsDone<ConnectedMainAxisCountExceededRule>();

            return true;
        }
    }
}
