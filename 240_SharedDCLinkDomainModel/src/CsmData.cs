/*
 * Describes a product as one record with order number, dimensions, series, description, 24 V and
 * DC link current capacities and an ambient condition current curve, and every member must be set
 * at creation.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;

namespace Shared.DCLink.DomainModel;

public sealed record CsmData
{
    public required string OrderNumber { get; init; }
    public required ProductDimensions Dimensions { get; init; }
    public required string SeriesName { get; init; }
    public required string ProductDescription { get; init; }
    public required int CurrentCarryingCapacity24V { get; init; }
    public required int CurrentCarryingCapacityDcLink { get; init; }
    public required CurveData2D AmbientConditionFactorCurrent { get; init; }
}
