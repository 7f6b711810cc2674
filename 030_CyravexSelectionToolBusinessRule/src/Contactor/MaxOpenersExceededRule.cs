/*
 * For each contactor, takes the first of its modules that is not in the "AsInterface" device type
 * and reads that module's "MaxAllowedOpeners" property. When the limit exists, the opener counts
 * of all the device's unplugged articles are summed. A sum above the limit gives an Error
 * violation naming the module and the limit, and the device and its graph are retracted. Every
 * other case, including no qualifying module or no limit, ends in a conformity. When restricts
 * IterateDevices to "Contactor" devices and then marks the rule done.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.Contactor
{
    /// <summary>
    /// Checks if the maximum allowed number of normally closed contacts for the contactor module was exceeded
    /// </summary>
    public class MaxOpenersExceededRule : BaseDeviceRule
    {
        #region Constructors

        public MaxOpenersExceededRule()
        {
            RuleType = "Error";
        }

        #endregion

        #region Methods

        #region Private

        /// <summary>
        /// Reparses the value's string form as a unitless Number so openers from different articles
        /// can be summed and compared.
        /// </summary>
        private static ValueWithUnit ConvertToNumber(ValueWithUnit valueWithUnit)
        {
            return ValueWithUnit.Create(valueWithUnit.AsString(), Unit.Number);
        }

        private ValueWithUnit GetOpeners(string mlfb)
        {
            return ConvertToNumber(ProductService.GetPropertyValueById(mlfb, "PMD_ABP094_001_000", true));
        }

        /// <summary>
        /// Keeps the limit lookup away from modules that are members of the "AsInterface" device
        /// type.
        /// </summary>
        private bool IsNotAsi(Module module)
        {
            return !ProductService.IsMemberOfDeviceType(module.Mlfb, "AsInterface");
        }

        #endregion

        #region Protected

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);

            // Only the first qualifying module is consulted, even if the device has several.
            Module module = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph, false).FirstOrDefault(IsNotAsi);
            if (module != null)
            {
                ValueWithUnit maxOpeners = ProductService.GetPropertyValueById(module.Mlfb, "MaxAllowedOpeners", false);
                if (!maxOpeners.IsNull)
                {
                    // Sums openers over every unplugged Article, not only accessories. Example:
                    // with a limit of 2, three articles with one opener each sum to 3 and fail;
                    // two such articles equal the limit and pass.
                    ValueWithUnit openers = device
                        .GetArticlesUnpluggedWithOrderOnly<Article>(deviceGraph, true)
                        .Select(a => GetOpeners(a.Mlfb))
                        .DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Number))
                        .Sum();

                    if (openers > maxOpeners)
                    {
                        // The limit goes in as an int next to the module whose property supplied
                        // it.
                        object[] involvedObjects = { module, maxOpeners.AsInt() };

                        RuleConstraintViolation violation = new RuleConstraintViolation
                        {
                            Object = device,
                            Rule = this,
                            InvolvedObjects = involvedObjects
                        };

                        ConstraintViolations.Add(violation);

                        FactLocator.Retract(device);
                        FactLocator.Retract(deviceGraph);

                        // Returning here keeps the violating device from also receiving the
                        // conformity below, so each device gets exactly one outcome.
                        return;
                    }
                }
            }

            Conformities.Add(new RuleConformity { Object = device, Rule = this });
        }

        #endregion

        #region Public

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            bool result = IterateDevices(d => "Contactor" == d.DeviceTypeId);

            MarkAsDone<MaxOpenersExceededRule>();

            return result;
        }

        #endregion

        #endregion
    }
}
