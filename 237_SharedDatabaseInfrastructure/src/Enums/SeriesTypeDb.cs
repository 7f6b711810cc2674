/*
 * Names two series, S120 as 0 and S220 as 1, with texts equal to their names.
 */
using System.ComponentModel.DataAnnotations;
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums
{
    public enum SeriesTypeDb
    {
        [DbString("S120")]
        S120,
        [DbString("S220")]
        S220
    }
}
