/*
 * Holds the id-to-entity and id-to-type maps read from JSON, with a lazily built reverse map;
 * IdOfEntity returns -1 for unknown names.
 */
using Newtonsoft.Json;

namespace Cyravex.Base.Prism.SelectionTool.data.AI.Nectar;

internal class Entity2Id
{
    private Dictionary<string, int>? _reverseDictionary;

    public Dictionary<int, string> Entity { get; set; }
    public Dictionary<int, EntityType> Type { get; set; }

    /// <summary>
    /// Counts only entries whose type is exactly Item, so combined flag values are not counted.
    /// </summary>
    public int ItemEntitiesCount => Type.Count(x => x.Value == EntityType.Item);
    
    public int IdOfEntity(string entity)
    {
        if (_reverseDictionary is null)
            _reverseDictionary = Entity.ToDictionary(x => x.Value, x => x.Key);
        
        return _reverseDictionary.TryGetValue(entity, out var value) ? value : -1;
    }
}
