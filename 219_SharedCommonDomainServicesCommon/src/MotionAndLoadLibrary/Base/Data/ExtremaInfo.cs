using System.Globalization;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;

/// <summary>
/// Holds the lowest and highest points of a curve. Both properties stay settable after
/// construction.
/// </summary>
public class ExtremaInfo
    : IExtremaInfo
{
    public ExtremaInfo(IDataPoint minMinimum, IDataPoint maxMaximum)
    {
        MinMinimum = minMinimum;
        MaxMaximum = maxMaximum;
    }

    /// <summary>
    /// Given one of these DataPoints, represents the maximum y-value of this Curve.
    /// </summary>
    public IDataPoint MaxMaximum { get; set; }

    /// <summary>
    /// Given one of these DataPoints, represents the minimum y-value of this Curve.
    /// </summary>
    public IDataPoint MinMinimum { get; set; }

    public override string ToString()
    {
        // Invariant culture keeps number formatting independent of the current locale.
        return string.Format(CultureInfo.InvariantCulture, "Min: {0} | Max: {1}", MinMinimum, MaxMaximum);
    }
}
