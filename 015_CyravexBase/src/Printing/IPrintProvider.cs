using System.Collections.Generic;

namespace Cyravex.Base.Printing;

/// <summary>
/// Provider for print data which retrieves information based on the print sources.
/// </summary>
public interface IPrintProvider
{
    /// <summary>
    /// Defines the sorting in the print source tree. Remark: In TIA environment there is a hidden control which allows to move items inside a group.
    /// By setting the same sorting value to all providers, it is possible to retrieve this control.
    /// </summary>
    int Sorting { get; }

    /// <summary>
    /// ProviderId is a text identifier for the provider.
    /// </summary>
    string ProviderId { get; }

    /// <summary>
    /// DefaultReportNameTextId is a text id, not the report name itself.
    /// </summary>
    string DefaultReportNameTextId { get; }

    /// <summary>
    /// Callers are expected to ask CanPrint before getting any print data from the provider.
    /// </summary>
    bool CanPrint(IEnumerable<object> sources);

    /// <summary>
    /// Tells whether the provider starts out selected for the given sources.
    /// </summary>
    bool IsDefaultSelected(IEnumerable<object> sources);
}
