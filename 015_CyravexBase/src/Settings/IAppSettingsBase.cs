using System.Collections.Generic;
using System.ComponentModel;
using Cyravex.IO;
using FileInfo = Cyravex.IO.FileInfo;

namespace Cyravex.Base.Settings
{
    /// <summary>
    /// Dient als Struktur für AppSettings Zugriff in allen Projekten als Backend.
    /// </summary>
    public interface IAppSettingsBase
    {
        /// <summary>
        /// Dieses Event wird ausgelöst, wenn sich eine Eigenschaft ändert.
        /// </summary>
        event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Dieses Event wird ausgelöst, wenn die Liste der zuletzt verwendeten Projektdateien geändert wird.
        /// </summary>
        event System.Collections.Specialized.NotifyCollectionChangedEventHandler RecentFilesChanged;

        /// <summary>
        /// Ruft Anwendungsversion ab.
        /// </summary>
        string AppVersion { get; }
        
        /// <summary>
        /// Ruft ein Geräte-ID ab oder legt diese fest.
        /// </summary>
        string DeviceId { get; set; }

        /// <summary>
        /// Ruft die aktuelle Sprache ab oder legt sie fest.
        /// </summary>
        string Language { get; set; }

        /// <summary>
        /// Ruft die gewählte Bestellungsgruppierung ab oder legt sie fest.
        /// </summary>
        string OrderListGrouping { get; set; }

        /// <summary>
        /// Ruft ab, ob Bestellliste ascending oder descending von der letztem Bestellung sortiert ist oder legt dies fest.
        /// </summary>
        string OrderListSortDirection { get; set; }

        /// <summary>
        /// Ruft ab, welche Variable für Bestellliste zum Sortieren verwendet ist oder legt dies fest.
        /// </summary>
        string OrderListSorting { get; set; }

        /// <summary>
        /// Ruft die Flag ab, ob die Datenschutzrichtlinie abgelehnt wurde.
        /// </summary>
        bool PrivacyPolicyDeclined { get; set; }

        /// <summary>
        /// Ruft die Liste zuletzt geöffneter Projekte ab.
        /// </summary>
        /// <value>
        /// Liste als IEnumerable&lt;string&gt;
        /// </value>
        IEnumerable<string> RecentFiles { get; }

        /// <summary>
        /// Fügt dem Projekt eine bisher nicht vorhandene Datei hinzu.
        /// </summary>
        /// <param name="file">Projekt, das zu der Liste hinzugefügt wird</param>
        void AddRecentFile(string file);

        /// <summary>
        /// Fügt dem Projekt eine bisher nicht vorhandene Datei hinzu.
        /// </summary>
        /// <param name="fileInfo">Projekt, das zu der Liste hinzugefügt wird</param>
        void AddRecentProject(FileInfo fileInfo);

        /// <summary>
        /// Gibt die Liste der zuletzt geöffneten Projekte aus.
        /// </summary>
        /// <param name="fileExtension">Dateiend., die zur Filterung verwendet werden.</param>
        /// <returns>Liste als IEnumerable&lt;string&gt; die gefilterte Pfade enthalten.</returns>
        [System.Obsolete("Alternativ GetRecentProjects() verwenden.")]
        IEnumerable<string> GetRecentFiles(string fileExtension);
        
        /// <summary>
        /// Gibt die Liste der zuletzt geöffneten Projekte aus.
        /// </summary>
        /// <param name="fileExtension">Dateiend., die zur Filterung verwendet werden.</param>
        /// <returns>Liste als IEnumerable&lt;string&gt; die gefilterte Pfade enthalten.</returns>
        IEnumerable<FileInfo> GetRecentProjects(string fileExtension);

        /// <summary>
        /// Entfernt das Projekt von der Liste der zuletzt benutzten Dateien.
        /// </summary>
        /// <param name="fileInfo">Dateipfad, der aus der Liste entfernt wird</param>
        void RemoveRecentFile(FileInfo fileInfo);

        /// <summary>
        /// Speichert das Projekt und die zugehörigen Einstellungen.
        /// </summary>
        void Save();

        /// <summary>
        /// Ruft eine Zeichenkette mit dem aus den Eigenschaften ausgelesenen Wert ab.
        /// </summary>
        /// <param name="configKey">Zeichenkette mit dem Namen des auszulesnenden Eigenschaftswerts.</param>
        /// <returns>Zeichenkette mit dem aus den Eigenschaften ausgelesenen Wert oder <see langword="null"/>.</returns>
        string Get(string configKey);
    }
}
