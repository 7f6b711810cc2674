/*
 * Describes a change at a slot: the constructor reads the article plugged into the slot and sets
 * Property to "Source" if the slot is empty, or "Target" if it is not.
 */
namespace Cyravex.Plugin;

public class SlotChange
{
    private const string TargetKey = "Target";

    private const string SourceKey = "Source";

    internal SlotChange(IReadOnlySlot targetSlot)
    {
        Slot = targetSlot;
        // targetSlot must not be null, because it is dereferenced here.
        Article = Slot.GetPluggedArticle();
        Property = Article == null ? SourceKey : TargetKey;
    }

    /// <summary>
    /// The plugged article
    /// </summary>
    public IReadOnlyArticle Article { get; }

    public IReadOnlySlot Slot { get; }

    public string Property { get; }
}
