// The shell's user settings store (the settings-designer class AppSettings and CustomUserSettings read), written from their calls.
using System.Collections.Specialized;
using System.Configuration;
using Cyravex.Collections;
using Cyravex.Person;

namespace Cyravex.SelectionTool.MainUIModule.Properties
{
    /// <summary>User-scoped settings, stored by the local file settings provider in the user's profile.</summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Default is the one shared instance; Synchronized wraps it so access from several threads
        /// is serialized. Changes stay in memory until Save is called on it.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Every property reads and writes through the indexer under its own name (nameof), so
        /// renaming a property changes its stored key and a profile's earlier value is no longer
        /// read.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string Version { get => (string)this[nameof(Version)]; set => this[nameof(Version)] = value; }

        /// <summary>
        /// The DefaultSettingValue strings are converted to the property type, so "0" arrives as
        /// the int 0 and "False" or "True" as the matching bool for a profile that never stored a
        /// value.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int PriceMode { get => (int)this[nameof(PriceMode)]; set => this[nameof(PriceMode)] = value; }

        /// <summary>
        /// No default is declared and the type is nullable, so a profile that never set it can be
        /// told apart from one that stored false.
        /// </summary>
        [UserScopedSetting]
        public bool? IsMainNavigationExpanded { get => (bool?)this[nameof(IsMainNavigationExpanded)]; set => this[nameof(IsMainNavigationExpanded)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string DefaultEditorUser { get => (string)this[nameof(DefaultEditorUser)]; set => this[nameof(DefaultEditorUser)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string DefaultSaveLocation { get => (string)this[nameof(DefaultSaveLocation)]; set => this[nameof(DefaultSaveLocation)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string DefaultTiaPortalExportVersion { get => (string)this[nameof(DefaultTiaPortalExportVersion)]; set => this[nameof(DefaultTiaPortalExportVersion)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string DeviceId { get => (string)this[nameof(DeviceId)]; set => this[nameof(DeviceId)] = value; }

        /// <summary>
        /// The collection-typed settings declare no DefaultSettingValue, so nothing here fills them
        /// for a new profile.
        /// </summary>
        [UserScopedSetting]
        public StringCollectionEx EditionSettings { get => (StringCollectionEx)this[nameof(EditionSettings)]; set => this[nameof(EditionSettings)] = value; }

        [UserScopedSetting]
        public StringCollection HiddenPopupIds { get => (StringCollection)this[nameof(HiddenPopupIds)]; set => this[nameof(HiddenPopupIds)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool HidePriceModeNotification { get => (bool)this[nameof(HidePriceModeNotification)]; set => this[nameof(HidePriceModeNotification)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string Language { get => (string)this[nameof(Language)]; set => this[nameof(Language)] = value; }

        /// <summary>
        /// A new profile reads the declared default here instead of DateTime.MinValue; it is saved
        /// together with the other user-scoped values on Save.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime LastTimeTheUpdateGotPostponed { get => (DateTime)this[nameof(LastTimeTheUpdateGotPostponed)]; set => this[nameof(LastTimeTheUpdateGotPostponed)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string LastView { get => (string)this[nameof(LastView)]; set => this[nameof(LastView)] = value; }

        /// <summary>False until the user agrees to the licence at start.</summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LicenseConsidered { get => (bool)this[nameof(LicenseConsidered)]; set => this[nameof(LicenseConsidered)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string OrderListGrouping { get => (string)this[nameof(OrderListGrouping)]; set => this[nameof(OrderListGrouping)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string OrderListSorting { get => (string)this[nameof(OrderListSorting)]; set => this[nameof(OrderListSorting)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool PortalAppNavigationClosed { get => (bool)this[nameof(PortalAppNavigationClosed)]; set => this[nameof(PortalAppNavigationClosed)] = value; }

        /// <summary>
        /// A new profile reads 3; after that it reads whatever was last saved.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("3")]
        public int PostponesLeft { get => (int)this[nameof(PostponesLeft)]; set => this[nameof(PostponesLeft)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string PriceSource { get => (string)this[nameof(PriceSource)]; set => this[nameof(PriceSource)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool PrivacyPolicyDeclined { get => (bool)this[nameof(PrivacyPolicyDeclined)]; set => this[nameof(PrivacyPolicyDeclined)] = value; }

        [UserScopedSetting]
        public StringCollection RecentFiles { get => (StringCollection)this[nameof(RecentFiles)]; set => this[nameof(RecentFiles)] = value; }

        [UserScopedSetting]
        public FileCollection RecentProjects { get => (FileCollection)this[nameof(RecentProjects)]; set => this[nameof(RecentProjects)] = value; }

        [UserScopedSetting]
        public PersonCollection Contacts { get => (PersonCollection)this[nameof(Contacts)]; set => this[nameof(Contacts)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string SapAccountId { get => (string)this[nameof(SapAccountId)]; set => this[nameof(SapAccountId)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string SelectedProjectView { get => (string)this[nameof(SelectedProjectView)]; set => this[nameof(SelectedProjectView)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowDeviceDimensionRulers { get => (bool)this[nameof(ShowDeviceDimensionRulers)]; set => this[nameof(ShowDeviceDimensionRulers)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowPreAccessoriesInfo { get => (bool)this[nameof(ShowPreAccessoriesInfo)]; set => this[nameof(ShowPreAccessoriesInfo)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowProjectNotice { get => (bool)this[nameof(ShowProjectNotice)]; set => this[nameof(ShowProjectNotice)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string SpecialPriceAgreement { get => (string)this[nameof(SpecialPriceAgreement)]; set => this[nameof(SpecialPriceAgreement)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string StartView { get => (string)this[nameof(StartView)]; set => this[nameof(StartView)] = value; }

        /// <summary>Application-scoped: set in App.config (no update server serves this build).</summary>
        [ApplicationScopedSetting, DefaultSettingValue("True")]
        public bool UpdateSwitchedOff => (bool)this[nameof(UpdateSwitchedOff)];

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool UseSmartSorting { get => (bool)this[nameof(UseSmartSorting)]; set => this[nameof(UseSmartSorting)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string VersionNumberWhenLastTimePostponed { get => (string)this[nameof(VersionNumberWhenLastTimePostponed)]; set => this[nameof(VersionNumberWhenLastTimePostponed)] = value; }
    }

    /// <summary>The recent projects as the settings store keeps them.</summary>
    public class FileCollection : System.Collections.ObjectModel.ObservableCollection<Cyravex.IO.FileInfo>
    {
    }
}
