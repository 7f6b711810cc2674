using System.Collections.Generic;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Text;
using Cyravex.XGraph;

namespace Cyravex.Base.Services
{
    /// <summary>
    /// Service für die Verwaltung und Verarbeitung von IPC-Konfigurationen.
    /// </summary>
    public interface IIpcService
    {
        /// <summary>
        /// Gibt die Grundartikelnummer zurück.
        /// </summary>
        /// <param name="ipcBusinessStructure">IPC-Verhaltensmodell</param>
        /// <param name="ipc">Aktuelle IPC</param>
        /// <returns>Grundartikelnummer</returns>
        string GetBaseMlfb(IXGraph ipcBusinessStructure, IBusinessObject ipc);

        /// <summary>
        /// Gibt die Stromverbrauchsdaten für die angegebene MLFB und den Gerätetyp zurück.
        /// </summary>
        /// <param name="mlfb">MLFB des Artikels</param>
        /// <param name="deviceType">Der Gerätetyp des Artikels</param>
        /// <returns>Die Stromverbrauchsdaten für die angegebene MLFB und den Gerätetyp</returns>
        IReadOnlyCollection<CurrentConsumptionData> GetCurrentConsumptionData(string mlfb, string deviceType);

        /// <summary>
        /// Gibt den Rabattfaktor der aktuellen Sparte zurück.
        /// </summary>
        /// <param name="priceGroup">Aktuelle Sparte</param>
        /// <returns>Rabattfaktor</returns>
        double GetDiscountFactor(IBusinessObject priceGroup);

        /// <summary>
        /// Ermittelt Position des ersten ungültigen Zeichens im Kontext einer MLFB.
        /// </summary>
        /// <param name="ipcTypeStructure">IPC-Typen-Struktur</param>
        /// <param name="mlfb">MLFB</param>
        /// <returns>Position erstes ungültigen Zeichens.</returns>
        int GetFirstInvalidMlfbIndexForMlfb(IXGraph ipcTypeStructure, string mlfb);

        /// <summary>
        /// Gibt die Fixanteil-MLFB zurück.
        /// </summary>
        /// <param name="ipcTypeStructure">IPC-Typen-Strukture</param>
        /// <returns>Fixanteil-MLFB</returns>
        string GetFixIpcContent(IXGraph ipcTypeStructure);

        /// <summary>
        /// Lädt die IPC-Familien-Strukture basieren auf aktuelle CAPD-Datei.
        /// </summary>
        /// <param name="useCache">Flag, das es ausgibt, ob Cache benutzt wird.</param>
        /// <returns>IPC-Familien-Strukture</returns>
        IXGraph GetIpcFamilyStructure(string capdFilePath = null, bool useCache = true);

        /// <summary>
        /// Gibt den IPC-Grafik zurück.
        /// </summary>
        /// <param name="ipcTypeStructure">IPC-Typen-Struktur</param>
        /// <returns>IPC-Grafik</returns>
        IBusinessObject GetIpcGraphic(IXGraph ipcTypeStructure);

        /// <summary>
        /// Gibt die IPC-Master-MLFB zurück.
        /// </summary>
        /// <param name="ipcTypeStructure">IPC-Typen-Struktur</param>
        /// <returns>IPC-Master-MLFB</returns>
        string GetIpcMasterMlfb(IXGraph ipcTypeStructure);

        /// <summary>
        /// Gibt die IPC-MLFB mit ausgewählten Listenelement.
        /// </summary>
        /// <param name="ipcTypeStructure">IPC-Struktur</param>
        /// <param name="ipcOptionListValue">IPC-Optionsliste</param>
        /// <returns>IPC-MLFB mit Listenelement</returns>
        string GetIpcMlfbWithSelectedListOptionValue(
            IXGraph ipcTypeStructure,
            IBusinessObject ipcOptionListValue);

        /// <summary>
        /// Gibt alle IPC-PARAGRAPH-Elemente zurück.
        /// </summary>
        /// <param name="ipcGraph">IPC-verhaltensmodell</param>
        /// <returns>PARAGRAPH-Elemente</returns>
        IDictionary<IBusinessObject, IEnumerable<IBusinessObject>> GetIpcOptions(IXGraph ipcGraph);

        /// <summary>
        /// Gibt den IPC-Typ zurück.
        /// </summary>
        /// <param name="ipcTypeStructure">IPC-Typen-Struktur</param>
        /// <returns>IPC-Typ</returns>
        IBusinessObject GetIpcType(IXGraph ipcTypeStructure);

        /// <summary>
        /// Gibt die IPC-Familien zurück.
        /// </summary>
        /// <param name="ipcFamilyStructure">IPC-Familien-Strukture</param>
        /// <returns></returns>
        IEnumerable<IBusinessObject> GetIpcTypes(IXGraph ipcFamilyStructure);

        /// <summary>
        /// Gibt die ausgesuchten IPC-Typen-Strukture zurück.
        /// </summary>
        /// <param name="ipcType">IPC-Typ</param>
        /// <param name="capdFilePath">CAPD-Datei </param>
        /// <param name="useCache">Flag, das es angibt, ob der Cache benutzt wird.</param>
        /// <returns>Ipc-Typen-Struktur</returns>
        IXGraph GetIpcTypeStructure(string ipcType, string capdFilePath = null, bool useCache = true);

        /// <summary>
        /// This overload resolves the text through a business object in the given IPC graph.
        /// </summary>
        string GetLocaleText(IXGraph ipcGraph, IBusinessObject businessObject, TextTypes textType);

        /// <summary>
        /// This overload resolves the text directly from a text id.
        /// </summary>
        string GetLocaleText(string textId, TextTypes textType);

        /// <summary>
        /// This overload returns the program text of a text id.
        /// </summary>
        string GetLocaleText(string textId);

        /// <summary>
        /// Gibt den L-Preis zurück.
        /// </summary>
        /// <param name="ipcTypeStructure">IPC-Typen-Struktur</param>
        /// <param name="businessObject">IPC-Option</param>
        /// <returns>L-Preis</returns>
        double GetLPrice(IXGraph ipcTypeStructure, IBusinessObject businessObject);

        /// <summary>
        /// Gibt die Position vom IPC-Komponent ab.
        /// </summary>
        /// <param name="ipcTypeStructure">IPC-Typ</param>
        /// <param name="ipcComponent">IPC-Komponent</param>
        /// <returns>Position vom IPC-Komponent</returns>
        int GetMlfbPosition(IXGraph ipcTypeStructure, IBusinessObject ipcComponent);

        /// <summary>
        /// Gibt den Netto-L-Preis vom IPC.
        /// </summary>
        /// <param name="businessObject">Option</param>
        /// <returns>Netto-L-Preis</returns>
        double? GetNettoEditLPrice(IBusinessObject businessObject);


        /// <summary>
        /// Gibt die Network-Interfaces-Propertiese aus.
        /// </summary>
        /// <param name="deviceTypeId">Gerätetyp</param>
        /// <param name="mlfb">MLFB</param>
        /// <param name="solutionGraph">SolutionGraph</param>
        /// <param name="article">Article</param>
        /// <returns>Network Interfaces Properties</returns>
        IEnumerable<NetworkInterfaceProperties> GetNetworkInterfacesProperties(string deviceTypeId, string mlfb, ISolutionGraph solutionGraph = null, Article article = null);

        /// <summary>
        /// Gibt an, ob ein L-Preis vorhanden ist.
        /// </summary>
        /// <param name="ipcTypeStructure">IPC-Typen-Struktur</param>
        /// <param name="businessObject">IPC-Option</param>
        /// <returns>Flag, das es ausgibt, ob ein L-Preis vorhanden ist oder nicht.</returns>
        bool HasLPrice(IXGraph ipcTypeStructure, IBusinessObject businessObject);

        /// <summary>
        /// Ermittelt ob die gegebene <see cref="IXGraph"/> nur durch einen StockVariant konfiguriert werden kann.
        /// </summary>
        /// <param name="ipcTypeStructure">IPC-Typen-Struktur</param>
        /// <returns>Wert, der angibt, ob es nur durch StockVariant konfiguriert werden kann.</returns>
        bool IsConfigurableOnlyByStockVariants(IXGraph ipcTypeStructure);

        /// <summary>
        /// Gibt flag, das ungültige Optionen ausgibt.
        /// </summary>
        /// <param name="ipcTypeStructure">IPC-Typen-Struktur</param>
        /// <param name="ipcOption">IPC-Options-Liste</param>
        /// <param name="activeInvalidOptions">Auszuwählende Optionen</param>
        /// <returns>Liste, die ungültige Optionen enthält.</returns>
        IEnumerable<IBusinessObject> IsValid(
            IXGraph ipcTypeStructure, IBusinessObject ipcOption,
            IDictionary<IBusinessObject, IEnumerable<IBusinessObject>> activeInvalidOptions);

        /// <summary>
        /// Gibt invalide Optionen zurück.
        /// </summary>
        /// <param name="ipcTypeStructure">IPC-Typen-Struktur</param>
        /// <returns>Invalide Optionen</returns>
        IDictionary<IBusinessObject, IEnumerable<IBusinessObject>> IsValid(IXGraph ipcTypeStructure);

        /// <summary>
        /// Markiert die Standard-IPC-Optionen.
        /// </summary>
        /// <param name="ipcTypeStructure">IPC-Typen_Struktur</param>
        /// <param name="mlfb">MLFB</param>
        /// <param name="updateIpcStructure">Flag, ob die Struktur gelöscht und wieder aufgebaut werden soll.</param>
        bool PreSelectIpcOptions(IXGraph ipcTypeStructure, string mlfb, bool updateIpcStructure = false);
        
        /// <summary>
        /// Aktualisiert die IPC-Mlfb durch eine ausgewählte IPC-Option (optional mit Gruppe).
        /// </summary>
        /// <param name="ipcTypeStructure">IPC-Typen-Struktur</param>
        /// <param name="ipcOption">IPC-Option</param>
        /// <param name="optionGroup">IPC-Optionsgruppe</param>
        string UpdateIpcMlfbByOption(
            IXGraph ipcTypeStructure,
            IBusinessObject ipcOption,
            IBusinessObject optionGroup);

        /// <summary>
        /// Aktualisiert die NetworkInterfaces im SolutionGraph
        /// </summary>
        /// <param name="solutionGraph"></param>
        /// <param name="article"></param>
        void UpdateNetworkInterfaces(ISolutionGraph solutionGraph, Article article);
    }
}
