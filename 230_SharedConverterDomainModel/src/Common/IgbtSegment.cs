/*
 * Holds one segment of an IGBT load: short-time and base-load currents and a duration.
 */
using System;

namespace Shared.Converter.DomainModel.Common;

public class IgbtSegment
{
    public double IShortTime { get;  }
    public double IBaseLoad { get;  }
    public double DeltaI { get;  }
    public double Time { get; }

    public IgbtSegment(double iShortTime, double iBaseload, double time)
    {
        IShortTime = iShortTime;
        IBaseLoad = iBaseload;
        // A ratio, not a difference: 150 over a base load of 100 gives 1.5; a zero base load gives
        // infinity, or NaN if both are zero.
        DeltaI = iShortTime / IBaseLoad;
        Time = time;
    }
}
