/*
 * One row of the buffer module table: a part number and count that buffer the given load for the
 * given time, in seconds.
 */
using System.Diagnostics;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.PowerSupplies.Uninterruptible;

[DebuggerDisplay("Load={Load}, BufferTime={BufferTime}, Mlfb={Mlfb}, Count={Count}")]
internal class BufConfiguration
{
    public string Mlfb { get; set; } = null!; 
    public int Count { get; set; } 
    public ValueWithUnit Load { get; set; } = null!;
    public ValueWithUnit BufferTime { get; set; } = null!;
}
