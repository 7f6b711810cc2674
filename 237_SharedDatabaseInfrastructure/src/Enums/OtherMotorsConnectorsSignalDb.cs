/*
 * Lists six signal connector kinds, numbered 0 to 5 in order, with DbString texts equal to their
 * names. RJ45 is 4 and Exposed is 5.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums
{
    public enum OtherMotorsConnectorsSignalDb
    {
        [DbString("M17SC")]
        M17SC,
        [DbString("M23SC")]
        M23SC,
        [DbString("M17FT")]
        M17FT,
        [DbString("M23FT")]
        M23FT,
        [DbString("RJ45")]
        RJ45,
        [DbString("Exposed")]
        Exposed
    }
}
