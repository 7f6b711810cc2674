/*
 * Marks fieldbus options as bit flags from 1 to 64; Profinet with EtherCat gives 17.
 */
using Shared.Database.Infrastructure.Enums.Extensions;
using System;

namespace Shared.Database.Infrastructure.Enums
{
    [Flags]
    public enum TechnologyFieldbusDb
    {
        [DbString("PROFINET")]
        Profinet = 1,
        [DbString("PROFIBUS DP")]
        ProfibusDP = 2,
        /// <summary>
        /// The texts hold hyphens, slashes and spaces, which are invalid in identifiers, so the
        /// names drop or replace them.
        /// </summary>
        [DbString("AS-i")]
        ASi = 4,
        [DbString("USS/Modbus RTU")]
        USS_ModbusRTU = 8,
        [DbString("EtherCAT")]
        EtherCat = 16,
        [DbString("CANopen")]
        CanOpen = 32,
        [DbString("IO_Controlled")]
        IoControlled = 64
    }
}
