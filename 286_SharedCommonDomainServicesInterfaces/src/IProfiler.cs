using System;

namespace Shared.Common.DomainServices.Interfaces;

/// <summary>
/// Measures how long a job runs: dispose the object returned by StartTimeMeasurement to stop
/// the measurement; LastRun then holds its duration.
/// </summary>
public interface IProfiler
{
    TimeSpan LastRun { get; }

    IDisposable StartTimeMeasurement();
}
