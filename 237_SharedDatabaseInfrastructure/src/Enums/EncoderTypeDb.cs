/*
 * Encoder kinds numbered 1 to 19 without gaps, each with a DbString text. Most texts equal the
 * member name, but the ENDAT texts keep a dot that a C# identifier cannot hold.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum EncoderTypeDb
{
    [DbString("RESOLVER")] RESOLVER = 1,
    [DbString("HTL")] HTL = 2,
    [DbString("TTL")] TTL = 3,
    [DbString("SINCOS")] SINCOS = 4,
    [DbString("SINCOS_NOCD")] SINCOS_NOCD = 5,
    /// <summary>
    /// The text ENDAT2.1 pairs with the name ENDAT21, and ENDAT2.2_01 with ENDAT22_01.
    /// </summary>
    [DbString("ENDAT2.1")] ENDAT21 = 6,
    [DbString("ENDAT2.2_01")] ENDAT22_01 = 7,
    [DbString("ENDAT2.2_02")] ENDAT22_02 = 8,
    [DbString("ENDAT2.2_21")] ENDAT22_21 = 9,
    [DbString("ENDAT2.2_22")] ENDAT22_22 = 10,
    [DbString("SSI")] SSI = 11,
    [DbString("SSI_HTLTTL")] SSI_HTLTTL = 12,
    [DbString("SSI_SINCOS")] SSI_SINCOS = 13,
    [DbString("DQ")] DQ = 14,
    [DbString("DQinOCC")] DQinOCC = 15,
    [DbString("Hallsensor")] Hallsensor = 16,
    [DbString("BISS")] BISS = 17,
    [DbString("IQ")] IQ = 18,
    [DbString("Prepared")] Prepared = 19
}
