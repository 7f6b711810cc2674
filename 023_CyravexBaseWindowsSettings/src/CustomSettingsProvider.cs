/*
 * Keeps user settings as XML in a user.config file inside the folder given by the located
 * IAppDataPathHelper, filling in the base provider's load and save hooks. A missing file is
 * replaced by an empty config; a file that fails to parse is copied to a uniquely named backup,
 * logged, and replaced by an empty config.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Cyravex.IO;
using Cyravex.Logging;
using Cyravex.ServiceLocation;


namespace Cyravex.Base.Windows.Settings {
  public class CustomSettingsProvider : CustomSettingsProviderBase {
    private const string UserConfigFileName = "user.config";
    
    private readonly IAppDataPathHelper _appDataPathHelper;
    private string _userConfigPath;

    public CustomSettingsProvider() {
      // Resolved through the service locator, so an IAppDataPathHelper must be registered before
      // construction.
      _appDataPathHelper = ServiceLocator.Current.GetInstance<IAppDataPathHelper>();
    }

    public string AppDataPath {
      get {
        return _appDataPathHelper.AppDataPath;
      }
    }

    public override string ApplicationName {
      get { return _appDataPathHelper.ApplicationName; }
      // Assignments are ignored; the name always comes from the path helper.
      set { }
    }

    private string UserConfigPath {
      get {
        // Computed once and cached, so later changes to AppDataPath are not picked up.
        if (_userConfigPath == null) {
          _userConfigPath = CreateUserConfigPath();
        }
        return _userConfigPath;
      }
    }


    private string CreateUserConfigPath() {
      return Path.Combine(AppDataPath, UserConfigFileName);
    }

    protected virtual string GetFolderName() {
      return string.IsNullOrEmpty(ApplicationName) ? "SelectionTool" : ApplicationName;
    }
    


    #region CustomSettingsProviderBase

    protected override XDocument GetSettingsContainer() {
      if (!File.Exists(UserConfigPath)) {
        CreateEmptyConfig();
      }

      try {
        var document = XDocument.Load(UserConfigPath);
        return document;
      } catch (Exception ex) {
        // A fresh GUID prefix keeps repeated failures from overwriting earlier backups.
        var backupPath = Path.Combine(Path.GetDirectoryName(UserConfigPath), Guid.NewGuid() + "." + UserConfigFileName + FileConstants.Extensions.Backup);
        File.Copy(UserConfigPath, backupPath);
        GLog.Error(this, new Exception("The user config file could not be loaded. Presumably, the included XML is corrupt. A backup named '" + backupPath + "' has been created.", ex));

        // Save overwrites the unreadable file with the empty config before it is reloaded.
        CreateEmptyConfig();
        
        var document = XDocument.Load(UserConfigPath);
        return document;
      }
    }

    protected override void Save(XDocument document) {
      var directoryPath = Path.GetDirectoryName(UserConfigPath);
      if (directoryPath == null) {
        return;
      }

      // The folder is created on first save, since it may not exist yet.
      if (!Directory.Exists(directoryPath)) {
        Directory.CreateDirectory(directoryPath);
      }

      try {
        document.Save(UserConfigPath);
      } catch (Exception ex) {
        // Save errors are only logged, so callers keep running with unsaved changes.
        GLog.Error(this, new Exception("The user config file could not be saved. Presumably, the included XML is corrupt.", ex));
      }
    }

    #endregion

  }
}
