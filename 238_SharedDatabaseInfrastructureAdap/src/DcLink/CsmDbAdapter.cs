/*
 * Reads 24 V power supply product rows from the sizer database and turns them into CsmData
 * objects. Each lookup opens its own context from the provider, queries without change tracking,
 * and disposes the context when the method returns. The first matching row, if any, is passed to
 * BuildCsmData, which copies dimensions, order number, series, description and capacities, and
 * converts the ambient condition factor into a curve.
 */
using Microsoft.EntityFrameworkCore;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Database.Infrastructure.Adapters.Common;
using Shared.Database.Infrastructure.Compare;
using Shared.Database.Infrastructure.DbContext;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainServices.Interfaces.Database;

namespace Shared.Database.Infrastructure.Adapters.DcLink;

public class CsmDbAdapter : IDbAdapterForCsm
{
#region Members

    private readonly IDbContextProvider<SizerContext> _dbContextProvider;

#endregion


#region Constructors

    public CsmDbAdapter(IDbContextProvider<SizerContext> dbContextProvider)
    {
        _dbContextProvider = dbContextProvider;
    }

#endregion


#region Methods

    public CsmData? GetCsmData(string? orderNumber)
    {
        // A null order number returns null before any context is opened.
        if (orderNumber == null)
            return null;

        using var context = _dbContextProvider.GetDbContext();

        // No ordering is applied, so if several rows match, the database's row order decides which
        // one is used.
        var dbObject = context.PowerSupply24VProducts.AsNoTracking()
            .FirstOrDefault(x => SizerDbFunctions.MatchOrderNumberListWithDot(orderNumber, x.OrderNumber));

        return dbObject is not null ? BuildCsmData(dbObject) : null;
    }


    public CsmData? GetDefaultCsmData()
    {
        using var context = _dbContextProvider.GetDbContext();

        // Without a filter or ordering, the default is whichever row the database returns first;
        // an empty table yields null.
        var dbObject = context.PowerSupply24VProducts.AsNoTracking().FirstOrDefault();

        return dbObject is not null ? BuildCsmData(dbObject) : null;
    }


    private static CsmData BuildCsmData(PowerSupply24VDb dbObject)
    {
        return new CsmData()
        {
            Dimensions = new ProductDimensions
            {
                Width = dbObject.Width,
                Height = dbObject.Height,
                Depth = dbObject.Depth
            },
            OrderNumber = dbObject.OrderNumber,
            SeriesName = dbObject.SeriesName,
            ProductDescription = dbObject.ProductDescription,
            CurrentCarryingCapacity24V = dbObject.CurrentCarryingCapacity24V,
            CurrentCarryingCapacityDcLink = dbObject.DcLinkCurrentCarryingCapacity,
            AmbientConditionFactorCurrent = dbObject.AmbientConditionFactorCurrent.ToSizerCurve()
        };
    }

#endregion
} // Class
