/*
 * Lists article numbers for CPUs and memory cards of two product families, both built from the
 * same resolver in the constructor. CPU lists leave out articles flagged IsSiplus, and memory card
 * lists leave out articles flagged IsSoftware.
 */
using Cyravex.ApplicationWizard.Data.ET200SP;
using Cyravex.ApplicationWizard.Data.S71500;
using Cyravex.Plugin;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Product.ApplicationWizard.Data;

internal class ProductService
{
    private readonly Et200Sp _et200Sp;
    private readonly S71500 _s71500;
    
    public ProductService(IResolver resolver)
    {
        _s71500 = new S71500(resolver);
        _et200Sp = new Et200Sp(resolver);
    }
    
    /// <summary>
    /// Where and Select are deferred, so Articles() is queried and filtered again each time a
    /// result is enumerated.
    /// </summary>
    public IEnumerable<string> CpusEt200Sp() => _et200Sp.Articles().Where(a => a.IsCpu && !a.IsSiplus).Select(a => a.Mlfb);
    public IEnumerable<string> CpusS71500() => _s71500.Articles().Where(a => a.IsCpu && !a.IsSiplus).Select(a => a.Mlfb);
    public IEnumerable<string> MemoryCardsEt200Sp() => _et200Sp.Articles().Where(a => a.IsMemoryCard && !a.IsSoftware).Select(a => a.Mlfb);
    public IEnumerable<string> MemoryCardsS71500() => _s71500.Articles().Where(a => a.IsMemoryCard && !a.IsSoftware).Select(a => a.Mlfb);
}
