/*
 * Pairs a slot name with a count and a replaceable, initially empty module sequence.
 */
namespace Cyravex.SelectionTool.Business.Calculation;

internal sealed class LoadGroupModuleWithFixedInstalledBaseUnit(int count, string slotName)
{
    public int Count { get; } = count;
    public string SlotName { get; } = slotName;
    public IEnumerable<Module> Modules { get; set; } = new List<Module>();
}
