/*
 * Pairs a property lookup key with an id used to fetch localized technical text.
 */
namespace Cyravex.Base.SelectionTool.Services.Sustainability;

public class Pmd
{
    public string Key { get; init; }
    public string Id { get; init; }

    public Pmd(string key, string id)
    {
        Key = key;
        Id = id;
    }
}
