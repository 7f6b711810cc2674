/*
 * Lists twenty-three port names, each with a DbString text identical to its name.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums
{
    public enum PortDb
    {
        [DbString("X100")]
        X100,
        [DbString("X101")]
        X101,
        [DbString("X102")]
        X102,
        [DbString("X103")]
        X103,
        [DbString("X104")]
        X104,
        [DbString("X105")]
        X105,
        /// <summary>
        /// The numbers run on without gaps even though the names jump: X105 is 5, X200 is 6, X400
        /// is 12, X500 is 15 and X507 is 22. Inserting a port renumbers every port after it.
        /// </summary>
        [DbString("X200")]
        X200,
        [DbString("X201")]
        X201,
        [DbString("X202")]
        X202,
        [DbString("X203")]
        X203,
        [DbString("X204")]
        X204,
        [DbString("X205")]
        X205,
        [DbString("X400")]
        X400,
        [DbString("X401")]
        X401,
        [DbString("X402")]
        X402,
        [DbString("X500")]
        X500,
        [DbString("X501")]
        X501,
        [DbString("X502")]
        X502,
        [DbString("X503")]
        X503,
        [DbString("X504")]
        X504,
        [DbString("X505")]
        X505,
        [DbString("X506")]
        X506,
        [DbString("X507")]
        X507
    }
}
