/*
 * A settable IUlMasterTableElement that stores fuse rated currents per fuse class, the operating
 * class, the short-circuit rating and the coordination type. The copy constructor takes over every
 * property from the source; with a null source, all values stay at their defaults.
 */
using Siemens.Dalrilin.CableDimensioning.Common.Ul;

namespace Siemens.Dalrilin.CPD.Common.Models;

public class UlMasterTableElementModel : IUlMasterTableElement
{
    public UlMasterTableElementModel()
    {
    }

    /// <summary>
    /// Copies the values into a new object, so later changes do not reach the source. The UL feeder
    /// snapshot uses this in its constructor and in GetFeederModel.
    /// </summary>
    public UlMasterTableElementModel(IUlMasterTableElement value)
    {
        if (value == null)
        {
            return;
        }

        FuseCCRatedCurrent = value.FuseCCRatedCurrent;
        FuseJRatedCurrent = value.FuseJRatedCurrent;
        FuseK5RatedCurrent = value.FuseK5RatedCurrent;
        FuseLRatedCurrent = value.FuseLRatedCurrent;
        FuseRK1RatedCurrent = value.FuseRK1RatedCurrent;
        FuseRK5RatedCurrent = value.FuseRK5RatedCurrent;
        FuseRatedCurrent = value.FuseRatedCurrent;
        FuseOperatingClass = value.FuseOperatingClass;
        ShortCircuitCurrentRating = value.ShortCircuitCurrentRating;
        CoordinationType = value.CoordinationType;
    }

    public double FuseJRatedCurrent { get; set; }
    public double FuseCCRatedCurrent { get; set; }
    public double FuseLRatedCurrent { get; set; }
    public double FuseRK1RatedCurrent { get; set; }
    public double FuseRK5RatedCurrent { get; set; }
    public double FuseK5RatedCurrent { get; set; }
    public double FuseRatedCurrent { get; set; }
    public FuseOperatingClass FuseOperatingClass { get; set; }
    public int ShortCircuitCurrentRating { get; set; }
    public CpdCoordinationType CoordinationType { get; set; }
}
