// Missing from the first commit: numbers the PROFIBUS and PROFINET IO systems of an AutomationML export (ExportState holds one per bus).
namespace Cyravex.SelectionTool.Platform.AutomationMl.Common.Export;

public class SystemCounter
{
    private readonly int _increment;
    private int _current;

    public SystemCounter(int startIndex, int increment)
    {
        _current = startIndex;
        _increment = increment;
    }

    /// <summary>The number for the next IO system.</summary>
    public int Get() => _current;

    public void Increment() => _current += _increment;
}
