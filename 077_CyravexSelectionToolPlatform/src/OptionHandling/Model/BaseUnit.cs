// Missing from the first commit: the base unit under a plugged module (OptionHandlingExport sets it, Et200SpExporter reads WithInfeed).
namespace Cyravex.SelectionTool.Platform.OptionHandling.Model;

public class BaseUnit
{
    public BaseUnit(bool withInfeed)
    {
        WithInfeed = withInfeed;
    }

    /// <summary>True when the base unit opens a new potential group with its own infeed ("Einspeisung" = "Mit").</summary>
    public bool WithInfeed { get; }
}
