/*
 * Pairs a numeric group id with its display name, both fixed at construction.
 */
namespace Desktop.DCLink.UI.Backend.Models;

public class GroupSelectorModel
{
    public int Id { get; }

    public string Name { get; }

    public GroupSelectorModel(int id, string name)
    {
        Id = id;
        Name = name;
    }
}
