/*
 * Reads software filter records from a JSON resource embedded in the assembly, and uses them to
 * decide which software articles from the data provider are offered for the selected PPU. A
 * SoftwareList loads the filters once when it is constructed. Its Values and ValuesWithCount
 * properties query the provider again on every enumeration, keep only compatible articles, sort
 * them and split them on MultiplesAllowed. FreeSpace and RemoveSurplusSoftware compare an axis
 * budget, the axes above the PPU's basic count, against the summed counts of countable software.
 * RemoveSurplusSoftware repeatedly decrements the item the provider picks until the counts fit the
 * budget.
 */
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.Software.Structure;

/// <summary>
/// Both arrays start empty, so a JSON entry that omits a key matches no application area instead of
/// leaving the array null.
/// </summary>
internal class SoftwareFilter
{
    public SoftwareFilter()
    {
        Filter15X3 = Array.Empty<ApplicationArea>();
        Filter16X3 = Array.Empty<ApplicationArea>();
    }

    /// <summary>
    /// The JSON keys "15X3" and "16X3" are not valid C# identifiers, so these attributes map them
    /// to the two properties.
    /// </summary>
    [JsonPropertyName("15X3")]
    public ApplicationArea[] Filter15X3 { get; set; }
    [JsonPropertyName("16X3")]
    public ApplicationArea[] Filter16X3 { get; set; }
    public string Mlfb { get; set; }
    public bool MultiplesAllowed { get; set; }
}

internal class SoftwareFilterLoader : ISoftwareFilterLoader
{
    /// <summary>
    /// Each call reads the whole resource again. The resource name must match exactly, because
    /// otherwise GetManifestResourceStream returns null and the StreamReader constructor throws.
    /// </summary>
    public IEnumerable<SoftwareFilter> LoadFilters()
    {
        using var filterStream = Assembly.GetExecutingAssembly()
            .GetManifestResourceStream("Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.Software.Structure.SoftwareFilters.json");

        using var reader = new StreamReader(filterStream);
        return JsonSerializer.Deserialize<List<SoftwareFilter>>(reader.ReadToEnd());
    }
}

internal class SoftwareList
{
    private readonly ISinumerik808DataProvider _provider;
    /// <summary>
    /// Lookups by Mlfb use FirstOrDefault, so if the JSON has duplicate entries for one article,
    /// the first entry wins.
    /// </summary>
    private readonly List<SoftwareFilter> _softwareFilters;
    private readonly FilterSoftwareModel808DA _model;

    public SoftwareList(ISinumerik808DataProvider provider, ISoftwareFilterLoader softwareFilterLoader, FilterSoftwareModel808DA model)
    {
        _provider = provider;
        _model = model;
        _softwareFilters = softwareFilterLoader.LoadFilters().ToList();
    }

    /// <summary>
    /// This covers articles whose filter does not allow multiples, including articles with no
    /// filter entry. Every enumeration creates new SoftwareItem objects.
    /// </summary>
    public IEnumerable<SoftwareItem> Values => GetValues()
        .Where(x => !IsMultiplesAllowed(x))
        .Select(id => new SoftwareItem(id, _model, false));

    public IEnumerable<SoftwareItem> ValuesWithCount => GetValues()
        .Where(IsMultiplesAllowed)
        .Select(id => new SoftwareItem(id, _model, true));

    private IEnumerable<string> Filter(IEnumerable<string> software)
    {
        return software.Where(mlfb => IsCompatible(mlfb, _model.SelectedPpu));
    }

    /// <summary>
    /// Example: TotalAxisCount 5 with 3 basic axes gives 2, and countable selections summing to 1
    /// leave 1. If the selections exceed the budget, the result is clamped to 0.
    /// </summary>
    public int FreeSpace()
    {
        var basicAxes = _model.TotalAxisCount - _provider.BasicAxisCount(_model.SelectedPpu);
        // Selected keys that are not among the current ValuesWithCount, for example articles
        // incompatible with the PPU, do not count against the budget.
        var axes = _model.SelectedSoftwareWithCount.Where(x => ValuesWithCount.Select(y => y.Mlfb).Contains(x.Key)).Sum(z => z.Value);
        return Math.Max(0, basicAxes - axes);
    }

    private IEnumerable<string> GetValues()
    {
        var software = _provider.Software();

        return Filter(software).OrderBy(m => m);
    }

    /// <summary>
    /// The PPU's application area must appear in the list for its group. The 15X3 group is checked
    /// first, and a PPU in neither group is incompatible.
    /// </summary>
    private bool IsCompatible(SoftwareFilter filter, string selectedPpu)
    {
        var areaOfUse = _provider.PpuApplicationArea(selectedPpu);

        if(_provider.Is15X3(selectedPpu))
        {
            return filter.Filter15X3.Contains(areaOfUse);
        }

        return _provider.Is16X3(selectedPpu) && filter.Filter16X3.Contains(areaOfUse);
    }

    private bool IsCompatible(string mlfb, string selectedPpu)
    {
        var filter = _softwareFilters.FirstOrDefault(f => f.Mlfb == mlfb);

        // An article with no filter entry is compatible with every PPU.
        if(filter == null)
        {
            return true;
        }

        return IsCompatible(filter, selectedPpu);
    }

    private bool IsMultiplesAllowed(string mlfb)
    {
        var filter = _softwareFilters.FirstOrDefault(f => f.Mlfb == mlfb);

        return filter != null && filter.MultiplesAllowed;
    }

    /// <summary>
    /// The provider chooses which article to reduce. The count drops by one, never below 0, and the
    /// new count is written back into the model. The method returns false when the chosen article
    /// is not countable, which ends the caller's loop.
    /// </summary>
    private bool RemoveSoftwareItem(FilterSoftwareModel808DA model)
    {
        var mlfbToRemove = _provider.SoftwareWithHighestRemovePriority(this);
        var valueToRemove = ValuesWithCount.FirstOrDefault(v => v.Mlfb == mlfbToRemove);

        if(valueToRemove != null)
        {
            valueToRemove.Count = Math.Max(0, valueToRemove.Count - 1);
            model.SelectedSoftwareWithCount[valueToRemove.Mlfb] = valueToRemove.Count;
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// The budget here comes from model.RequiredAxes, not TotalAxisCount. Example: 4 required and 3
    /// basic gives 1, and selections summing to 3 give -2, so two removals bring it to 0. A
    /// negative budget ends the loop after its first pass.
    /// </summary>
    public void RemoveSurplusSoftware(FilterSoftwareModel808DA model)
    {
        int freeSpace;
        int totalBasicAxes;

        do
        {
            totalBasicAxes = model.RequiredAxes - _provider.BasicAxisCount(model.SelectedPpu);
            var sum = model.SelectedSoftwareWithCount.Where(x => ValuesWithCount.Select(y => y.Mlfb).Contains(x.Key)).Sum(z => z.Value);
            freeSpace = totalBasicAxes - sum;

            if(freeSpace < 0 && !RemoveSoftwareItem(model))
            {
                break;
            }
        } while(freeSpace < 0 && totalBasicAxes >= 0);
    }
}
