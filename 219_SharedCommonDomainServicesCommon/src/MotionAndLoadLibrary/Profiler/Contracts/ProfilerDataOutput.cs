/*
 * Holds the timing figures of a computed profile, plus one series of double values per Physical
 * that is reachable only through the indexer.
 */
using System.Collections.Generic;

using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts
{
public class ProfilerDataOutput
{
    public ProfilerDataOutput()
    {
        MotionData =
            new Dictionary<Physical, IEnumerable<double>>();
    }

    public MotionMode? MotionMode { get; set; }

    public double TimeOfMovement { get; set; }

    public double TimeOfCycle { get; set; }

    public double DutyCycle { get; set; }

    /// <summary>
    /// Gets or sets the number of cycles.
    /// </summary>
    /// <value>
    /// The number of cycles [#/s].
    /// </value>
    public double NumberOfCycles { get; set; }

    Dictionary<Physical, IEnumerable<double>> MotionData { get; set; }

    /// <summary>
    /// Reading a missing key returns a new empty list that is not stored. Assigning null is
    /// ignored, so a stored series cannot be removed this way.
    /// </summary>
    public IEnumerable<double> this[Physical loadType]
    {
        get
        {
            if (MotionData.ContainsKey(loadType))
                return MotionData[loadType];
            return new List<double>();
        }
        set
        {
            if (value != null)
                MotionData[loadType] = value;
        }
    }
}

}
