/*
 * A print provider that builds print data asynchronously from several print targets at once.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Cyravex.Base.Printing;

public interface IMultiContentPrintProvider : IPrintProvider
{
    Task<PrintData> GetPrintDataAsync(IEnumerable<object> printTargets);
}
