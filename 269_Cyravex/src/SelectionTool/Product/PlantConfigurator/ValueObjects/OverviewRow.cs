/*
 * One row of a summary table, holding target, actual and unused counts under a name, with all
 * values set only by the constructor.
 */
using Cyravex.ComponentModel;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;

public class OverviewRow : NotificationObject
{
    /// <summary>
    /// Shorthand overload that passes showTarget as true.
    /// </summary>
    public OverviewRow(string name, int target, int actual, int unused)
        : this(name, target, actual, unused, true)
    {
    }

    public OverviewRow(string name, int target, int actual, int unused, bool showTarget)
    {
        Actual = actual;
        Target = target;
        Unused = unused;
        Name = name;
        ShowTarget = showTarget;
    }

    public int Actual { get; private set; }
    public string Name { get; private set; }
    public bool ShowTarget { get; private set; }
    public int Target { get; private set; }
    public int Unused { get; private set; }
}
