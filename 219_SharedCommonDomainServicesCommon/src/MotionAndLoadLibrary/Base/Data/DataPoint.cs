/*
 * A mutable x-y pair whose ToString always uses the invariant culture. So DataPoint(1.5, 2) prints
 * "(1.5; 2)" whatever the current culture's decimal separator is.
 */
using System;
using System.Globalization;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;

/// <summary>
/// Plain x-y sample of a curve.
/// </summary>
[Serializable]
public class DataPoint : IDataPoint
{
    public DataPoint(double x, double y)
    {
        X = x;
        Y = y;
    }

    public double X { get; set; }

    public double Y { get; set; }

    public override string ToString()
    {
        return string.Format(CultureInfo.InvariantCulture, "({0}; {1})", X, Y);
    }
}
