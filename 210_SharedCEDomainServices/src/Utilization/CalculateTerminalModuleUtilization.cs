/*
 * Adds terminal module utilization to the running total one module type at a time. Each public
 * property of TerminalModuleDataProvider names a type and holds its cost for each performance
 * level.
 */
using Shared.CE.DomainModel.TerminalModules;
using Shared.CE.DomainModel.Utilization;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using System.Reflection;

namespace Shared.CE.DomainServices.Utilization
{
    public class CalculateTerminalModuleUtilization : PipeBase<IEnumerable<TerminalModuleContainer>, double?>
    {
        private readonly TerminalModuleDataProvider _provider;

        public CalculateTerminalModuleUtilization(TerminalModuleDataProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Check, if the handling has to be interrupted because of unfulfilled technical conditions resp. utilization already exceeds the limit
        /// </summary>
        /// <param name="result">previous result</param>
        /// <returns>true if the handling has to be interrupted</returns>
        protected override bool IsHandlingCompleted(double? result) => result == null;

        protected override double? HandleRequest(IEnumerable<TerminalModuleContainer> input, double? prevResult)
        {
            // Null input leaves the total unchanged.
            if (input is not null)
            {
                foreach (var tmPropertyInfo in typeof(TerminalModuleDataProvider).GetProperties())
                {
                    // A module is matched to a property when the string form of its type equals
                    // the property name. Modules whose type matches no property add nothing.
                    var tms = input.Where(tm => tm.TerminalModuleType.ToString() == tmPropertyInfo.Name);

                    prevResult += CalculateUtilizationOfTerminalModuleType(tms, tmPropertyInfo);

                    if (prevResult is null)
                    {
                        break;
                    }
                }
            }
            return prevResult;
        }

        private double? CalculateUtilizationOfTerminalModuleType(IEnumerable<TerminalModuleContainer> terminalModules, PropertyInfo tmPropertyInfo)
        {
            var utilization = 0.0;

            // A type with no modules contributes 0.0 and its property is never read.
            if (terminalModules.Any())
            {
                var countByPerformanceLevel = terminalModules
                    .GroupBy(tm => tm.PerformanceLevel)
                    .ToDictionary(g => g.Key, g => g.Count());

                var tmUtilizationByPerformanceLevel = tmPropertyInfo.GetValue(_provider) as Dictionary<PerformanceLevel, OrdinalData>;

                foreach (var group in countByPerformanceLevel)
                {
                    // A performance level with no cost entry makes this type's result null, so the
                    // caller's total becomes null and its loop stops.
                    if (!tmUtilizationByPerformanceLevel.TryGetValue(group.Key, out var tmUtilization))
                    {
                        return null;
                    }

                    // The first module at a level costs First and each further one costs Nth:
                    // three modules with First 1.0 and Nth 0.25 give 1.0 + 0.25 * 2 = 1.5.
                    utilization += tmUtilization.First + tmUtilization.Nth * (group.Value - 1);
                }
            }

            return utilization;
        }
    }
}
