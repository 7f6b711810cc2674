using System;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;

/// <summary>
/// Interface for mathematical delegation.
/// </summary>
public interface IDataPointSource
{
    /// <summary>
    /// Notifies subscribers that the data has changed.
    /// </summary>
    event EventHandler DataChanged;

    /// <summary>
    /// Gives the Y value for the given X value by linear interpolation.
    /// </summary>
    /// <param name="inputX">The X value for which the Y value shall be determined. Given in S1.</param>
    /// <returns>The Y value for the given X value.</returns>
    double GetY(double inputX);
}
