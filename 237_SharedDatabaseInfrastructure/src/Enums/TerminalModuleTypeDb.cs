/*
 * Names eight terminal module types numbered 0 to 7, with texts equal to their names.
 */
using System.ComponentModel.DataAnnotations;
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums
{
    public enum TerminalModuleTypeDb
    {
        [DbString("TM15")]
        TM15,
        [DbString("TM31")]
        TM31,
        [DbString("TM41")]
        TM41,
        [DbString("TM41_3")]
        TM41_3,
        [DbString("TM54F")]
        TM54F,
        [DbString("TM120")]
        TM120,
        [DbString("TM150")]
        TM150,
        /// <summary>
        /// Declared last, so TM15_DIDO is 7 rather than sitting next to TM15, which is 0.
        /// </summary>
        [DbString("TM15_DIDO")]
        TM15_DIDO
    }
}
