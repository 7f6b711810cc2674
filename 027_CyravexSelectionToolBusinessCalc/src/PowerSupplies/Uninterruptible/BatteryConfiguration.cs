/*
 * One row of the battery configuration table: a part number and module count that, at the given
 * temperature and load, buffer for the given time; LongServiceLife marks long-life modules.
 */
using System.Diagnostics;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.PowerSupplies.Uninterruptible;

[DebuggerDisplay("Load={Load}, Temperature={EnvironmentalTemperature}, BufferTime={BufferTime}, Mlfb={Mlfb}, Count={Count}")]
internal class BatteryConfiguration
{
    public string Mlfb { get; set; } = null!; 
    public int Count { get; set; } 
    public ValueWithUnit EnvironmentalTemperature { get; set; } = null!;
    public bool LongServiceLife { get; set; }
    public ValueWithUnit Load { get; set; } = null!;
    public ValueWithUnit BufferTime { get; set; } = null!;
}
