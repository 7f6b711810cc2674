using Cyravex.Business;
using Cyravex.Base.Authentication;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Settings;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.Logging;
using Cyravex.MailInfo;
using Cyravex.Person;
using Cyravex.Reflection;
using Cyravex.Windows.ApplicationTermination;
using System.IO;
using System.Linq;

namespace Cyravex.SelectionTool.Platform
{
    public abstract class BaseEditionsService : IEditionsService
    {
        #region Felder

        private const string Loeffelhardt = "Loeffelhardt";
        private const string LoeffelhardtVersionXmlUrl = "https://updates.vendor.example/egh001-stv";

        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IEditionsCache _editionsCache;

        protected readonly IAppSettings _appSettings;

        private IApplicationTerminationService _terminationService;

        /// <summary>
        /// Die ausgewählte Edition-Datei
        /// </summary>
        private Edition _actualEdition;
        /// <summary>
        /// Die Feldnamen der auszublendenden Modulen
        /// </summary>
        private ISet<string> _hiddenAppModules;
        /// <summary>
        /// Die ausgeblendeten Gerätetypen dieser Edition
        /// </summary>
        private ISet<string> _hiddenDeviceTypes;
        /// <summary>
        /// Die ausgeblendeten Mlfb- dieser Edition
        /// </summary>
        private ISet<string> _hiddenMlfbs;
        /// <summary>
        /// die zu ersetzenden Texte
        /// </summary>
        private ISet<Translation> _replacedTexts;

        #endregion Felder

        #region Konstruktoren

        protected BaseEditionsService(IAppSettings appSettings, ILocaleAppComponent localeAppComponent, IEditionsCache editionsCache)
        {
            _appSettings = appSettings;
            _localeAppComponent = localeAppComponent;
            _editionsCache = editionsCache;
        }

        #endregion Konstruktoren

        #region Eigenschaften

        /// <summary>
        /// Gibt die ausgewählte Edition zurück
        /// </summary>
        protected Edition ActualEdition
        {
            get
            {
                if (_actualEdition != null)
                    return _actualEdition;

                // The edition is loaded lazily on first access and cached; the setter bypasses
                // this path, so hidden-field caches are only refreshed through the setter.
                _actualEdition = GetEdition(_appSettings.ActualEdition);
                // A broken edition is cleared from the settings before falling back to
                // Edition.Default, so the next start does not try to load it again.
                if (_actualEdition.IsLoadError)
                {
                    SetActualEdition(string.Empty, ChangeEditionReason.ActualEditionLoadError);
                    _actualEdition = Edition.Default;
                }
                // Logging runs only on the first load, because later reads return the cached
                // instance above.
                GLog.Info(this, "EDITION LOADED:\t\t\t" + _actualEdition.Name);
                GLog.Info(this, "Edition-Version:\t\t" + _actualEdition.Version);
                GLog.Info(this, "Edition-InternalVersion:\t\t" + _actualEdition.InternalVersion);
                GLog.Info(this, "Edition-ModifiedDateTime:\t" + _actualEdition.ModifiedDateTime);
                GLog.Info(this, "Edition-IsLoadError:\t\t" + _actualEdition.IsLoadError);

                return _actualEdition;
            }
            set
            {
                _actualEdition = value;
                // Reloads the hidden device types, modules and article numbers right away so the
                // cached sets never belong to a previous edition.
                LoadHiddenFields();
            }
        }

        /// <summary>
        /// Gibt <c>true</c> zurück, falls man die Editionen ändern (erstellen, bearbeiten, löschen) kann
        /// </summary>
        public bool CanChangeEdition => !IsSomeEditionEnable ||
                                        ActualEdition.IsEditable;

        /// <summary>
        /// Gibt den Pfad der Porträtbildschirmdruckvorlage zurück
        /// </summary>
        public string ExportPortraitTemplateFilePath
        {
            get
            {
                if (!IsSomeEditionEnable)
                    return string.Empty;
                if (string.IsNullOrEmpty(ActualEdition.ExportPortraitTemplateFileName))
                    return string.Empty;
                return Path.Combine(EditionHelper.GetEditionDirectoryPath(ActualEdition.Name),
                                    ActualEdition.ExportPortraitTemplateFileName);
            }
        }

        /// <summary>
        /// Gibt den Pfad der Bildschirmdruckvorlage zurück
        /// </summary>
        public string ExportTemplateFilePath
        {
            get
            {
                if (!IsSomeEditionEnable)
                    return string.Empty;
                if (string.IsNullOrEmpty(ActualEdition.ExportTemplateFileName))
                    return string.Empty;

                return Path.Combine(EditionHelper.GetEditionDirectoryPath(ActualEdition.Name),
                                    ActualEdition.ExportTemplateFileName);
            }
        }

        /// <summary>
        /// Gibt die Internet-Adressen der Feedback-Webseiten der Edition zurück.
        /// Ohne geladene Edition wird eine leere Liste zurückgegeben.
        /// </summary>
        public IEnumerable<string> FeedbackUrls
        {
            get
            {
                if (!IsSomeEditionEnable)
                    return Enumerable.Empty<string>();
                IEnumerable<string> feedbackUrls = ActualEdition.FeedbackUrls;
                return feedbackUrls;
            }
        }

        /// <summary>
        /// Gibt die Version-Informationen der Edition zurück.
        /// Diese Informationen werden in der eigene Datei gespeichert.
        /// Falls keine Edition geladen ist, dann gibt InternalEditionVersion leer zurück.
        /// </summary>
        public string InternalEditionVersion
        {
            get
            {
                if (!IsSomeEditionEnable)
                    return string.Empty;
                return ActualEdition.InternalVersion;
            }
        }

        /// <summary>
        /// Gibt <c>true</c> zurück, falls die geladene Edition eine EGH-Edition ist
        /// </summary>
        public bool IsEghEdition => IsSomeEditionEnable && ActualEdition.IsEghEdition;

        /// <summary>
        /// Gibt <c>true</c> zurück, falls irgendeine Edition geladen ist
        /// </summary>
        public bool IsSomeEditionEnable => !string.IsNullOrEmpty(_appSettings.ActualEdition);

        /// <summary>
        /// Gibt den Marketingpräfix zurück.
        /// </summary>
        public string StatisticPrefix
        {
            get
            {
                if (!IsSomeEditionEnable)
                    return string.Empty;
                return ActualEdition.StatisticPrefix;
            }
        }

        /// <summary>
        /// Gibt die Update-Url zurück
        /// Falls die EGH-Edition keine eigene Url hat, dann wird eine feste Url benutzt
        /// </summary>
        public string UpdateVersionXmlUrl
        {
            get
            {
                if (!IsSomeEditionEnable)
                    return string.Empty;
                // The fixed update address applies only when all three hold: an EGH edition, no
                // address of its own, and the active edition named exactly "Loeffelhardt"; any
                // other edition without an address gets its own empty or null value.
                if (IsEghEdition &&
                    string.IsNullOrEmpty(ActualEdition.UpdateVersionXmlUrl) &&
                    _appSettings.ActualEdition == Loeffelhardt)
                {
                    return LoeffelhardtVersionXmlUrl;
                }
                return ActualEdition.UpdateVersionXmlUrl;
            }
        }

        public bool UseDevicePlaceholders
        {
            get
            {
                if (IsSomeEditionEnable)
                {
                    var edition = ActualEdition;
                    // ActualEdition falls back to Edition.Default on load errors, so this check
                    // only matters if GetEdition itself returns null.
                    if (edition != null)
                    {
                        return edition.UseDevicePlaceholders;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Resolved on first use rather than injected, and kept in the field after that.
        /// </summary>
        protected IApplicationTerminationService TerminationService => _terminationService ??= ServiceLocation.ServiceLocator.Current.
                                                                                                                                 GetInstance<IApplicationTerminationService>();

        #endregion Eigenschaften

        #region Methoden

        /// <summary>
        /// Fügt aller Gerätetypen hinzu, welche nicht in Edition gibt.
        /// </summary>
        /// <param name="edition">Die Edition von der Gerätetypen hinzugefügt werden soll</param>
        protected static Edition AddMissingDeviceTypes(Edition edition)
        {
            var productService = ServiceLocation.ServiceLocator.Current.GetInstance<IProductService>();
            // Uses EditionsFilterMode.None so families and types that are currently hidden are
            // still added to the edition's list.
            foreach (var deviceFamily in productService.GetDeviceFamilies(EditionsFilterMode.None))
            {
                // is the device family itself missing?
                if (edition.DeviceTypes.FirstOrDefault(
                        editionDeviceType => (editionDeviceType.Object == deviceFamily.Name)) == null)
                {
                    // New entries are created without an explicit hidden state, so EditionsCache
                    // treats them according to IsDeviceTypeHiddenDefault.
                    edition.DeviceTypes.Add(new HideableBusinessObject(deviceFamily.Name, null));
                }

                // are any device types missing for this device family?
                foreach (var deviceType in productService.GetDeviceTypeIds(deviceFamily, EditionsFilterMode.None))
                {
                    if (edition.DeviceTypes.FirstOrDefault(
                            editionDeviceType => (editionDeviceType.Object == deviceType)) == null)
                    {
                        edition.DeviceTypes.Add(new HideableBusinessObject(deviceType, null));
                    }
                }
            }
            return edition;
        }

        /// <summary>
        /// Fügt aller Mlfbs hinzu, welche nicht in Edition gibt.
        /// </summary>
        /// <param name="edition">Die Edition von der Mlfbs hinzugefügt werden soll</param>
        protected static Edition AddMissingMlfbs(Edition edition)
        {
            var mlfbs = EditionHelper.GetAllMlfbWithoutPseudoArticle();
            foreach (var mlfb in mlfbs)
            {
                // Membership is tested with both hidden states, so an article number already
                // present as hidden or as visible is not added a second time.
                if (!edition.Mlfbs.Contains(new HideableBusinessObject(mlfb, true))
                    && !edition.Mlfbs.Contains(new HideableBusinessObject(mlfb, false)))
                {
                    edition.Mlfbs.Add(new HideableBusinessObject(mlfb, null));
                }
            }

            return edition;
        }

        /// <summary>
        /// Kopiert die Edition mit dem Namen <c>editionName</c>
        /// </summary>
        /// <param name="editionName">Name der zu kopierenden Edition</param>
        public virtual void CopyEdition(string editionName)
        {
            var editionCopy = GetEdition(editionName);
            if (editionCopy.IsLoadError)
                return;
            // Determined before the directory is created, so the name is one whose directory did
            // not exist yet.
            string name = GetCopyEditionName(editionName);

            editionCopy.Name = name;

            // Stops silently if the directory cannot be created; nothing is saved in that case.
            if (!EditionHelper.CreateMainEditionDirectoryAndEditionDirectory(name, null))
                return;
            // The source name is passed as the old name so SaveEdition copies the source edition's
            // other files, such as graphics and templates, into the new directory.
            SaveEdition(editionCopy, editionName);
        }

        /// <summary>
        /// Löscht die Edition mit der <c>editionName</c> Name
        /// </summary>
        /// <param name="editionName">Der Editionname, welche gelöscht werden soll</param>
        /// <param name="ask">
        /// wird ein Dialog mit der Frage "Möchten sie es wirklich löschen?" angezeigt
        /// </param>
        public virtual void DeleteEdition(string editionName, bool ask)
        {
        }

        /// <summary>
        /// Sollte eine Plugin der Typ MailManager geben, welche vor dem senden der mailinfos gestartet werden soll,
        /// wird dieses Plugin getsartet
        /// </summary>
        /// <param name="infos">Die MailInfos</param>
        /// <returns>Die bearbeitete MailInfos</returns>
        public IEnumerable<SendMailInfo> EditSendMailInfos(IEnumerable<SendMailInfo> infos)
        {
            if (!IsSomeEditionEnable)
                return infos;

            // Only the first plug-in of type "MailManager" runs; further ones are ignored.
            PlugIn? plugIn = ActualEdition.PlugIns.FirstOrDefault(plugIn=> plugIn.Type == "MailManager");
            if (plugIn == null)
                return infos;

            IMailManager manager = AssemblyHelper.CreateInstanse<IMailManager>(plugIn.DllPath);
            // If the plug-in cannot be instantiated the mail infos are sent unchanged instead of
            // failing.
            if (manager == null)
                return infos;

            return manager.EditSendMailInfos(infos);
        }

        /// <summary>
        /// Gibt alle existierenden Editionen zurück.
        /// </summary>
        public IEnumerable<EditionInfo> GetAllEditions()
        {
            // The list always starts with an entry of empty name, which stands for running without
            // any edition.
            List<EditionInfo> editions = new List<EditionInfo> { new EditionInfo(string.Empty) };
            string shareDataPath = EditionHelper.GetMainEditionPath();
            if (!Directory.Exists(shareDataPath))
                return editions;
            string[] editionDirectoryNames = Directory.GetDirectories(shareDataPath);
            foreach (string editionDirectoryName in editionDirectoryNames)
            {
                var info = new DirectoryInfo(editionDirectoryName);
                string editionName = info.Name;
                // Every subdirectory is loaded in full; a broken one is still listed, flagged
                // through IsLoadError.
                Edition edition = GetEdition(editionName);
                editions.Add(new EditionInfo(edition.Name, edition.IsLoadError, edition.IsEditable));
            }
            return editions;
        }

        /// <summary>
        /// Gibt den Name, der neuen kopierten Edition zurück
        /// </summary>
        /// <param name="editionName">Der Quellename einer Edition</param>
        protected string GetCopyEditionName(string editionName)
        {
            string editionNameResult = editionName;
            string editionDirectoryPath;

            // Ausgehend von aktuellen Editionsnamen, solange einen neuen Name erstellen bis dieser in den kopierten Editionen nicht existiert
            do
            {
                editionNameResult = editionNameResult + " Copy";
                editionDirectoryPath = EditionHelper.GetEditionDirectoryPath(editionNameResult);
            } while (Directory.Exists(editionDirectoryPath));

            return editionNameResult;
        }

        /// <summary>
        /// Gibt eine Liste der zusätzlichen Email Kontakten der Edition zurück.
        /// Falls keine Edition geladen ist, wird eine leere Liste zurück gegeben.
        /// </summary>
        public ISet<Person.Person> GetEmailContacts()
        {
            if (!IsSomeEditionEnable)
            {
                ISet<Person.Person> contacs = new HashSet<Person.Person>();
                return contacs;
            }

            // Returns the edition's own set, so changes by the caller alter the loaded edition.
            return ActualEdition.Contacts;
        }

        private string GetFeedbackText(string twoLetterLanguage)
        {
            var translation = ActualEdition.FeedbackTexts.FirstOrDefault(text=> (text.Language == twoLetterLanguage));
            if (translation == null)
                return string.Empty;
            return translation.TextValue;
        }

        /// <summary>
        /// Gibt die Feldnamen der ausgeblendeten Module zurück
        /// </summary>
        private ISet<string> GetHiddenAppModules()
        {
            // Without an active edition a fresh empty set is returned and the cache field stays
            // untouched.
            if (!IsSomeEditionEnable)
                return new HashSet<string>();
            if (_hiddenAppModules == null)
                LoadHiddenAppModules();
            return _hiddenAppModules;
        }

        private void LoadHiddenAppModules()
        {
            _hiddenAppModules = new HashSet<string>();
            if (ActualEdition == null)
                return;
            var hiddenAppModules = ActualEdition.AppModules.Where(appModule => appModule.IsHidden.HasValue &&
                                                                               appModule.IsHidden.Value);
            foreach (var hiddenAppModule in hiddenAppModules)
            {
                _hiddenAppModules.Add(hiddenAppModule.Object);
            }
        }

        /// <summary>
        /// Rückgibt eine ausgeblendete Gerätetypen in der Editionen zurück
        /// </summary>
        public ISet<string> GetHiddenDeviceTypes()
        {
            if (!IsSomeEditionEnable)
                return new HashSet<string>();

            if (_hiddenDeviceTypes == null)
                LoadHiddenDeviceTypes();

            return _hiddenDeviceTypes;
        }

        private void LoadHiddenDeviceTypes()
        {
            if (!IsSomeEditionEnable)
                return;

            // The sets are shared through the cache per edition instance, so callers must not
            // modify the returned set.
            _hiddenDeviceTypes = _editionsCache.HiddenDeviceTypesFor(ActualEdition);
        }

        /// <summary>
        /// Gibt eine ausgeblendete Mlfbs in der Editionen zurück
        /// </summary>
        public ISet<string> GetHiddenMlfbs()
        {
            if (!IsSomeEditionEnable)
                return new HashSet<string>();

            if (_hiddenMlfbs == null)
                LoadHiddenMlfbs();

            return _hiddenMlfbs;
        }

        private void LoadHiddenMlfbs()
        {
            var productService = ServiceLocation.ServiceLocator.Current.GetInstance<IProductService>();
            // Unlike the other loaders this has no edition check of its own; with no edition,
            // ActualEdition falls back to the default edition.
            _hiddenMlfbs = _editionsCache.HiddenMlfbsFor(ActualEdition, productService);
        }

        private void LoadHiddenFields()
        {
            // Order does not matter here; each loader fills its own field independently.
            LoadHiddenDeviceTypes();
            LoadHiddenAppModules();
            LoadHiddenMlfbs();
        }

        /// <summary>
        /// Gibt den übersetzter Feedbacktext zurück
        /// </summary>
        public string GetLocalizedFeedbackText()
        {
            if (!IsSomeEditionEnable)
                return string.Empty;

            // Fallback order is the current UI language, then English, then German, then empty.
            string feedback = GetFeedbackText(_localeAppComponent.CurrentCulture.TwoLetterISOLanguageName);
            if (!string.IsNullOrEmpty(feedback))
                return feedback;
            feedback = GetFeedbackText("en");
            if (!string.IsNullOrEmpty(feedback))
                return feedback;
            feedback = GetFeedbackText("de");
            if (!string.IsNullOrEmpty(feedback))
                return feedback;
            return string.Empty;
        }

        public string GetReplacedGraphicPath(string imageFullRelativePath)
        {
            if (!IsSomeEditionEnable)
                return imageFullRelativePath;
            if (ActualEdition == null)
                return imageFullRelativePath;
            // Only graphics listed in EditionConstants.ReplaceableGraphics can be swapped; the
            // match is by exact relative path.
            var tuple = EditionConstants.ReplaceableGraphics.FirstOrDefault(tuple => (tuple.Item2 == imageFullRelativePath));
            if (tuple != null)
            {
                var temp = ActualEdition.Graphics.FirstOrDefault(graph => (graph.GraphicTextId == tuple.Item1));
                if (temp != null)
                {
                    var newPath = EditionHelper.GetChangedGraphicRelativePath(ActualEdition.Name, temp.ChangedGraphicFileName);
                    // The replacement is used only if its file exists under the entry assembly
                    // folder; otherwise the original path is kept.
                    if (System.IO.File.Exists(Path.Combine(AssemblyHelper.GetEntryAssemblyFolder(), newPath)))
                        return newPath;
                }
            }
            return imageFullRelativePath;
        }

        /// <summary>
        /// Gibt die zu ersetzenden Texte zurück
        /// </summary>
        public ISet<Translation> GetReplacedTexts()
        {
            if (!IsSomeEditionEnable)
                return new HashSet<Translation>();

            if (_replacedTexts != null)
                return _replacedTexts;

            // Built once per service instance and then reused, even if the edition's texts change
            // later.
            _replacedTexts = new HashSet<Translation>();

            if (ActualEdition != null)
                _replacedTexts.UnionWith(ActualEdition.Texts);

            return _replacedTexts;
        }

        /// <summary>
        /// Gibt <c>true</c> zurück, falls das Modul in der aktuellen Edition ausgeblendet ist.
        /// </summary>
        public bool IsAppModuleHidden(string appModuleNameTextId)
        {
            return GetHiddenAppModules().Contains(appModuleNameTextId);
        }

        /// <summary>
        /// Speichert die Datei, mit dem Namen, Inhalt von <see cref="Edition" /> Klasse
        /// </summary>
        public virtual void SaveEdition(Edition edition, string oldName)
        {
            // A missing name is the only error thrown; any failure while writing or copying files
            // is only logged.
            if (string.IsNullOrEmpty(edition.Name))
                throw new EditionException("EditionName is null");

            try
            {
                EditionHelper.SaveEditionInFile(edition);

                string sourcePath = EditionHelper.GetEditionDirectoryPath(oldName);
                string targetPath = EditionHelper.GetEditionDirectoryPath(edition.Name);
                // Files are copied only when the directory changes, as on copy or rename; the
                // edition file itself is skipped because it was just written under the new name.
                if (sourcePath != targetPath)
                {
                    var sourceEditionFile = EditionHelper.GetEditionFilePath(oldName);
                    foreach (string file in Directory.GetFiles(sourcePath).Where(file => file != sourceEditionFile))
                    {
                        FileInfo fileInfo = new FileInfo(file);
                        string destFile = Path.Combine(targetPath, fileInfo.Name);
                        if (file != destFile)
                            System.IO.File.Copy(file, destFile, true);
                    }
                }
            }
            catch (Exception e)
            {
                GLog.Error(e);
            }
        }

        private void Shutdown()
        {
            TerminationService.Close(null);
        }

        /// <summary>
        /// Sollte eine Plugin der Typ Authentication geben, welche vor dem Anzeigen des Mainwindows gestartet werden soll,
        /// wird dieses Plugin getsartet
        /// </summary>
        public void StartUp()
        {
            if (!IsSomeEditionEnable)
                return;
            // Every authentication plug-in must succeed in order; the first that cannot be created
            // or does not report Continue closes the application and no later plug-in runs.
            foreach (var plugIn in ActualEdition.PlugIns.Where(plugIn=> plugIn.Type == "Authentication"))
            {
                IAuthenticator auth = AssemblyHelper.CreateInstanse<IAuthenticator>(plugIn.DllPath);
                if (auth == null)
                {
                    Shutdown();
                    return;
                }

                AuthenticationResult authenticationResult =
                    auth.StartAuthentication(new EditionSettingsProvider());
                if (authenticationResult != AuthenticationResult.Continue)
                {
                    Shutdown();
                    return;
                }
            }

        }

        #region Abstrakte Methoden

        /// <summary>
        /// Gibt die angegebene Edition anhand des Namens zurück
        /// </summary>
        /// <param name="editionName">Name der Edition</param>
        public abstract Edition GetEdition(string editionName);

        /// <summary>
        /// Setzt die ausgewählten Edition-Datei in die App-Einstellungen-Datei.
        /// </summary>
        /// <param name="editionName">
        /// Der Name der ausgewählten Edition-Datei.
        /// Falls diese Edition nicht mehr geladen werden kann oder wird die Geladenedition eingestellt, 
        /// wird der Name dieser Edition als leere Zeichenfolge definiert
        /// </param>
        /// <param name="changeEditionReason">Der Grund, warum sich die Edition ändert. (Für den Statistik)</param>
        public abstract void SetActualEdition(string editionName, ChangeEditionReason changeEditionReason);

        public virtual string GetArticleNumberSourceForCurrentEdition()
        {
            return "MLFB als Artikelnummer";
        }

        public virtual string GetApplicationMainType()
        {
            return "TST";
        }
        #endregion

        #endregion Methoden
    }
}
