/*
 * Pairs a main module's Mlfb with a filter-value dictionary; the dictionary reference passed in is
 * kept.
 */
namespace Cyravex.Product.Dalrilin.Configurator;

public class MainModuleSelection
{
    public MainModuleSelection(string mlfb, Dictionary<string, string> filterValues)
    {
        Mlfb = mlfb;
        FilterValues = filterValues;
    }

    public Dictionary<string, string> FilterValues { get; }

    public string Mlfb { get; }
}
