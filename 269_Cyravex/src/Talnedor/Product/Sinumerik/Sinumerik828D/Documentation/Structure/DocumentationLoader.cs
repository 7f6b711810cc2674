/*
 * Loads the 828D documentation structure from its JSON resource. Each
 * ApplicationSoftwareDocumentationGrouping entry pairs an application area and a software package
 * with the documentation groupings available for that combination.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Documentation.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Documentation.Structure;

internal class DocumentationLoader
{
    public IEnumerable<ApplicationSoftwareDocumentationGrouping> LoadItems() => GenericJsonLoader.LoadItems<ApplicationSoftwareDocumentationGrouping>("Cyravex.Tst.Product.Sinumerik.Sinumerik828D.Documentation.Structure.Documentation.json");
}

internal class ApplicationSoftwareDocumentationGrouping
{
    public string ApplicationArea { get; set; }
    public string SoftwarePackage { get; set; }
    /// <summary>
    /// Starts as an empty list, so an instance whose groupings were never set can be flattened
    /// without a null check.
    /// </summary>
    public List<DocumentationGrouping> Groupings { get; set; } = [];
}
