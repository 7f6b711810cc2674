// Missing from the first commit: what one slot holds in one configuration option (module or null, and its base unit).
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Platform.OptionHandling.Model;

public class SlotArticle
{
    public SlotArticle(Module article, BaseUnit baseUnit)
    {
        Article = article;
        BaseUnit = baseUnit;
    }

    /// <summary>The module plugged in the slot for this option; null when the slot is empty or the module is not part of the option.</summary>
    public Module Article { get; }

    public BaseUnit BaseUnit { get; }
}
