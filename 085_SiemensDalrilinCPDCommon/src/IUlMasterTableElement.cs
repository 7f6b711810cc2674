/*
 * Gives one read-only row of UL ratings: a rated current for each fuse class plus a general one,
 * the fuse operating class, the short-circuit current rating and the coordination type.
 */
using Siemens.Dalrilin.CableDimensioning.Common.Ul;

namespace Siemens.Dalrilin.CPD.Common
{
    public interface IUlMasterTableElement
    {
        double FuseJRatedCurrent { get; }
        double FuseCCRatedCurrent { get; }
        double FuseLRatedCurrent { get; }
        double FuseRK1RatedCurrent { get; }
        double FuseRK5RatedCurrent { get; }
        double FuseK5RatedCurrent { get; }
        double FuseRatedCurrent { get; }
        FuseOperatingClass FuseOperatingClass { get; }
        int ShortCircuitCurrentRating { get; }
        CpdCoordinationType CoordinationType { get; }
    }
}
