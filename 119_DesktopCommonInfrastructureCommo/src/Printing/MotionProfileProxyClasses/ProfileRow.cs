/*
 * Holds one motion profile row: id, description, symbol and unit, followed by a list of value
 * texts that starts empty.
 */
using System.Collections.Generic;

namespace Desktop.Common.Infrastructure.Commons.Printing.MotionProfileProxyClasses;

public sealed class ProfileRow
{
    public string Id { get; set; }
    public string Description { get; set; }
    public string Symbol { get; set; }
    public string Unit { get; set; }
    public List<string> Values { get; set; }

    public ProfileRow()
    {
        Values = new List<string>();
    }
}
