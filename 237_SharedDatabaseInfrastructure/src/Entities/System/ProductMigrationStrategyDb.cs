/*
 * Migration strategies whose DbString texts match the member names; implicit values 0 and 1.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Entities.System;

public enum ProductMigrationStrategyDb
{
    [DbString("SimpleMLFBExchange")]
    SimpleMLFBExchange,

    [DbString("SimpleWithSeriesSelection")]
    SimpleWithSeriesSelection
}
