/*
 * Holds one software article's selection rules as JSON-mapped data: included, excluded and
 * required articles, multiplicity, maximum and price. It also defines a titled grouping of such
 * entries.
 */
using System.Text.Json.Serialization;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;

internal class SoftwareFilter
{
    public string Mlfb { get; set; } = string.Empty;

    /// <summary>
    /// The JSON key is "Variants" rather than the property name. The constructor starts it as an
    /// empty array so it is non-null when the key is absent.
    /// </summary>
    [JsonPropertyName("Variants")]
    public Variant[] FilterVariants { get; set; }

    public List<string> AutomaticallyIncludedSoftwareArticles { get; set; } = new();
    
    public List<string> AutomaticallyExcludedSoftwareArticles { get; set; } = new();

    public List<string> RequiredSoftwareArticles { get; set; } = new();

    public bool MultiplesAllowed { get; set; }
    
    public int Max { get; set; }
    
    public decimal Price { get; set; }
    
    public SoftwareFilter()
    {
        FilterVariants = [];
    }
}

internal class SoftwareGrouping
{
    public List<SoftwareFilter> Items { get; set; }

    public string Title { get; set; }

    public SoftwareGrouping()
    {
    }
}
