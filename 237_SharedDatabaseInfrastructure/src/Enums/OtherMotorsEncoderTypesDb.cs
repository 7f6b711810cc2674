/*
 * Lists fifteen encoder types, numbered 0 to 14 in declaration order, each paired with an
 * uppercase DbString text.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums
{
    public enum OtherMotorsEncoderTypesDb
    {
        [DbString("TEMPERATURE")]
        Temperature,
        [DbString("DQ")]
        Dq,
        [DbString("RESOLVER")]
        Resolver,
        [DbString("HTL")]
        Htl,
        [DbString("TTL")]
        Ttl,
        [DbString("SINCOS")]
        SinCos,
        [DbString("SINCOS_NOCD")]
        SinCosNoCD,
        [DbString("ENDAT2.1")]
        Endat21,
        /// <summary>
        /// Dots cannot appear in identifiers, so the names drop them along with the underscores:
        /// "ENDAT2.2_01" becomes Endat2201, which has the value 8.
        /// </summary>
        [DbString("ENDAT2.2_01")]
        Endat2201,
        [DbString("ENDAT2.2_02")]
        Endat2202,
        [DbString("ENDAT2.2_21")]
        Endat2221,
        [DbString("ENDAT2.2_22")]
        Endat2222,
        [DbString("SSI")]
        Ssi,
        [DbString("SSI_HTLTTL")]
        SsiHtlTtl,
        [DbString("SSI_SINCOS")]
        SsiSinCos,
    }
}
