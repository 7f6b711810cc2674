/*
 * A function module with an enabled flag and a selected performance level. Copying, equality and
 * hashing all use exactly these two values.
 */
using System;
using Shared.CE.DomainModel.Enums;
using Shared.Common.DomainModel;

namespace Shared.CE.DomainModel.FunctionModules;

public class PerformanceModule : FunctionModuleBase, ICloneable<PerformanceModule>
{
    public FunctionModulePerformance Performance { get; set; }

    /// <summary>
    /// Returns a new instance, so changing the clone leaves the original unchanged.
    /// </summary>
    public PerformanceModule Clone()
    {
        return new PerformanceModule
        {
            IsEnabled = IsEnabled,
            Performance = Performance
        };
    }

    /// <summary>
    /// Returns false for null or for any object that is not a PerformanceModule. Otherwise both the
    /// flag and the performance must match.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is PerformanceModule performanceModule)
        {
            if (IsEnabled == performanceModule.IsEnabled)
            {
                return Performance == performanceModule.Performance;
            }
            return false;
        }
        return false;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(IsEnabled, Performance);
    }
}
