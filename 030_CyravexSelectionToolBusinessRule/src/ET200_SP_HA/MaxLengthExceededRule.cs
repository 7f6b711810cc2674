/*
 * Checks each ET200_SP_HA device's computed module width against the usable length of its first
 * unplugged rack. It records a conformity when the width fits and an error violation otherwise.
 * When waits for the auto-rule gate, lets IterateDevices call OnDeviceSelected for each matching
 * device, then marks itself done. On a violation the device and its graph are retracted from the
 * facts, and the violation carries the overflow in whole millimetres and the usable length in
 * metres.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Units;
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA
{
    public class MaxLengthExceededRule : BaseDeviceRuleEt200SpHa
    {
        public MaxLengthExceededRule()
        {
            RuleType = RuleTypes.Error;
        }

        private static bool AssertDeviceLength(ValueWithUnit deviceLength, ValueWithUnit rackUsableLength)
        {
            // A missing device width counts as fitting, while a known width against a missing
            // usable length counts as too long.
            if (deviceLength.IsNull) return true;
            if (rackUsableLength.IsNull) return false;

            return deviceLength <= rackUsableLength;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var dev = GetDevice(deviceGraph);
            // First throws if the device has no unplugged rack.
            var rack = dev.GetArticlesUnplugged<Rack>(SolutionGraph).First();
            var usableLength = ProductService
                .GetArticlePropertyValue(rack.Mlfb, "LengthUsable");

            var devWidth = CalculationService
                .CalculateValueWithUnit("Limits.DeviceDimensionModules.Width", dev, deviceGraph);

            if (AssertDeviceLength(devWidth, usableLength))
            {
                Conformities.Add(new RuleConformity
                {
                    Object = dev,
                    Rule = this,
                });
            }
            else
            {
                // Midpoint rounding goes away from zero, so a 4.5 mm overflow is reported as 5 mm.
                var difference = (devWidth - usableLength)
                    .AsUnit(Unit.MilliMeter)
                    .Round(precision: 0, MidpointRounding.AwayFromZero);
                var usableLengthInMeter =
                    usableLength.AsUnit(Unit.Meter);
                
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = dev,
                    Rule = this,
                    InvolvedObjects = [difference, usableLengthInMeter]
                });

                FactLocator.Retract(dev);
                FactLocator.Retract(deviceGraph);
            }
        }

        public override bool When()
        {
            if (!base.When()) return false;
            if (!IsDone<AllAutoRulesCompletedRule>()) return false;
            // The result of IterateDevices is ignored, so the rule is marked done and When returns
            // true even when no device matches.
            IterateDevices(d => "ET200_SP_HA" == d.DeviceTypeId);

            MarkAsDone<MaxLengthExceededRule>();

            return true;
        }
    }
}
