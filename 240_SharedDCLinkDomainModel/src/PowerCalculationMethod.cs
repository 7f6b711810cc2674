/*
 * The two ways of rating power: total power rating or paraxial rating.
 */
using Shared.DCLink.DomainModel.Arrangement;

namespace Shared.DCLink.DomainModel
{
    public enum PowerCalculationMethod
    {
        TotalPowerRating,
        ParaxialRating
    }
}
