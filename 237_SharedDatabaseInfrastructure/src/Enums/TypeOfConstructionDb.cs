/*
 * Lists eleven construction types numbered 0 to 10, each tagged with a DbString text, some
 * containing spaces or hyphens.
 */
using Shared.Database.Infrastructure.Enums.Extensions;
using System.ComponentModel.DataAnnotations;

namespace Shared.Database.Infrastructure.Enums
{
    public enum TypeOfConstructionDb
    {
        [DbString("Booksize")]
        Booksize,
        [DbString("Booksize Compact")]
        BooksizeCompact,
        [DbString("Chassis")]
        Chassis,
        [DbString("Chassis-2")]
        Chassis_2,
        [DbString("Combi")]
        Combi,
        [DbString("Masterdrives")]
        Masterdrives,
        [DbString("Compact")]
        Compact,
        [DbString("Modular")]
        Modular,
        [DbString("Blocksize")]
        Blocksize,
        [DbString("Cabinet device")]
        Cabinet,
        /// <summary>
        /// Unknown is 10 and is tagged "-"; the default value 0 is Booksize, not Unknown.
        /// </summary>
        [DbString("-")]
        Unknown
    }
}
