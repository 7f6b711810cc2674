namespace Siemens.Dalrilin.CPD.Common;

using System;

/// <summary>
/// Attribute class to exclude elements below current threshold.
/// </summary>
public class CpdExcludeElementsBelowCurrentThreshold : Attribute
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CpdExcludeElementsBelowCurrentThreshold"/> class.
    /// </summary>
    /// <param name="threshold">The threshold value.</param>
    public CpdExcludeElementsBelowCurrentThreshold(double threshold)
    {
        // The threshold is kept as given; no range or sign check is made here, so zero or negative
        // values pass through.
        this.Threshold = threshold;
    }

    /// <summary>
    /// Gets the threshold value.
    /// </summary>
    public double Threshold { get; }
}
