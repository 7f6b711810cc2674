/*
 * Turns the provider's software list into SoftwareItems. Articles with no matching filter Mlfb are
 * dropped and the rest are sorted by Mlfb. They are then split by the filter's MultiplesAllowed
 * flag into single-selection Values and count-based ValuesWithCount. Both properties rebuild their
 * items on each enumeration, and every item is bound to the shared model.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;

internal abstract class SoftwareListBase
{
    private readonly ISinumerikDataProvider _provider;
    private readonly List<SoftwareFilter> _softwareFilters;
    private readonly FilterSoftwareModel _model;

    protected SoftwareListBase(FilterSoftwareModel model, ISinumerikDataProvider provider,
        List<SoftwareFilter> softwareFilters)
    {
        _model = model;

        _provider = provider;
        // Copies the list, so later changes to the caller's list do not alter which articles are
        // compatible.
        _softwareFilters = softwareFilters.ToList();
    }

    public IEnumerable<SoftwareItem> Values
    {
        get
        {
            return GetValues()
                .Where(x => !IsMultiplesAllowed(x))
                .Select(id => new SoftwareItem(id, _model, false));
        }
    }

    public IEnumerable<SoftwareItem> ValuesWithCount
    {
        get
        {
            return GetValues()
                .Where(IsMultiplesAllowed)
                .Select(id => new SoftwareItem(id, _model, true));
        }
    }

    /// <summary>
    /// Subclasses can replace this matching rule; by default an article is compatible when any
    /// filter has the same Mlfb.
    /// </summary>
    protected virtual bool IsCompatible(string mlfb)
    {
        return _softwareFilters.Any(f => f.Mlfb == mlfb);
    }

    private IEnumerable<string> GetValues()
    {
        var software = _provider.Software();

        return Filter(software)
            .OrderBy(m => m);
    }

    private IEnumerable<string> Filter(IEnumerable<string> software)
    {
        return software.Where(IsCompatible);
    }

    private bool IsMultiplesAllowed(string mlfb)
    {
        // Uses the first filter with that Mlfb; if none matches, the result is false and the
        // article goes into Values.
        var filter = _softwareFilters.FirstOrDefault(f => f.Mlfb == mlfb);
        return filter is { MultiplesAllowed: true };
    }
}
