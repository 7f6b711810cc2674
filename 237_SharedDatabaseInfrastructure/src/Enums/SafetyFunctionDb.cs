/*
 * Marks safety functions as bit flags that can combine; STO with SBC, for example, gives 1 + 2048
 * = 2049.
 */
using Shared.Database.Infrastructure.Enums.Extensions;
using System;

namespace Shared.Database.Infrastructure.Enums
{
    [Flags]
    public enum SafetyFunctionDb
    {
        [DbString("STO")]
        STO = 1,
        /// <summary>
        /// No member has the value 2, so the bits jump from STO (1) to SLS (4).
        /// </summary>
        [DbString("SLS")]
        SLS = 4,
        [DbString("SDI")]
        SDI = 8,
        [DbString("SSM")]
        SSM = 16,
        [DbString("SS2")]
        SS2 = 32,
        [DbString("SOS")]
        SOS = 64,
        [DbString("SLA")]
        SLA = 128,
        [DbString("SP")]
        SP = 256,
        [DbString("SLP")]
        SLP = 512,
        [DbString("SCA")]
        SCA = 1024,
        [DbString("SBC")]
        SBC = 2048,
        [DbString("SBT")]
        SBT = 4096,
        [DbString("SS1-t")]
        SS1t = 8192,
        /// <summary>
        /// The text holds a hyphen and a slash, neither valid in an identifier, so the name is
        /// SS1ar.
        /// </summary>
        [DbString("SS1-a/SS1-r")]
        SS1ar = 16384,
        [DbString("SMT")]
        SMT = 32768
    }
}
