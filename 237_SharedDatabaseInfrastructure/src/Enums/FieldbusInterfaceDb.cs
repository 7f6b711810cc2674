/*
 * Fieldbus interfaces as single-bit flags from 1 to 64, so several interfaces form one OR-ed
 * value; for example, Profinet and EtherCat give 17.
 */
using System;
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
[Flags]
public enum FieldbusInterfaceDb
{
    [DbString("PROFINET")] Profinet = 1,
    [DbString("PROFIBUS DP")] ProfibusDp = 2,
    [DbString("AS-i")] Asi = 4,
    [DbString("USS/Modbus RTU")] UssModbusRtu = 8,
    [DbString("EtherCAT")] EtherCat = 16,
    [DbString("CANopen")] CanOpen = 32,
    [DbString("IO_Controlled")] IoControlled = 64
}
