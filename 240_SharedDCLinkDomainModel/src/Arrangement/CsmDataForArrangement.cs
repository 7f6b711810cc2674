/*
 * Immutable record holding dimensions, the DC link and 24V current-carrying capacities and the
 * output current for arrangement, compared with a record's compiler-generated member-wise
 * equality.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.DCLink.DomainModel.Arrangement;

public sealed record CsmDataForArrangement
{
    public required ProductDimensions Dimensions
    {
        get;
        init;
    }

    public int CurrentCarryingCapacityDcLink
    {
        get;
        init;
    }

    public int CurrentCarryingCapacity24V
    {
        get;
        init;
    }

    public double OutputCurrent
    {
        get;
        init;
    }
}
