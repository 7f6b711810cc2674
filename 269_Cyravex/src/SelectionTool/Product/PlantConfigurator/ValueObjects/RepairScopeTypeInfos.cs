/*
 * Mutable settings holder with a scope type, a list name, two key lengths and a list of key-value
 * user selections; none of these has a default value.
 */
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;

internal class RepairScopeTypeInfos
{
    public string TargetScopeType { get; set; }

    public int PropertyKeySplitLenght { get; set; }

    public IList<KeyValuePair<string, string>> SourceUserSelection { get; set; }

    public int BasePropertyKeyLenght { get; set; }

    public string TargetModuleListName { get; set; }
}
