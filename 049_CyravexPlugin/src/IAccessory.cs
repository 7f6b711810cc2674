// Written from the callers (IArticle, IReadOnlyArticle, IGraph, 016 AccessoryAccessor, ReadOnlyAccessoryAccessor,
// SlotAccessor): accessories of an article and the slots of a rack as the plug-in contract shows them.
namespace Cyravex.Plugin;

/// <summary>
///   An accessory of an article, read only.
/// </summary>
[PublicAPI]
public interface IReadOnlyAccessory : IReadOnlyArticle
{
}

/// <summary>
///   An accessory of an article; it is itself an article that can carry accessories.
/// </summary>
[PublicAPI]
public interface IAccessory : IArticle, IReadOnlyAccessory
{
}

/// <summary>
///   A slot of a rack into which an article is plugged.
/// </summary>
[PublicAPI]
public interface ISlot : IReadOnlySlot, IAccessor
{
    void Plug(IArticle article);

    IArticle Plug(string mlfb, bool isForeignArticle = false);

    void Unplug();
}
