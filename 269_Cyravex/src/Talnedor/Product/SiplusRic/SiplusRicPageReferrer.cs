/*
 * Builds the SiplusRic page set: a single page holding the main article text, main article
 * description and memory card selection options, in that order.
 */
using Cyravex.SelectionEngine.Core.Pages;
using Cyravex.Base.SelectionEngine;

namespace Cyravex.Talnedor.Product.SiplusRic;

internal class SiplusRicPageReferrer : BasePageReferrer<SiplusRicConfiguration>
{
    protected override IEnumerable<Page> CreatePagesInternal(SiplusRicConfiguration configuration)
    {
        yield return new SiplusRicPage(
            configuration.MainArticleTextOption,
            configuration.MainArticleDescriptionOption,
            configuration.MemoryCardSelectionOption);
    }
}
