/*
 * A function module that stores the chosen sampling for the basic positioner and for position
 * control. FunctionModuleAvailableItems offers the choices for these values, each depending on the
 * other.
 */
using System;
using Shared.CE.DomainModel.Enums;
using Shared.Common.DomainModel;

namespace Shared.CE.DomainModel.FunctionModules;

public class SamplingModule : FunctionModuleBase, ICloneable<SamplingModule>
{
    public Sampling BasicPositioner { get; set; }

    public Sampling PositionControl { get; set; }

    /// <summary>
    /// All three fields are value types, so the new instance shares nothing with this one.
    /// </summary>
    public SamplingModule Clone()
    {
        return new SamplingModule
        {
            BasicPositioner = BasicPositioner,
            IsEnabled = IsEnabled,
            PositionControl = PositionControl
        };
    }

    /// <summary>
    /// Equal only when the flag and both samplings match. Null and other types give false.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is SamplingModule samplingModule)
        {
            if (IsEnabled == samplingModule.IsEnabled)
            {
                return BasicPositioner == samplingModule.BasicPositioner && PositionControl == samplingModule.PositionControl;
            }
            return false;
        }
        return false;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(IsEnabled, BasicPositioner, PositionControl);
    }
}
