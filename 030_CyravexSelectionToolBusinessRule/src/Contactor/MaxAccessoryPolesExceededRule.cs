/*
 * For each contactor, adds up the closer and opener counts (two product properties read by article
 * number) over its unplugged accessory articles. A total above 4 gives an Error violation, and the
 * device and its graph are retracted from the fact store. Otherwise the device gets a conformity.
 * When restricts IterateDevices to "Contactor" devices and then marks the rule done.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.Contactor
{
    public class MaxAccessoryPolesExceededRule : BaseDeviceRule
    {
        public MaxAccessoryPolesExceededRule()
        {
            RuleType = "Error";
        }

        /// <summary>
        /// A null value stays null but typed as Number. Any other value is reparsed from its string
        /// form as a unitless Number, so closers and openers can be added.
        /// </summary>
        private static ValueWithUnit ConvertToNumber(ValueWithUnit valueWithUnit)
        {
            if (valueWithUnit.IsNull)
            {
                return ValueWithUnit.CreateNull(Unit.Number);
            }

            return ValueWithUnit.Create(valueWithUnit.AsString(), Unit.Number);
        }

        private ValueWithUnit GetClosers(string mlfb)
        {
            return ConvertToNumber(ProductService.GetPropertyValueById(mlfb, "PMD_ABP095_001_000", true));
        }

        private ValueWithUnit GetOpeners(string mlfb)
        {
            return ConvertToNumber(ProductService.GetPropertyValueById(mlfb, "PMD_ABP094_001_000", true));
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);

            // Each accessory contributes closers plus openers. DefaultIfEmpty gives Sum a single
            // null Number when there are no accessories. Example: accessories with 2+1 and 1+1 sum
            // to 5, which exceeds 4; accessories with 2+2 sum to 4 and conform.
            ValueWithUnit poles = device
                .GetArticlesUnpluggedWithOrderOnly<Accessory>(deviceGraph, true)
                .Select(a => GetClosers(a.Mlfb) + GetOpeners(a.Mlfb))
                .DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Number))
                .Sum();

            // More or equal than 5 poles in total
            if (poles > ValueWithUnit.Create(4, Unit.Number))
            {
                // The involved object is the limit 4 itself, not the counted total.
                object[] involvedObjects = { 4 };

                RuleConstraintViolation violation = new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = involvedObjects
                };

                ConstraintViolations.Add(violation);

                // Retracting the device and its graph takes them out of the facts after the
                // violation is recorded.
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
            else
            {
                Conformities.Add(new RuleConformity { Object = device, Rule = this });
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // The rule is marked done after iterating, whatever the result.
            bool result = IterateDevices(d => "Contactor" == d.DeviceTypeId);

            MarkAsDone<MaxAccessoryPolesExceededRule>();

            return result;
        }
    }
}
