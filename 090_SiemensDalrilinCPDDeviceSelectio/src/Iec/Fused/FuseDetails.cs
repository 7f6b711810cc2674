/*
 * Describes one fuse and reads its maximum let-through energy and maximum let-through current from
 * curve data. Each value is computed on its first request and then cached. Both computations ask
 * the curve data provider for a three-phase, fused configuration keyed by Mlfb and by the supply
 * voltage written in invariant culture. Mlfb and SupplyVoltage must therefore be set before the
 * first Get call, and later changes to them do not alter a value already cached.
 */
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CurveDataLib.Common;
using System.Globalization;

namespace Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;

/// <inheritdoc/>
public class FuseDetails : IFuseDetails
{
    private readonly ICurveDataProvider m_CurveDataProvider;
    /// <summary>
    /// Set up in the constructor, so ComputeMaxI2t runs at most once, on the first GetMaxI2t call.
    /// </summary>
    private readonly Lazy<ValueWithUnit?> m_MaxI2tLazy;
    private readonly Lazy<ValueWithUnit?> m_MaxIcLazy;

    /// <inheritdoc/>
    public string Mlfb { get; set; }

    /// <inheritdoc/>
    public FuseOperatingClass OperatingClass { get; set; }

    /// <inheritdoc/>
    public ValueWithUnit RatedCurrent { get; set; }

    /// <inheritdoc/>
    public ValueWithUnit SupplyVoltage { get; set; }

    /// <inheritdoc/>
    public FuseMountingType MountingType { get; set; }

    /// <inheritdoc/>
    public string Size { get; set; }

    /// <inheritdoc/>
    public FuseIndicatorDesign IdentificationIndicator {get;internal set;}

    public FuseDetails(ICurveDataProvider curveDataProvider)
    {
        m_CurveDataProvider = curveDataProvider;
        m_MaxI2tLazy=new Lazy<ValueWithUnit?>(ComputeMaxI2t);
        m_MaxIcLazy = new Lazy<ValueWithUnit?>(ComputeMaxIc);
    }

    /// <inheritdoc/>
    public ValueWithUnit? GetMaxI2t()
    {
        return m_MaxI2tLazy.Value;
    }

    /// <inheritdoc/>
    public ValueWithUnit? GetMaxIc()
    {
        return m_MaxIcLazy.Value;
    }

    private ValueWithUnit? ComputeMaxI2t()
    {
        var curveData =
            m_CurveDataProvider.GetCurveData(
                new FeederDeviceConfiguration(isSinglePhaseLoad: false)
                {
                    ProtectorMlfb = Mlfb, IsFused = true
                },
                SupplyVoltage.AsString(CultureInfo.InvariantCulture));
        var data = curveData.LetThroughEnergy;

        // Returns null when the provider supplies no let-through energy data. Otherwise the y
        // value of the curve's last point is returned as the maximum, in A²s.
        return data?.Curve!.Ey.LastOrDefault().As(Cyravex.Shared.Units.Unit.SquareAmpereSecond);
    }

    private ValueWithUnit? ComputeMaxIc()
    {
        var curveData =
            m_CurveDataProvider.GetCurveData(
                new FeederDeviceConfiguration(isSinglePhaseLoad: false) { ProtectorMlfb = Mlfb, IsFused = true },
                SupplyVoltage.AsString(CultureInfo.InvariantCulture));
        var data = curveData.LetThroughCurrent;

        // Same rule as the energy case, but read from the let-through current curve and tagged in
        // ampere.
        return data?.Curve!.Ey.LastOrDefault().As(Cyravex.Shared.Units.Unit.Ampere);
    }
}
