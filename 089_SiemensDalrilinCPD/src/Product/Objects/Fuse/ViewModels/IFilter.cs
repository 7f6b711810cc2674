/*
 * Tests one value; the in modifier lets a base-type filter serve derived types.
 */
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.ViewModels
{
    public interface IFilter<in U> 
    {
        bool Matches(U value);
    }
}
