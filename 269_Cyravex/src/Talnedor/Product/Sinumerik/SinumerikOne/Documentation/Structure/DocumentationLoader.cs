/*
 * Loads the documentation groupings from an embedded JSON resource via the static
 * GenericJsonLoader; DocumentationMasterViewModel calls it on each external update.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Documentation.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Documentation.Structure
{
    internal class DocumentationLoader
    {
        public IEnumerable<DocumentationGrouping> LoadItems()
        {
            return GenericJsonLoader.LoadItems<DocumentationGrouping>("Cyravex.Tst.Product.Sinumerik.SinumerikOne.Documentation.Structure.Documentation.json");
        }
    }
}
