using System;
using System.Collections.Generic;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Services
{
    /// <summary>
    /// Dient zum Protokollieren von Statistik Informationen.
    /// </summary>
    public interface IStatisticsService : IDisposable
    {
        /// <summary>
        /// Protokolliert Statistik Informationen mit der veröffentlichten Anzahl von Parametern, abhängig von der <paramref name="eventId"/>.
        /// </summary>
        /// <param name="eventId">Event ID für die zu protokollierenden Information.</param>
        /// <param name="parameters">Zugehörigen Parameter.</param>
        /// <param name="language">Evtl. überschrieben Sprache (wird sonst aus der App genommen).</param>
        /// <param name="loggedIn">Evtl. überschriebener Login-Status des Benutzers (wird sonst aus der App genommen).</param>
        void RecordAsync(StatisticsEventIds eventId, Dictionary<string, string> parameters = null, string language = null, bool? loggedIn = null);

        /// <summary>
        /// Protokolliert Statistik Informationen mit der veröffentlichten Anzahl von Parametern, abhängig von der <paramref name="eventId"/>.
        /// </summary>
        /// <param name="eventId">Event ID für die zu protokollierenden Information.</param>
        /// <param name="parameters">Zugehörigen Parameter.</param>
        /// <param name="language">Evtl. überschrieben Sprache (wird sonst aus der App genommen).</param>
        /// <param name="loggedIn">Evtl. überschriebener Login-Status des Benutzers (wird sonst aus der App genommen).</param>
        void RecordAsync(StatisticsEventIds eventId, KeyValuePair<string, string> parameters, string language = null, bool? loggedIn = null);

        /// <summary>
        /// Protokolliert Statistik Informationen mit der veröffentlichten Anzahl von Parametern, abhängig von der <paramref name="eventId"/>.
        /// </summary>
        /// <param name="pluginId">Plugin ID für die zu protokollierenden Information.</param>
        /// <param name="eventId">Event ID für die zu protokollierenden Information.</param>
        /// <param name="parameters">Zugehörigen Parameter.</param>
        void RecordAsync(Guid pluginId, int eventId, Dictionary<string, string> parameters = null);

        /// <summary>
        /// Zeichnet Statistiken über Bestellungsexporte auf.
        /// </summary>
        /// <param name="eventId">Event ID.</param>
        /// <param name="additionalParameters">Zusätzliche Parameter, die die eventId enthält (optional).</param>
        /// <param name="directOrderGroup">Bestellungsgruppe. Wird null angegeben, wird alles außer
        /// Direktbestellungen ausgewählt (optional).</param>
        /// <param name="directOrderMultiplier">Direktbestellungsmultiplikator (optional).</param>
        void RecordOrderListExportAsync(StatisticsEventIds eventId, Dictionary<string, string> additionalParameters = null,
            Identifiable directOrderGroup = null, int directOrderMultiplier = 1);
    }
}
