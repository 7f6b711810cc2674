using System.Threading.Tasks;

namespace Cyravex.Base.Printing;

/// <summary>
/// Provider for print data, dependent on selected print target (project, product or file).
/// For each print target all fixed print sources (project information and/ or project co-packaging overview) are retrieved.
/// </summary>
public interface IFixedContentPrintProvider : IPrintProvider
{
    /// <summary>
    /// Takes no target, because the fixed sources come from the provider itself.
    /// </summary>
    Task<PrintData> GetPrintData();
}
