/*
 * Pairs a base unit accessory with a count and a replaceable, initially empty module sequence.
 */
namespace Cyravex.SelectionTool.Business.Calculation;

public class LoadGroupAccessory(Accessory baseUnit, int count)
{
    public int Count { get; } = count;
    public IEnumerable<Module> Modules { get; set; } = new List<Module>();
    public Accessory BaseUnit { get; } = baseUnit;
}
