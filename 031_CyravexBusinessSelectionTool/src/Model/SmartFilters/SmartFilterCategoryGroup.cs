/*
 * Immutable named group of smart filter categories. The category sequence is stored as given, with
 * no copy and no null check.
 */
namespace Cyravex.Business.SelectionTool.Model.SmartFilters;

using System.Collections.Generic;

public class SmartFilterCategoryGroup(
    string id,
    string name,
    IEnumerable<SmartFilterCategory> categories)
{
    public string Id { get; } = id;
    public string Name { get; } = name;
    public IEnumerable<SmartFilterCategory> Categories { get; } = categories;
}
