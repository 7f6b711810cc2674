using System.Collections.Generic;
using System.Threading;
using Cyravex.Business.SelectionTool.Model;
using SearchResult = Cyravex.Base.ValueObjects.Search.SearchResult;

namespace Cyravex.Base.Services;

/// <summary>
/// Dient zum Suchen nach IPC und HMI-Varianten durch deren MLFB.
/// </summary>
public interface IMlfbSearchService
{
    /// <summary>
    /// Sucht nach allen in der DB gespeicherten <see cref="Device"/> Gerten, die vom Typ des gegebenen <see cref="SearchResult"/> sind,
    /// und für die innerhalb eines sequenziellen Vergleichs mit sämtlichen im gegebenen <see cref="SearchResult"/> gespeicherten
    /// DeviceDesignator-Werten eine Ähnlichkeit festzustellen ist.
    /// </summary>
    /// <param name="searchText">Father Item mit der Menge an zu vergleichendenDeviceDesignator-Werten.</param>
    /// <param name="familyFilter">Zeichenkette mit dem Gerätefamilie-Filter.</param>
    /// <param name="deviceTypeFilter">Zeichenkette mit dem Gerätetyp-Filter.</param>
    /// <param name="token">Referenz auf einen <see cref="CancellationToken"/>.</param>
    /// <returns>Gibt alle DeviceDesignator-Werte der in der DB gefundenen Datensätzen zurück, die denen des gegebenen
    /// <see cref="SearchResult"/> ähneln.</returns>
    IEnumerable<SearchResult> CompareWithSearchString(string searchText, string familyFilter, string deviceTypeFilter, bool ignoresEdition = false, CancellationToken? token = null);

    /// <summary>
    /// Paged variant of the search; page size and page number select the slice of results.
    /// </summary>
    IEnumerable<SearchResult> CompareWithSearchString(string searchText, string familyFilter, string deviceTypeFilter,
        int pageSize, int page, bool ignoresEdition = false, CancellationToken? token = null);

    /// <summary>
    /// Tells whether creating a device of this type requires an article.
    /// </summary>
    bool DeviceNeedsArticleForCreation(DeviceType deviceType);
    /// <summary>
    /// MLFBs bekommen BusinessData Prefix per URL (?0001009480). Führt diese ggf. vom String ab. Via handelservices für etwas
    /// wie händler- oder sprachspezifische Normalisierungen erweitert werden.
    /// </summary>
    string NormalizeMlfb(string originalMlfb);

    /// <summary>
    /// Normalizes device type names and IPC MLFBs before they are compared in searches.
    /// </summary>
    string NormalizeDeviceTypeName(string deviceTypeName);
    string NormalizeIpcMlfb(string ipcMlfb);

}
