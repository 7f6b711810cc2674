/*
 * Pairs a module article number with the article numbers of its accessories, with constructors for
 * none, one or many accessories.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;

internal class ModuleWithAccessories
{
    public ModuleWithAccessories(string moduleMlfb)
    {
        AccessoryMlfbs = Enumerable.Empty<string>();
        ModuleMlfb = moduleMlfb;
    }

    public ModuleWithAccessories(string moduleMlfb, string? accessoryMlfb)
    {
        // A null accessory gives an empty sequence, never a sequence that holds null.
        AccessoryMlfbs = accessoryMlfb != null ? Enumerable.Repeat(accessoryMlfb, 1) : Enumerable.Empty<string>();
        ModuleMlfb = moduleMlfb;
    }

    public ModuleWithAccessories(string moduleMlfb, IEnumerable<string> accessoryMlfbs)
    {
        // The sequence is kept as given, so a deferred query runs again on each enumeration.
        AccessoryMlfbs = accessoryMlfbs;
        ModuleMlfb = moduleMlfb;
    }

    public string ModuleMlfb { get; private set; }
    public IEnumerable<string> AccessoryMlfbs { get; private set; }
}
