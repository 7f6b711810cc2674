/*
 * Helpers for the configuration engine: a null-aware comparison of two configuration statuses, a
 * hash helper, and mappings of the engine's ResultState onto the domain's ValidationResult and
 * CalculationResultType enums.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.DomainServices.Commons.ConfigurationEngine
{
    public static class CommonFunctionsForConfigurationEngine
    {
        public static bool ConfigurationStatusesEqual(IConfigurationStatus xConfigurationStatus, IConfigurationStatus yConfigurationStatus)
        {
            // Exactly one null means unequal. Two nulls fall through both checks and count as
            // equal.
            if (xConfigurationStatus == null && yConfigurationStatus != null || xConfigurationStatus != null && yConfigurationStatus == null) return false;

            if (xConfigurationStatus != null && yConfigurationStatus != null && !xConfigurationStatus.Equals(yConfigurationStatus)) return false;

            return true;
        }

        public static int GetHashCode(object obj)
        {
            var value = 0;

            // A null object contributes 0.
            if (obj != null)
            {
                if (obj is List<int> list)
                {
                    value += list.Aggregate(0, (seed, value) => GetHashCode(value));
                }
                else 
                {
                    value += obj.GetHashCode();
                }
            }
            return value;
        }

        /// <summary>
        /// Extension method, so a state can be mapped with state.MapConfigurationResultState().
        /// </summary>
        public static ValidationResult MapConfigurationResultState(this ResultState state)
        {
            switch (state)
            {
                case ResultState.Ok:
                    return ValidationResult.Ok;
                case ResultState.Warning:
                    return ValidationResult.Warning;
                case ResultState.Error:
                    return ValidationResult.Error;
                // Any ResultState other than Ok, Warning and Error maps to Unknown.
                default:
                    return ValidationResult.Unknown;
            }
        }

        /// <summary>
        /// Same three-way mapping as above, but to CalculationResultType, and called as a plain
        /// static method.
        /// </summary>
        public static CalculationResultType MapConfigurationResultState2CalculationResultType(ResultState state)
        {
            switch (state)
            {
                case ResultState.Ok: 
                    return CalculationResultType.Ok; 
                case ResultState.Warning: 
                    return CalculationResultType.Warning;
                case ResultState.Error: 
                    return CalculationResultType.Error; 
                default:
                    return CalculationResultType.Unknown;
            }

        }
    }
}
