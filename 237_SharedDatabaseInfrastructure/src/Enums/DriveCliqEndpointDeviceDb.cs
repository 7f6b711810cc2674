/*
 * Endpoint device kinds, 39 members with implicit values 0 to 38 by position; appending keeps
 * earlier values, while inserting shifts all later ones.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;

public enum DriveCliqEndpointDeviceDb
{
    [DbString("ALM")] ALM,
    [DbString("BLM")] BLM,
    [DbString("SLM")] SLM,
    [DbString("SMM")] SMM,
    [DbString("DMM")] DMM,
    [DbString("DMC20")] DMC20,
    [DbString("DME20")] DME20,
    [DbString("TM15")] TM15,
    [DbString("TM31")] TM31,
    [DbString("TM41")] TM41,
    [DbString("TM54F")] TM54F,
    [DbString("TM120")] TM120,
    [DbString("TM150")] TM150,
    [DbString("VSM10")] VSM10,
    [DbString("SMC10")] SMC10,
    [DbString("SMC20")] SMC20,
    [DbString("SMC30")] SMC30,
    [DbString("SMC40")] SMC40,
    [DbString("SME20")] SME20,
    [DbString("SME25")] SME25,
    [DbString("SME120")] SME120,
    [DbString("SME125")] SME125,
    [DbString("Motor")] Motor,
    /// <summary>
    /// This text uses underscores, while CU310-2, CU250S-2 and similar texts below use hyphens,
    /// which the member names replace with underscores, so text and name differ by those
    /// characters.
    /// </summary>
    [DbString("S120_CU320_2")] S120_CU320_2,
    [DbString("Integrated")] Integrated,
    [DbString("NX")] NX,
    [DbString("CUA31")] CUA31,
    [DbString("AIM")] AIM,
    [DbString("CUA32")] CUA32,
    [DbString("CIM")] CIM,
    [DbString("CU310-2")] CU310_2,
    [DbString("CU305")] CU305,
    [DbString("CU250S-2")] CU250S_2,
    [DbString("G220")] G220,
    /// <summary>
    /// Differs from S120_CU320_2 only by the _CM suffix, in both the text and the name.
    /// </summary>
    [DbString("S120_CU320_2_CM")] S120_CU320_2_CM,
    [DbString("S210")] S210,
    [DbString("CU320-3")] CU320_3,
    [DbString("TM41-3")] TM41_3,
    [DbString("DMC20-3")] DMC20_3
}
