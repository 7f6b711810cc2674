/*
 * Adds the function-module share of utilization to a running total as one pipeline step: enabled
 * performance modules first, then basic positioners, then a fixed surcharge when too many axes use
 * a basic positioner. FunctionModuleDataProvider supplies every cost. Because the total is a
 * double?, any cost the provider cannot supply turns the total into null, and IsHandlingCompleted
 * treats a null total as completed.
 */
using Shared.CE.DomainModel;
using Shared.CE.DomainModel.FunctionModules;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.CE.DomainModel.Utilization;
using Shared.CE.DomainServices.Extensions;
using System.Linq;

namespace Shared.CE.DomainServices.Utilization
{
    public class CalculateFunctionModuleUtilization : PipeBase<IEnumerable<ExtendedAxisPropertyContainer>, double?>
    {
        private readonly FunctionModuleDataProvider _provider;

        public CalculateFunctionModuleUtilization(FunctionModuleDataProvider functionModulesDataProvider)
        {
            _provider = functionModulesDataProvider;
        }

        /// <summary>
        /// Check, if the handling has to be interrupted because of unfulfilled technical conditions resp. utilization already exceeds the limit
        /// </summary>
        /// <param name="result">previous result</param>
        /// <returns>true if the handling has to be interrupted</returns>
        protected override bool IsHandlingCompleted(double? result) => result == null;

        protected override double? HandleRequest(IEnumerable<ExtendedAxisPropertyContainer> input, double? prevResult)
        {
            // Nullable addition: a null share or a null incoming total gives null, so the total is
            // checked before each later share is added.
            prevResult += CalculateNormalPerformanceModuleUtilization(input);

            if (prevResult is null)
            {
                return prevResult;
            }

            prevResult += CalculateNormalBasicPositionerUtilization(input);

            if (prevResult is null)
            {
                return prevResult;
            }
            prevResult += CalculateAdditionalUtilizationBasedOnBasicPositionerAxisCount(input);

            return prevResult;
        }

        private double? CalculateNormalPerformanceModuleUtilization(IEnumerable<ExtendedAxisPropertyContainer> axisContainer)
        {
            // Produces one value for each enabled performance module on every axis, looked up by
            // the module name, the axis control mode and the module's performance setting. Modules
            // that are null or disabled add nothing.
            var normalLoad = axisContainer.SelectMany(x => x.FunctionModules.GetPerformanceModulesWithNames()
                .Where(y => y.Module is not null && y.Module.IsEnabled)
                .Select(y => _provider.GetPerformanceModuleUtilization(y.Name, x.ControlMode, y.Module.Performance)))
                .NullableSum();

            return normalLoad * _provider.UtilizationFactor;
        }

        private double? CalculateNormalBasicPositionerUtilization(IEnumerable<AxisPropertyContainer> axisContainer)
        {
            double? utilization = 0.0;

            // Axes with the same basic positioner and position control settings form one group, so
            // each combination pays its first-instance cost only once.
            foreach (var group in axisContainer
                .Select(x => x.FunctionModules.BasicPositioner)
                .Where(x => x is not null && x.IsEnabled)
                .GroupBy(x => (x.BasicPositioner, x.PositionControl)))
            {
                var additionNonBasePositionerFactor = _provider.GetBasicPositionerUtilization(group.Key.BasicPositioner, group.Key.PositionControl);

                // If the provider has no entry for this combination, the total becomes null and
                // the loop stops, so the method returns null.
                utilization += additionNonBasePositionerFactor?.First;
                if (utilization is null)
                {
                    break;
                }

                // Each further group member costs Nth: a group of 3 with First 2.0 and Nth 0.5
                // adds 2.0 + 0.5 * 2 = 3.0.
                utilization += additionNonBasePositionerFactor?.Nth * (group.Count() - 1);

                if (utilization is null)
                {
                    break;
                }
            }

            return utilization * _provider.UtilizationFactor;
        }

        private double? CalculateAdditionalUtilizationBasedOnBasicPositionerAxisCount(IEnumerable<AxisPropertyContainer> axisContainer)
        {
            // The limit is strict and the surcharge is not scaled by UtilizationFactor. With a
            // limit of 4, four enabled basic positioners add 0.0 and five add the surcharge.
            return axisContainer.Count(x => x.FunctionModules?.BasicPositioner?.IsEnabled == true) > _provider.BasicPositionerAxisCountLimit
                ? _provider.BasicPositionerAxisCountLimitExceededUtilization
                : 0.0;
        }
    }
}
