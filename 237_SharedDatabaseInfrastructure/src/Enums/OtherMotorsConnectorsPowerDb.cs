/*
 * Lists ten power connector kinds, numbered 0 to 9 in order, each with a DbString text identical
 * to its name.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums
{
    public enum OtherMotorsConnectorsPowerDb
    {
        [DbString("M12SC")]
        M12SC,
        /// <summary>
        /// Texts shared with the signal connector enum do not share numbers: M17SC is 1 here but 0
        /// there.
        /// </summary>
        [DbString("M17SC")]
        M17SC,
        [DbString("M23SC")]
        M23SC,
        [DbString("M40SC")]
        M40SC,
        [DbString("M17FT")]
        M17FT,
        [DbString("M23FT")]
        M23FT,
        [DbString("M40FT")]
        M40FT,
        [DbString("M58FT")]
        M58FT,
        [DbString("TBox")]
        TBox,
        [DbString("Exposed")]
        Exposed
    }
}
