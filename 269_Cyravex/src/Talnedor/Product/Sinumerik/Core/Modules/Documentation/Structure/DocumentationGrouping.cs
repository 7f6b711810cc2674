/*
 * Holds a title together with a list of string items.
 */
namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Documentation.Structure;

internal class DocumentationGrouping {
    public List<string> Items { get; set; }
    public string Title { get; set; }
}
