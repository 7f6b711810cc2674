/*
 * Declares the settings the selection tool reads and writes on top of the base settings: UI
 * preferences, pricing, update postponement, recent projects, contacts, hidden popups and edition
 * values. It also covers export and import of the whole set as XML. Most members are plain
 * properties, and GetUserAgent is the only member with a body.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Cyravex.Base.Settings;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.IO;

namespace Cyravex.Base.SelectionTool.Settings
{
    public interface IAppSettings : IAppSettingsBase
    {
        string ActualEdition { get; set; }

        string ApplicationTitle { get; }

        DateTime CopyrightDate { get; }

        string DefaultEditorUser { get; set; }

        string DefaultSaveLocation { get; set; }

        IEnumerable<string> EditionSettings { get; }

        string LanguagePreview { get; set; }

        string LastUsedNetworkConfigurator { get; set; }

        string LastView { get; set; }

        bool LicenseConsidered { get; set; }

        bool PortalAppNavigationClosed { get; set; }

        string PriceSource { get; set; }

        string PrintSaveFilePath { get; set; }

        PriceMode PriceMode { get; set; }

        IEnumerable<FileInfo> RecentProjects { get; }

        string SapAccountId { get; set; }

        string SelectedProjectView { get; set; }

        bool ShowDeviceDimensionRulers { get; set; }

        bool ShowPreAccessoriesInfo { get; set; }

        bool ShowProjectNotice { get; set; }

        string StartView { get; set; }

        bool? IsMainNavigationExpanded { get; set; }

        bool UseSmartSorting { get; set; }

        string[] StartParameter { get; set; }

        /// <summary>
        /// This is a default interface method that implementers inherit unless they redefine it.
        /// Spaces are removed after joining, so the title "My Tool" with version "2.1" gives
        /// "MyTool/2.1".
        /// </summary>
        string GetUserAgent() => (ApplicationTitle + "/" + this.AppVersion).Replace(" ", string.Empty);

        string DefaultTiaPortalExportVersion { get; set; }

        bool HidePriceModeNotification { get; set; }

        bool UpdateSwitchedOff { get; }

        DateTime LastTimeTheUpdateGotPostponed { get; set; }

        int PostponesLeft { get; set; }

        string VersionNumberWhenLastTimePostponed { get; set; }

        /// <summary>
        /// params lets callers pass one contact, several contacts or an array.
        /// </summary>
        void AddContact(params Person.Person[] contacts);

        void AddHiddenPopupId(string id);

        void RemoveHiddenPopupId(string id);

        void AddEditionSetting(string value);

        /// <summary>
        /// ExportSettings and ImportSettings exchange the whole settings set as one XDocument.
        /// </summary>
        XDocument ExportSettings();

        IEnumerable<Person.Person> GetContacts();

        IEnumerable<string> GetHiddenPopupIds();

        void ImportSettings(XDocument settingsContent);

        void RemoveContact(params Person.Person[] contacts);

        void RemoveEditionSetting(string value);

        void ResetDefaultSettings();

        string SpecialPriceAgreement { get; set; }
    }
}
