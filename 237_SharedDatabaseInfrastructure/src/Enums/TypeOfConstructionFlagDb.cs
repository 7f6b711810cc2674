/*
 * Marks two construction types as bit flags whose texts match TypeOfConstructionDb but whose
 * numbers do not: Booksize is 1 here and 0 there.
 */
using Shared.Database.Infrastructure.Enums.Extensions;
using System;
using System.ComponentModel.DataAnnotations;

namespace Shared.Database.Infrastructure.Enums
{
    [Flags]
    public enum TypeOfConstructionFlagDb
    {
        [DbString("Booksize")]
        Booksize = 1,
        [DbString("Booksize Compact")]
        BooksizeCompact = 2
    }
}
