/*
 * Wraps the generated settings store `Settings.Default` and exposes each stored setting as a
 * property whose setter writes the value and saves the store at once. A handful of properties live
 * only in memory and are never saved. The constructor does several things in order: it records the
 * stored version and updates it when the running version differs, builds in-memory copies of the
 * recent-file and recent-project lists, moves old recent-file paths into recent projects, and
 * makes sure the edition list exists. Only after that does it forward the store's PropertyChanged
 * and SettingsSaving events. Recent projects are held twice, in the stored collection and in a
 * mirror that is locked for reads and writes, and every add or remove updates both.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Xml.Linq;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.Settings;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.IO;
using Cyravex.Person;
using Cyravex.ServiceLocation;
using Cyravex.SelectionTool.MainUIModule.Properties;
using FileInfo = Cyravex.IO.FileInfo;

namespace Cyravex.SelectionTool.MainUIModule;

/// <summary>Implements application settings.</summary>
public class AppSettings : IAppSettings, IAppSettingsExtension
{
    /// <summary>
    /// Cap used only by AddRecentFile; the recent-project list has no limit.
    /// </summary>
    private const int MaxRecentFiles = 10;

    /// <summary>
    /// The single store that every persisted property reads and writes; ResetDefaultSettings and
    /// this field refer to the same instance.
    /// </summary>
    private readonly Settings _settings;
    private readonly IDialogService _dialogService;

    /// <summary>
    /// Mirror of the stored recent projects; it is changed only under _syncRoot, and RecentProjects
    /// hands out snapshot copies of it.
    /// </summary>
    private readonly ObservableCollection<FileInfo> _recentProjects = new();
    private readonly object                         _syncRoot        = new();

    private string                _actualEdition;
    private string                _orderListSortDirection;
    /// <summary>
    /// Replaced by the continuation in CheckRecentFiles. Until that continuation runs, this is an
    /// empty collection with no CollectionChanged handler attached.
    /// </summary>
    private ObservableCollection<string> _recentFiles = new();

    /// <summary>Initializes a new instance of the <see cref="AppSettings" /> class.</summary>
    public AppSettings(IDialogService dialogService)
    {
        _dialogService = dialogService;
        _settings = Settings.Default;
        // Captured before AppVersion can overwrite the stored value, so callers can still see the
        // version of the previous run. For example, with "1.0" stored and "1.1" running, the store
        // becomes "1.1" while OriginalVersion stays "1.0".
        OriginalVersion = _settings.Version;
        var appAssemblyService = ServiceLocator.Current.GetInstance<IAppAssemblyService>();
        var currentVersion = appAssemblyService.GetEntryAssemblyVersion();
        if (_settings.Version != currentVersion)
        {
            AppVersion = currentVersion;
        }

        // CheckRecentFiles and MigrateRecentFiles queue continuations on the current
        // synchronization context. TaskScheduler.FromCurrentSynchronizationContext throws
        // InvalidOperationException when there is none, so this constructor must run on a thread
        // that has one. CheckRecentProjects runs synchronously, so the mirror is filled before
        // migration adds to it.
        CheckRecentFiles();
        CheckRecentProjects();
        MigrateRecentFiles();
        CheckEditionSettings();

        // Attached after the constructor's own work, so a Save made by the AppVersion setter above
        // is not forwarded. The continuations run later and their saves are forwarded.
        _settings.PropertyChanged += OnPropertyChanged;
        _settings.SettingsSaving += OnSettingsSaving;
    }

    /// <summary>
    /// Creates the contact collection in the store on first use; AddContact reaches it through this
    /// property before it touches _settings.Contacts directly.
    /// </summary>
    private IEnumerable<Person.Person> Contacts => _settings.Contacts ??= new PersonCollection();

    /// <summary>
    /// Lazily stores an empty StringCollection so later reads never return null.
    /// </summary>
    private StringCollection InternalRecentFiles => _settings.RecentFiles ??= [];

    private ObservableCollection<FileInfo> InternalRecentProjects => _settings.RecentProjects ??= new FileCollection();

    public string OriginalVersion { get; }

    /// <summary>
    /// Guarantees a non-null list, which EditionSettings, AddEditionSetting and
    /// RemoveEditionSetting use without checking.
    /// </summary>
    private void CheckEditionSettings()
    {
        if (_settings.EditionSettings == null)
        {
            _settings.EditionSettings = new StringCollectionEx();
        }
    }

    private void CheckRecentFiles()
    {
        var uiContext = TaskScheduler.FromCurrentSynchronizationContext();
        // The pool task only touches InternalRecentFiles. The continuation ignores that result,
        // copies the stored paths on the UI context, subscribes, and then raises
        // RecentFilesChanged once with a null sender and null arguments. Handlers therefore have
        // to accept null arguments.
        Task.Factory.StartNew(() => InternalRecentFiles).ContinueWith(recentFiles =>
        {
            _recentFiles = new ObservableCollection<string>();
            foreach (var file in InternalRecentFiles)
            {
                _recentFiles.Add(file);
            }

            _recentFiles.CollectionChanged += OnRecentFilesChanged;
            OnRecentFilesChanged(null, null!);
        }, uiContext);
    }

    private void CheckRecentProjects()
    {
        foreach (var fileInfo in InternalRecentProjects)
        {
            // Entries without platform information are refreshed from their path before they are
            // mirrored.
            if (fileInfo.Platform == FilePlatforms.Unknown)
            {
                fileInfo.Refresh(fileInfo.Path);
            }

            _recentProjects.Add(fileInfo);
        }
    }

    private void MigrateRecentFiles()
    {
        // Collected synchronously before the continuation runs, so paths that migration adds are
        // not in this set.
        var recentProjectPaths = new HashSet<string>(InternalRecentProjects.Select(recentProject => recentProject.Path));

        var uiContext = TaskScheduler.FromCurrentSynchronizationContext();
        Task.Factory.StartNew(() => InternalRecentFiles).ContinueWith(recentFiles =>
        {
            foreach (var file in InternalRecentFiles)
            {
                // A path is migrated only if it is not already a recent project and
                // PathHelper.Exists confirms it. The recent-file entries themselves are kept.
                if (!recentProjectPaths.Contains(file) && PathHelper.Exists(file, 1000))
                {
                    var fileInfo = new System.IO.FileInfo(file);
                    var recentProject = new FileInfo
                    {
                        Name = Path.GetFileNameWithoutExtension(fileInfo.Name),
                        Path = file,
                        LastWriteTime = fileInfo.LastWriteTime,
                        Platform = FilePlatforms.Unknown
                    };
                    // Each call inserts at the front and saves. For stored files A then B, the
                    // projects list becomes B, A, followed by the older projects. An
                    // Unknown-platform match by path is removed first, so repeated paths collapse
                    // into one entry.
                    AddRecentProject(recentProject);
                }
            }

        }, uiContext );
    }

    private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        PropertyChanged?.Invoke(sender, e);
    }

    private void OnRecentFilesChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
    {
        RecentFilesChanged?.Invoke(sender, eventArgs);
    }

    private void OnSettingsSaving(object sender, CancelEventArgs e)
    {
        SettingsSaving?.Invoke(sender, e);
    }

    private void RemoveExistingRecentProject(FileInfo fileInfo)
    {
        // Local entries (Platform Unknown) are matched by Path and cloud entries by Id. Only the
        // first match is removed, from the store and from the mirror.
        if (fileInfo.Platform == FilePlatforms.Unknown)
        {
            var pathComparer = new LambdaComparer<FileInfo>((pair1, pair2) => pair1.Path == pair2.Path);
            if (InternalRecentProjects.Contains(fileInfo, pathComparer))
            {
                var existingProject = InternalRecentProjects.First(project => project.Path == fileInfo.Path);
                InternalRecentProjects.Remove(existingProject);
                lock (_syncRoot)
                {
                    _recentProjects.Remove(existingProject);
                }
            }
        }
        else if (fileInfo.Platform == FilePlatforms.Cloud)
        {
            var idComparer = new LambdaComparer<FileInfo>((pair1, pair2) => pair1.Id == pair2.Id);
            if (InternalRecentProjects.Contains(fileInfo, idComparer))
            {
                var existingProject = InternalRecentProjects.First(project => project.Id == fileInfo.Id);
                InternalRecentProjects.Remove(existingProject);
                lock (_syncRoot)
                {
                    _recentProjects.Remove(existingProject);
                }
            }
        }
        else
        {
            // Any other platform value throws before anything changes, so AddRecentProject and
            // RemoveRecentFile fail for such entries.
            throw new Exception("No platform information for " + fileInfo.Name + ".");
        }
    }
    
    public event SettingsSavingEventHandler SettingsSaving;

    public event PropertyChangedEventHandler PropertyChanged;

    public event NotifyCollectionChangedEventHandler RecentFilesChanged;

    public string ActualEdition
    {
        // Cached after the first read. The setter updates the cache and persists through
        // EditionHelper, not through _settings.
        get => _actualEdition ??= EditionHelper.GetCurrentEditionName(_dialogService, null);
        set
        {
            _actualEdition = value;
            EditionHelper.SaveActualEdition(value, _dialogService);
        }
    }

    public string ApplicationTitle
    {
        get
        {
            // A non-empty "WindowTitle" entry in the application config overrides the assembly
            // title.
            var cfgTitle = ConfigurationManager.AppSettings["WindowTitle"];
            return string.IsNullOrEmpty(cfgTitle)
                ? ServiceLocator.Current.GetInstance<IAppAssemblyService>().AssemblyTitle
                : cfgTitle;
        }
    }

    public string AppVersion
    {
        get => _settings.Version;
        set
        {
            _settings.Version = value;
            Save();
        }
    }

    /// <summary>
    /// Returns the current time on every read.
    /// </summary>
    public DateTime CopyrightDate => DateTime.Now;

    public PriceMode PriceMode
    {
        // Stored as an int and cast back without any range check.
        get => (PriceMode)_settings.PriceMode;
        set
        {
            _settings.PriceMode = (int)value;
            Save();
        }
    }
    
    public bool? IsMainNavigationExpanded
    {
        get => _settings.IsMainNavigationExpanded;
        set
        {
            _settings.IsMainNavigationExpanded = value;
            Save();
        }
    }
    
    public string DefaultEditorUser
    {
        get => _settings.DefaultEditorUser;
        set
        {
            _settings.DefaultEditorUser = value;
            Save();
        }
    }

    public string DefaultSaveLocation
    {
        get => _settings.DefaultSaveLocation;
        set
        {
            _settings.DefaultSaveLocation = value;
            Save();
        }
    }

    public string DeviceId
    {
        get
        {
            // Generated on the first read when empty and saved immediately, so later reads return
            // the same key. The setter always throws.
            if (!string.IsNullOrEmpty(_settings.DeviceId))
            {
                return _settings.DeviceId;
            }

            _settings.DeviceId = KeyGenerator.GenerateKey();
            _settings.Save();
            return _settings.DeviceId;
        }
        set => throw new Exception("the app-id may not be accessed via the setter.");
    }

    public IEnumerable<string> EditionSettings => _settings.EditionSettings;

    public string Language
    {
        get => _settings.Language;
        set
        {
            _settings.Language = value;
            Save();
        }
    }

    /// <summary>
    /// LanguagePreview, LastUsedNetworkConfigurator, PrintSaveFilePath and StartParameter are plain
    /// in-memory values and are not written to the store.
    /// </summary>
    public string LanguagePreview { get; set; }

    public string LastUsedNetworkConfigurator { get; set; }

    public string LastView
    {
        get => _settings.LastView;
        set
        {
            _settings.LastView = value;
            Save();
        }
    }

    public bool LicenseConsidered
    {
        get => _settings.LicenseConsidered;
        set
        {
            _settings.LicenseConsidered = value;
            Save();
        }
    }

    public string OrderListGrouping
    {
        get => _settings.OrderListGrouping;
        set
        {
            _settings.OrderListGrouping = value;
            Save();
        }
    }

    public string OrderListSortDirection
    {
        // Held in a field rather than the store, so the value lasts only as long as this instance;
        // the Save call writes the other settings.
        get => _orderListSortDirection;
        set
        {
            _orderListSortDirection = value;
            Save();
        }
    }

    public string OrderListSorting
    {
        get => _settings.OrderListSorting;
        set
        {
            _settings.OrderListSorting = value;
            Save();
        }
    }

    public bool PortalAppNavigationClosed
    {
        get => _settings.PortalAppNavigationClosed;
        set {
            _settings.PortalAppNavigationClosed = value;
            Save();
        }
    }

    public string PriceSource
    {
        get => _settings.PriceSource;
        set
        {
            _settings.PriceSource = value;
            Save();
        }
    }

    public string PrintSaveFilePath { get; set; }

    public bool PrivacyPolicyDeclined {
        get => _settings.PrivacyPolicyDeclined;
        set
        {
            _settings.PrivacyPolicyDeclined = value;
            Save();
        }
    }

    [Obsolete("Alternativ RecentProjects verwenden.")]
    public IEnumerable<string> RecentFiles => _recentFiles.Where(file => PathHelper.Exists(file, 1000));

    public IEnumerable<FileInfo> RecentProjects
    {
        get
        {
            lock (_syncRoot)
            {
                // The copy is taken under the lock, so callers can enumerate it while other
                // threads insert or remove entries.
                return _recentProjects.ToList();
            }
        }
    }

    public string SapAccountId
    {
        get => _settings.SapAccountId;
        set
        {
            _settings.SapAccountId = value;
            Save();
        }
    }

    public string SelectedProjectView
    {
        get => _settings.SelectedProjectView;
        set
        {
            _settings.SelectedProjectView = value;
            Save();
        }
    }

    public bool ShowDeviceDimensionRulers
    {
        get => _settings.ShowDeviceDimensionRulers;
        set
        {
            _settings.ShowDeviceDimensionRulers = value;
            Save();
        }
    }

    public bool ShowPreAccessoriesInfo
    {
        get => _settings.ShowPreAccessoriesInfo;
        set
        {
            _settings.ShowPreAccessoriesInfo = value;
            Save();
        }
    }

    public bool ShowProjectNotice
    {
        get => _settings.ShowProjectNotice;
        set
        {
            _settings.ShowProjectNotice = value;
            Save();
        }
    }

    public string[] StartParameter { get; set; }

    public string StartView
    {
        get => _settings.StartView;
        set
        {
            _settings.StartView = value;
            Save();
        }
    }

    public bool UseSmartSorting
    {
        get => _settings.UseSmartSorting;
        set {
            _settings.UseSmartSorting = value;
            Save();
        }
    }

    public bool UpdateSwitchedOff => _settings.UpdateSwitchedOff;

    public DateTime LastTimeTheUpdateGotPostponed
    {
        get => _settings.LastTimeTheUpdateGotPostponed;
        set
        {
            _settings.LastTimeTheUpdateGotPostponed = value;
            Save();
        }
    }

    public int PostponesLeft
    {
        get => _settings.PostponesLeft;
        set
        {
            _settings.PostponesLeft = value;
            Save();
        }
    }

    public string VersionNumberWhenLastTimePostponed
    {
        get => _settings.VersionNumberWhenLastTimePostponed;
        set
        {
            _settings.VersionNumberWhenLastTimePostponed = value;
            Save();
        }
    }

    public void AddContact(params Person.Person[] contacts)
    {
        // Each contact is checked against the stored ones with Contains. If the same contact
        // appears twice in one call, the second check sees the first and throws. Contacts added
        // before the throw stay in the store without this Save.
        ArgumentNullException.ThrowIfNull(contacts);
        contacts.ForEach(contact =>
        {
            if (Contacts.Contains(contact))
            {
                throw new Exception("duplicated item.");
            }

            _settings.Contacts.Add(contact);
        });
        Save();
    }

    public void AddEditionSetting(string value)
    {
        // Duplicates are not checked; relies on the list created in CheckEditionSettings.
        _settings.EditionSettings.Add(value);
        Save();
    }

    [Obsolete("Alternativ AddRecentProject verwenden.")]
    public void AddRecentFile(string file)
    {
        // An existing entry is moved to the front. When 10 entries are held, index 9 is dropped
        // before the insert, so the count stays at 10. A duplicate removed above leaves 9 entries,
        // so nothing is dropped. Both lists are changed at the same indices, and nothing is saved
        // here.
        if (InternalRecentFiles.Contains(file))
        {
            InternalRecentFiles.Remove(file);
            _recentFiles.Remove(file);
        }

        var recentFilesCount = InternalRecentFiles.Count;
        if (MaxRecentFiles == recentFilesCount)
        {
            InternalRecentFiles.RemoveAt(recentFilesCount - 1);
            _recentFiles.RemoveAt(recentFilesCount - 1);
        }

        InternalRecentFiles.Insert(0, file);
        _recentFiles.Insert(0, file);
    }

    public void AddRecentProject(FileInfo fileInfo)
    {
        // A matching entry is removed first, then the new entry goes to the front of both lists.
        // Only the mirror update is locked.
        RemoveExistingRecentProject(fileInfo);

        InternalRecentProjects.Insert(0, fileInfo);
        lock (_syncRoot)
        {
            _recentProjects.Insert(0, fileInfo);
        }
        Save();
    }

    public IEnumerable<Person.Person> GetContacts()
    {
        return Contacts;
    }

    [Obsolete("Alternativ GetRecentProjects() verwenden.")]
    public IEnumerable<string> GetRecentFiles(string fileExtension)
    {
        // EndsWith(string) compares case-sensitively using the current culture.
        return RecentFiles?
            .Where(file => !string.IsNullOrEmpty(file))
            .Where(file => file.EndsWith(fileExtension)) ?? new List<String>();
    }

    public IEnumerable<FileInfo> GetRecentProjects(string fileExtension)
    {
        // Works on a snapshot. Entries with an empty path, such as cloud items without one, are
        // excluded.
        return RecentProjects?
            .Where(file => !string.IsNullOrEmpty(file.Path))
            .Where(file => file.Path.EndsWith(fileExtension)) ?? new List<FileInfo>();
    }

    public void RemoveRecentFile(FileInfo fileInfo)
    {
        // Removes a recent project by the same platform rules as AddRecentProject, and saves even
        // when nothing matched.
        ArgumentNullException.ThrowIfNull(fileInfo);

        RemoveExistingRecentProject(fileInfo);
        
        Save();
    }

    public void RemoveContact(params Person.Person[] contacts)
    {
        ArgumentNullException.ThrowIfNull(contacts);
        // Each contact is removed from the store's collection directly, without going through
        // Contacts.
        contacts.ForEach(contact =>
        {
            _settings.Contacts.Remove(contact);
        });
        Save();
    }

    public void RemoveEditionSetting(string value)
    {
        // Saves only when the value was present.
        if (_settings.EditionSettings.Contains(value))
        {
            _settings.EditionSettings.Remove(value);
            Save();
        }
    }

    public void ResetDefaultSettings()
    {
        // Reset restores the defaults and Reload re-reads the stored values. The mirrors and the
        // cached edition held by this instance are not rebuilt.
        Settings.Default.Reset();
        Settings.Default.Reload();
    }

    public string DefaultTiaPortalExportVersion
    {
        get => _settings.DefaultTiaPortalExportVersion;
        set
        {
            _settings.DefaultTiaPortalExportVersion = value;
            Save();
        }
    }

    public bool HidePriceModeNotification {
        get => _settings.HidePriceModeNotification;
        set {
            _settings.HidePriceModeNotification = value;
            Save();
        }
    }

    public void AddHiddenPopupId(string id)
    {
        // The list is created on demand. An id that is already present is ignored and causes no
        // save.
        _settings.HiddenPopupIds ??= new StringCollection();
        if (!_settings.HiddenPopupIds.Contains(id))
        {
            _settings.HiddenPopupIds.Add(id);
            Save();
        }
    }

    public void RemoveHiddenPopupId(string id)
    {
        if (_settings.HiddenPopupIds?.Contains(id) == true)
        {
            _settings.HiddenPopupIds.Remove(id);
            Save();
        }
    }

    public IEnumerable<string> GetHiddenPopupIds()
    {
        // Returns a copy, so callers cannot change the stored list.
        return _settings.HiddenPopupIds != null
            ? _settings.HiddenPopupIds.Cast<string>().ToList()
            : new List<string>();
    }
    public string SpecialPriceAgreement
    {
        get => _settings.SpecialPriceAgreement;
        set
        {
            _settings.SpecialPriceAgreement = value;
            Save();
        }
    }

    public void Save()
    {
        _settings.Save();
    }

    /// <summary>Every stored setting, by name, in the form the settings store writes it.</summary>
    public XDocument ExportSettings()
    {
        // SettingsProperty comes from System.Configuration; a property whose serialized value is
        // null is written as an empty element.
        var names = _settings.Properties.Cast<SettingsProperty>().Select(property => property.Name).ToList();
        // Reading a setting once makes the store load it, so every value is present.
        names.ForEach(name => _ = _settings[name]);
        return new XDocument(new XElement("Settings", names.Select(name =>
            new XElement("Setting", new XAttribute("Name", name), _settings.PropertyValues[name].SerializedValue?.ToString()))));
    }

    /// <summary>Takes over the settings that an exported document holds and stores them; unknown names are skipped.</summary>
    public void ImportSettings(XDocument settingsContent)
    {
        // A document without a root yields no elements. Names the store does not define are
        // skipped.
        foreach (var element in settingsContent.Root?.Elements("Setting") ?? [])
        {
            var name = (string)element.Attribute("Name");
            if (name is null || _settings.Properties[name] is null)
            {
                continue;
            }

            // The read loads the property value. Clearing Deserialized makes PropertyValue parse
            // the new text, and assigning it through the indexer raises PropertyChanged. The store
            // is saved once, after all elements.
            _ = _settings[name];
            var value = _settings.PropertyValues[name];
            value.SerializedValue = element.Value;
            value.Deserialized = false;
            _settings[name] = value.PropertyValue;
        }

        Save();
    }

    public string Get(string configKey)
    {
        // ConfigurationManager.AppSettings returns null for a key that is not configured.
        return ConfigurationManager.AppSettings[configKey];
    }

    public string IpcCapdFilePath {
        get
        {
            // Throws FileNotFoundException when IpcCapdFile is not configured. Otherwise its
            // extension is stripped and the name is resolved as a product-definition graph. The
            // setter ignores its value.
            var fileName = ServiceLocator.Current.GetInstance<IConfiguration>().IpcCapdFile;
            if (string.IsNullOrEmpty(fileName))
            {
                throw new FileNotFoundException("No value found for required setting IpcCapdFile");
            }
            var graphName = System.IO.Path.GetFileNameWithoutExtension(fileName);
            return ServiceLocator.Current.GetInstance<IXmlResourceService>().GetPathOfProductDefinitionGraph(graphName);
        }
        set { }
    }
    public bool IsHeadquaterVersion
    {
        // Always true; assignments are ignored.
        get => true;
        set { }
    }
}
