/*
 * Translates stored successor-product and migration-strategy records into domain objects,
 * converting the database strategy enum through ToSizerEnum so that a missing record or an
 * unmapped strategy ends up as UNKNOWN.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.System;

namespace Shared.Database.Infrastructure.Adapters.Common;

public static class ConverterExtensionsSystem
{
    /// <summary>
    /// A null record yields an info object whose order number, option lists and message are null
    /// and whose strategy is UNKNOWN.
    /// </summary>
    public static SuccessorProductInfo ToSizerObject(this SuccessorProductsDb dbObject) =>
        new(dbObject?.SuccessorOrderNumber,
            dbObject?.SuccessorShortOptions2BeAdded,
            dbObject?.ShortOptions2BeRemoved,
            dbObject?.MigrationStrategy.ToSizerEnum() ?? ProductMigrationStrategy.UNKNOWN, dbObject?.MigrationMessage);

    public static ProductMigrationStrategy ToSizerEnum(this ProductMigrationStrategyDb value)
    {
        switch (value)
        {
            case ProductMigrationStrategyDb.SimpleMLFBExchange:
                return ProductMigrationStrategy.Simple;
            case ProductMigrationStrategyDb.SimpleWithSeriesSelection:
                return ProductMigrationStrategy.SimpleWithSeriesSelection;
            // Any stored value not listed, including values added later, maps to UNKNOWN.
            default:
                return ProductMigrationStrategy.UNKNOWN;
        }
    }
}
