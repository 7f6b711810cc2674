/*
 * Turns rule results into catalog messages: if any address-space-input-exceeded result is present,
 * it yields one message that disables the catalog item under the fixed text id, and otherwise
 * nothing.
 */
using System.Collections.Generic;
using System.Linq;

using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.CatalogFilter
{
    internal class AddressSpaceInputExceededCatalogFilterInvestigator : IInvestigatorCatalogFilter
    {
        private const string TextId = "AddressSpaceInputExceeded";

        public IEnumerable<ICatalogItemMessage> Investigate(IReadOnlyResultList results)
        {
            // Only presence matters, so several matching results still yield one message; as an
            // iterator, this check runs only when the caller enumerates.
            if (results.Of<AddressSpaceInputExceededResult>().Any())
            {
                yield return new CatalogItemMessage(CatalogItemMode.Disabled, TextId);
            }
        }
    }
}
