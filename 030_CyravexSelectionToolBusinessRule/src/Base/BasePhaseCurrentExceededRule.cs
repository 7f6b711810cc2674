/*
 * Checks every module plugged into a device's racks for L1 or L2 sum currents that reach their
 * maximum, and only after all auto rules have completed. A current comes from the "ModifiedL1Sum"
 * or "ModifiedL2Sum" property when that property is readable. Otherwise it comes from the 24 V DC
 * calculation service, using the module's first Dc24Volt interface of type "Dc24Volt2L". Each
 * offending module adds a violation on the device and retracts the device and its graph, so one
 * device can collect several identical violations. The base maximum is 4 unless a subclass
 * overrides it.
 */
using System;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Dc24Volt.Auto;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
    /// <summary>
    /// Base rule to check for phase current exceeds
    /// </summary>
    public abstract class BasePhaseCurrentExceededRule : BaseDeviceRule
    {
        private IDc24VoltCalculationService _dc24VCalc;

        /// <summary>
        /// Created on first use and cached for the lifetime of this rule instance.
        /// </summary>
        protected IDc24VoltCalculationService Dc24VoltCalculationService => _dc24VCalc ??= CalculationServiceLocator.GetDc24VoltCalculationService(ProductService);

        private const string Modified1LSumPropertyKey = "ModifiedL1Sum";
        private const string Modified2LSumPropertyKey = "ModifiedL2Sum";

        protected BasePhaseCurrentExceededRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(Device device)
        {
            foreach (var module in device.GetArticlesAllPluggedInRacks<Module>(SolutionGraph))
            {
                var l1 = GetL1Current(module);
                var l2 = GetL2Current(module);

                // Currents are rounded to one decimal before comparing. For example, 3.96 becomes
                // 4.0, which reaches the base maximum of 4, while 3.94 becomes 3.9 and passes.
                if (Math.Round(l1, 1) >= CalculateSumCurrentMax(module, "SumCurrent1LMax")
                    || Math.Round(l2, 1) >= CalculateSumCurrentMax(module, "SumCurrent2LMax"))
                {
                    AddViolation(device);
                }
            }
        }

        /// <summary>
        /// The base ignores both arguments and returns 4 for every module.
        /// </summary>
        protected virtual double CalculateSumCurrentMax(Article article, string sumCurrentMaxPropertyKey)
        {
            return 4;
        }

        private double GetL1Current(Module module)
        {
            if (!Current(module, Modified1LSumPropertyKey, out var sumL1))
            {
                return CalculatedL1SumCurrent(module);
            }

            return sumL1;
        }

        private double GetL2Current(Module module)
        {
            if (!Current(module, Modified2LSumPropertyKey, out var sumL2))
            {
                return CalculatedL2SumCurrent(module);
            }

            return sumL2;
        }

        private static bool Current(Module module, string propertyKey, out double lCurrent)
        {
            lCurrent = 0;
            var property = module.GetProperty(propertyKey);
            // A boxed double is used directly; any other type starts at 0. A zero value then goes
            // through an invariant-culture parse of ToString(). So a string "2.5" yields 2.5, and
            // a stored 0 or "0" still returns true with 0, which skips the calculated current.
            var value = property as double? ?? 0;
            if(value == 0)
            {
                if(property == null || !double.TryParse(property.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out value))
                {
                    // A missing property or unparsable text returns false, and the caller falls
                    // back to the calculated current.
                    return false;
                }
            }

            lCurrent = value;
            return true;
        }

        private double CalculatedL1SumCurrent(Module module)
        {
            // Only the first matching interface is used. A module without one gets 0, which is
            // below the base maximum.
            var networkInterface = module.GetNetworkInterfaces(SolutionGraph).FirstOrDefault(HasDc24VoltType);
            if (null != networkInterface)
            {
                return Dc24VoltCalculationService.GetCurrentConsumption1L(SolutionGraph, networkInterface);
            }

            return 0;
        }

        private static bool HasDc24VoltType(NetworkInterface networkInterface)
        {
            if (networkInterface.NetworkType != "Dc24Volt")
                return false;

            // Both the network type "Dc24Volt" and the interface type "Dc24Volt2L" must match.
            return networkInterface.GetProperty("Dc24VoltInterfaceType") as string
                   == "Dc24Volt2L";
        }

        private double CalculatedL2SumCurrent(Module module)
        {
            var networkInterface = module.GetNetworkInterfaces(SolutionGraph).FirstOrDefault(HasDc24VoltType);
            if (null != networkInterface)
            {
                return Dc24VoltCalculationService.GetCurrentConsumption2L(SolutionGraph, networkInterface);
            }

            return 0;
        }

        private void AddViolation(Device device)
        {
            var violation = new RuleConstraintViolation
            {
                Object   = device,
                Rule     = this,
                Parent   = null,
            };

            ConstraintViolations.Add(violation);

            // The retraction repeats for every further offending module of the same device.
            FactLocator.Retract(device);
            RetractDeviceGraph(device);
        }

        public override bool When()
        {
            if (!base.When()) return false;

            // Waits for AllAutoRulesCompletedRule, so currents are checked only after the auto
            // rules have finished changing the configuration.
            return IsDone<AllAutoRulesCompletedRule>();
        }
    }
}
