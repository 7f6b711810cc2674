using System.Threading.Tasks;

namespace Cyravex.Base.Printing;

/// <summary>
/// Provider for print data which is assigend to a single print target (e.g. selection data).
/// </summary>
public interface ISingleContentPrintProvider : IPrintProvider
{
    /// <summary>
    /// Retrieves the print data related to the print target.
    /// </summary>
    /// <param name="printTarget"> - product, project or file</param>
    /// <returns></returns>
    Task<PrintData> GetPrintData(object printTarget, ProviderConfiguration? configuration);
}
