/*
 * Gives an acknowledgeable info message for MobilePanel devices whose first ordered module has a
 * WirelessInterfaceCount that is present and non-zero. Such a panel is reported by name. Then
 * inserts a passed fact for this rule after the base Then has run.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Shared.Units;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.MobilePanel
{
    public class ScalanceAccessPointRequiredRule : PureBaseDeviceRule, IAcknowledgeableRule
    {
        public ScalanceAccessPointRequiredRule()
            : base()
        {
            RuleType = "Info";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // A missing device or device module ends the check without a message.
            if (null == device)
                return;

            var deviceBase = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph, false).FirstOrDefault();

            if (null == deviceBase)
            {
                return;
            }

            // The property is read from the product data for the module's article number.
            var valueWirelessCount = ProductService.GetArticlePropertyValue(deviceBase.Mlfb, "WirelessInterfaceCount");

            if (valueWirelessCount.IsNull)
                return;

            // A count of 0 is compared as a Number-unit quantity. A panel without wireless
            // interfaces needs no access point.
            if (valueWirelessCount == 0.As(Unit.Number))
                return;

            var constraintViolation = new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[]
                {
                    device.Name
                }
            };

            ConstraintViolations.Add(constraintViolation);
        }

        public override void Then()
        {
            base.Then();
            // The passed fact is inserted on every Then, whether or not a violation was recorded.
            FactLocator.Insert(new RulePassedFact<ScalanceAccessPointRequiredRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => "MobilePanel" == d.DeviceTypeId);
        }
    }
}
